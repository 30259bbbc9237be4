/*
 * Model type that adds nothing to the serializable resource DTO it inherits.
 */
using System;

using Soldatix.Framework.DataAccess.DB;

namespace Soldatix.Framework.Security.BLL.Model
{
	[ Serializable ]
    public class TFrameResourceModel : DAL.Orm.TFrameResourceDto
	{
		public TFrameResourceModel()
			: base()
		{
		}
	}
}
