/*
 * Maps TFrameUserInOrgDto properties to and from the T_FRAME_USERINORG columns kept by BaseOrm.
 * FillValue writes a DTO's values and NeedUpdateList flags into the columns, and FetchValue reads
 * them back into a DTO. The column names both methods use are the ones registered in
 * initFieldList.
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
	public class TFrameUserInOrgOrm:BaseOrm
	{
        public TFrameUserInOrgOrm()
		{
            
		}

        public TFrameUserInOrgOrm(TFrameUserInOrgDto dto)
		{
			this.FillValue(dto);
		}

		public void FillValue(TFrameUserInOrgDto dto)
		{
			if(dto == null) return;
			
			// Keys are the upper-case column names from initFieldList; a mismatch would not line
			// up with any declared field.
			SetValue("APPID",dto.AppID);
			SetValue("ORGID",dto.OrgID);
			SetValue("USERID",dto.UserID);
			SetValue("R_RECORD_CREATE_DATE",dto.R_RECORD_CREATE_DATE);
			SetValue("R_RECORD_CREATE_USER",dto.R_RECORD_CREATE_USER);
			SetValue("R_RECORD_UPDATE_DATE",dto.R_RECORD_UPDATE_DATE);
			SetValue("R_RECORD_UPDATE_USER",dto.R_RECORD_UPDATE_USER);

			if(dto.NeedUpdateList != null)
			{
				// Entries are applied in list order. "*" goes to BatchSetNeedUpdate, and other
				// names are upper-cased, so "OrgID" becomes "ORGID".
				foreach(BaseField field in dto.NeedUpdateList)
				{
					if(field.Name == "*")
						BatchSetNeedUpdate(field.NeedUpdate);
					else
						SetNeedUpdate(field.Name.ToUpper(), field.NeedUpdate);
				}
			}
		}

        public TFrameUserInOrgDto FetchValue(TFrameUserInOrgDto dto)
		{
			if(dto == null) return dto;
			// The as String cast turns a missing or non-string value into null rather than
			// throwing.
			dto.AppID = GetValue("APPID") as String;
			dto.OrgID = GetValue("ORGID") as String;
			dto.UserID = GetValue("USERID") as String;
			// A null date is stored as DateTime.MinValue, since the DTO property is non-nullable.
			dto.R_RECORD_CREATE_DATE = GetValue("R_RECORD_CREATE_DATE") == null ? default(DateTime) : (System.DateTime)GetValue("R_RECORD_CREATE_DATE");
			dto.R_RECORD_CREATE_USER = GetValue("R_RECORD_CREATE_USER") as String;
			dto.R_RECORD_UPDATE_DATE = GetValue("R_RECORD_UPDATE_DATE") == null ? default(DateTime) : (System.DateTime)GetValue("R_RECORD_UPDATE_DATE");
			dto.R_RECORD_UPDATE_USER = GetValue("R_RECORD_UPDATE_USER") as String;
			// Marks the DTO Unchanged and returns the same instance that was passed in.
			dto.EditFlag = EditFlag.Unchanged;
			return dto;
		}
		
		/// <summary>
		/// 初始化字段列表
		/// </summary>
		protected override void initFieldList()
		{
			base.tableName = "T_FRAME_USERINORG";
	        // APPID, ORGID and USERID are the only columns here with the third argument set to
	        // true.
	        this.addField(new OleDbField("APPID", typeof(String), true, OleDbType.VarWChar));
	        this.addField(new OleDbField("ORGID", typeof(String), true, OleDbType.VarWChar));
	        this.addField(new OleDbField("USERID", typeof(String), true, OleDbType.VarWChar));
	        this.addField(new OleDbField("R_RECORD_CREATE_DATE", typeof(System.DateTime), false, OleDbType.DBTimeStamp));
	        this.addField(new OleDbField("R_RECORD_CREATE_USER", typeof(String), false, OleDbType.VarWChar));
	        this.addField(new OleDbField("R_RECORD_UPDATE_DATE", typeof(System.DateTime), false, OleDbType.DBTimeStamp));
	        this.addField(new OleDbField("R_RECORD_UPDATE_USER", typeof(String), false, OleDbType.VarWChar));
		}
	}
}
