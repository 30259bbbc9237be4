/*
 * Serializable principal built from an identity plus role and org arrays, answering role, org and
 * user checks by linear search. It also carries a token and a lazily created Hashtable that
 * SecurityHelper.Authorize uses as its per-principal cache. Cached answers therefore travel with
 * the principal when it is serialized.
 */
using System;
using System.Security.Principal;
using System.Collections;

namespace Soldatix.Framework.Security
{
    [Serializable]
    internal class TelePrincipalImplement : ITelePrincipal
    {
        private IIdentity _identity;
        private Role[] _roles;
        private Org[] _orgs;
        private object _extProperty;
        private Hashtable _authedResources;
        private string _token;


        public TelePrincipalImplement(IIdentity identity, Role[] roles, Org[] orgs)
        {
            this._identity = identity;
            this._roles = roles;
            this._orgs = orgs;
        }

        public bool IsInOrg(string orgID)
        {
            // With no orgs the check fails; otherwise the first Org whose IsIn accepts the ID ends
            // the search.
            if (_orgs == null) return false;
            foreach (Org org in _orgs)
            {
                if (org.IsIn(orgID))
                    return true;
            }
            return false;
        }

        public bool IsUser(string user)
        {
            if (user == null) return false;
            if (_identity == null) return false;
            if (_identity.Name == null) return false;

            // String == is ordinal and case-sensitive, so "Admin" does not match "admin".
            return _identity.Name == user;
        }

        public object ExtProperty
        {
            get { return _extProperty; }
            set { _extProperty = value; }
        }
        
        public Hashtable AuthedResources
        {
        	get 
        	{
                // The table is created on first read, so callers never see null and can Add
                // straight away.
                if (_authedResources == null)
                    _authedResources = new Hashtable();
        		return _authedResources; 
        	}
        }

        public string Token
        {
            get { return _token; }
            set { _token = value; }
        }

        public string[] RoleList
        {
            get
            {
                // Returns null when no roles were given and an empty array for zero roles;
                // otherwise it returns the IDs in the array's order.
                if (_roles == null) return null;
                string[] ret = new string[_roles.Length];
                for (int i = 0; i < ret.Length; i++)
                {
                    ret[i] = _roles[i].ID;
                }
                return ret;
            }
        }

        #region IPrincipal Members
        /// <summary>
        /// 标识
        /// </summary>
        public IIdentity Identity
        {
            get { return _identity; }
        }

        /// <summary>
        /// 是否在角色中(单角色)
        /// </summary>
        public bool IsInRole(string role)
        {
            if (_roles == null) return false;
            if (role == null) return false;

            foreach (Role r in _roles)
            {
                // Exact, case-sensitive match on the role ID.
                if (r.ID == role)
                    return true;
            }
            return false;
        }

        #endregion
    }
}
