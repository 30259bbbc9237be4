/*
 * Maps TFrameUserInRoleDto properties to and from the T_FRAME_USERINROLE columns held by BaseOrm.
 * FillValue pushes values and update flags in, and FetchValue pulls column values out into a DTO.
 * initFieldList names the columns and table that both methods rely on.
 */
using System;
using Soldatix.Framework.Base;
using System.Data.OleDb;
using Soldatix.Framework.Constants.Enums;
using Soldatix.Framework.Security.BLL.Proc;
using Soldatix.Framework.Security.DAL.Dao;

namespace Soldatix.Framework.Security.DAL.Orm
{
	[Serializable]
	public class TFrameUserInRoleOrm:BaseOrm
	{
        public TFrameUserInRoleOrm()
		{
            
		}

        public TFrameUserInRoleOrm(TFrameUserInRoleDto dto)
		{
			this.FillValue(dto);
		}

		public void FillValue(TFrameUserInRoleDto dto)
		{
			if(dto == null) return;
			
			// Keys are the upper-case column names declared in initFieldList.
			SetValue("APPID",dto.AppID);
			SetValue("ROLEID",dto.RoleID);
			SetValue("USERID",dto.UserID);
			SetValue("R_RECORD_CREATE_DATE",dto.R_RECORD_CREATE_DATE);
			SetValue("R_RECORD_CREATE_USER",dto.R_RECORD_CREATE_USER);
			SetValue("R_RECORD_UPDATE_DATE",dto.R_RECORD_UPDATE_DATE);
			SetValue("R_RECORD_UPDATE_USER",dto.R_RECORD_UPDATE_USER);

			if(dto.NeedUpdateList != null)
			{
				// Flags are applied in list order. A "*" name goes to BatchSetNeedUpdate; others
				// are upper-cased to their column key, so "RoleID" becomes "ROLEID".
				foreach(BaseField field in dto.NeedUpdateList)
				{
					if(field.Name == "*")
						BatchSetNeedUpdate(field.NeedUpdate);
					else
						SetNeedUpdate(field.Name.ToUpper(), field.NeedUpdate);
				}
			}
		}

        public TFrameUserInRoleDto FetchValue(TFrameUserInRoleDto dto)
		{
			if(dto == null) return dto;
			// The as String cast gives null instead of an exception for a missing or non-string
			// value.
			dto.AppID = GetValue("APPID") as String;
			dto.RoleID = GetValue("ROLEID") as String;
			dto.UserID = GetValue("USERID") as String;
			// A null date maps to DateTime.MinValue because the property cannot be null.
			dto.R_RECORD_CREATE_DATE = GetValue("R_RECORD_CREATE_DATE") == null ? default(DateTime) : (System.DateTime)GetValue("R_RECORD_CREATE_DATE");
			dto.R_RECORD_CREATE_USER = GetValue("R_RECORD_CREATE_USER") as String;
			dto.R_RECORD_UPDATE_DATE = GetValue("R_RECORD_UPDATE_DATE") == null ? default(DateTime) : (System.DateTime)GetValue("R_RECORD_UPDATE_DATE");
			dto.R_RECORD_UPDATE_USER = GetValue("R_RECORD_UPDATE_USER") as String;
			// The refilled DTO is marked Unchanged and the same instance is returned.
			dto.EditFlag = EditFlag.Unchanged;
			return dto;
		}
		
		/// <summary>
		/// 初始化字段列表
		/// </summary>
		protected override void initFieldList()
		{
			base.tableName = "T_FRAME_USERINROLE";
	        // APPID, ROLEID and USERID are the only columns with the third argument true.
	        this.addField(new OleDbField("APPID", typeof(String), true, OleDbType.VarWChar));
	        this.addField(new OleDbField("ROLEID", typeof(String), true, OleDbType.VarWChar));
	        this.addField(new OleDbField("USERID", typeof(String), true, OleDbType.VarWChar));
	        this.addField(new OleDbField("R_RECORD_CREATE_DATE", typeof(System.DateTime), false, OleDbType.DBTimeStamp));
	        this.addField(new OleDbField("R_RECORD_CREATE_USER", typeof(String), false, OleDbType.VarWChar));
	        this.addField(new OleDbField("R_RECORD_UPDATE_DATE", typeof(System.DateTime), false, OleDbType.DBTimeStamp));
	        this.addField(new OleDbField("R_RECORD_UPDATE_USER", typeof(String), false, OleDbType.VarWChar));
		}
	}
}
