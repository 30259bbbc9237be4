/*
 * Maps TFrameAppDto properties to and from the T_FRAME_APP columns held by BaseOrm. FillValue
 * pushes a DTO's values and update flags into the columns, and FetchValue copies column values
 * back into a DTO. initFieldList declares the column names that both methods must use.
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
	public class TFrameAppOrm:BaseOrm
	{
        public TFrameAppOrm()
		{
            
		}

        public TFrameAppOrm(TFrameAppDto dto)
		{
			this.FillValue(dto);
		}

		public void FillValue(TFrameAppDto dto)
		{
			if(dto == null) return;
			
			// Keys must match the upper-case names declared in initFieldList.
			SetValue("APPID",dto.AppID);
			SetValue("APPNAME",dto.AppName);
			SetValue("APPDESC",dto.AppDesc);
			SetValue("R_RECORD_CREATE_DATE",dto.R_RECORD_CREATE_DATE);
			SetValue("R_RECORD_CREATE_USER",dto.R_RECORD_CREATE_USER);
			SetValue("R_RECORD_UPDATE_DATE",dto.R_RECORD_UPDATE_DATE);
			SetValue("R_RECORD_UPDATE_USER",dto.R_RECORD_UPDATE_USER);

			if(dto.NeedUpdateList != null)
			{
				// Flags are applied in list order. A "*" entry goes to BatchSetNeedUpdate; other
				// names are upper-cased to their column key, so "AppName" becomes "APPNAME".
				foreach(BaseField field in dto.NeedUpdateList)
				{
					if(field.Name == "*")
						BatchSetNeedUpdate(field.NeedUpdate);
					else
						SetNeedUpdate(field.Name.ToUpper(), field.NeedUpdate);
				}
			}
		}

        public TFrameAppDto FetchValue(TFrameAppDto dto)
		{
			if(dto == null) return dto;
			// The as String cast yields null for a missing or non-string value instead of
			// throwing.
			dto.AppID = GetValue("APPID") as String;
			dto.AppName = GetValue("APPNAME") as String;
			dto.AppDesc = GetValue("APPDESC") as String;
			// A null date becomes DateTime.MinValue because the property cannot hold null.
			dto.R_RECORD_CREATE_DATE = GetValue("R_RECORD_CREATE_DATE") == null ? default(DateTime) : (System.DateTime)GetValue("R_RECORD_CREATE_DATE");
			dto.R_RECORD_CREATE_USER = GetValue("R_RECORD_CREATE_USER") as String;
			dto.R_RECORD_UPDATE_DATE = GetValue("R_RECORD_UPDATE_DATE") == null ? default(DateTime) : (System.DateTime)GetValue("R_RECORD_UPDATE_DATE");
			dto.R_RECORD_UPDATE_USER = GetValue("R_RECORD_UPDATE_USER") as String;
			// The filled DTO is marked Unchanged, since its values now match what was loaded.
			dto.EditFlag = EditFlag.Unchanged;
			return dto;
		}
		
		/// <summary>
		/// 初始化字段列表
		/// </summary>
		protected override void initFieldList()
		{
			base.tableName = "T_FRAME_APP";
	        // The third argument is true only for APPID among these columns.
	        this.addField(new OleDbField("APPID", typeof(String), true, OleDbType.VarWChar));
	        this.addField(new OleDbField("APPNAME", typeof(String), false, OleDbType.VarWChar));
	        this.addField(new OleDbField("APPDESC", typeof(String), false, OleDbType.VarWChar));
	        this.addField(new OleDbField("R_RECORD_CREATE_DATE", typeof(System.DateTime), false, OleDbType.DBTimeStamp));
	        this.addField(new OleDbField("R_RECORD_CREATE_USER", typeof(String), false, OleDbType.VarWChar));
	        this.addField(new OleDbField("R_RECORD_UPDATE_DATE", typeof(System.DateTime), false, OleDbType.DBTimeStamp));
	        this.addField(new OleDbField("R_RECORD_UPDATE_USER", typeof(String), false, OleDbType.VarWChar));
		}
	}
}
