/*
 * Extends IPrincipal with authorized resources, a free-form extra property, a settable token
 * string, organization and user membership checks, and the role list.
 */
using System;
using System.Security.Principal;
using System.Collections;

namespace Soldatix.Framework.Security
{
	/// <summary>
	/// Summary description for ITelePrincipal.
	/// </summary>
	public interface ITelePrincipal : IPrincipal
	{
		Hashtable AuthedResources
		{
			get;
		}

		object ExtProperty
		{
			get;
			set;
		}

		string Token
		{
			get;
			set;
		}

		bool IsInOrg(string orgnization);

		bool IsUser(string user);

        String[] RoleList {
            get;
        }
	}
}
