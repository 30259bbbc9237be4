/*
 * Maps role records between TFrameRoleDto and the T_FRAME_ROLE columns. FillValue copies the DTO's
 * fields into the ORM's values under upper-case column names and applies its update flags.
 * FetchValue copies the values back and marks the DTO Unchanged. initFieldList registers the
 * columns that those names refer to.
 */
using System;

namespace Soldatix.Framework.Security.DAL.Orm
{
    /// <summary>
    /// Marked serializable so role ORM objects can be serialized by the runtime.
    /// </summary>
    [Serializable()]
    public class TFrameRoleOrm : Soldatix.Framework.Base.BaseOrm
    {
        public TFrameRoleOrm()
            : base()
        {

        }
        
        /// <summary>
        /// Builds the ORM directly from a DTO; a null DTO leaves it with no values set.
        /// </summary>
        public TFrameRoleOrm(TFrameRoleDto dto)
        {
            FillValue(dto);
        }
        public void FillValue(TFrameRoleDto dto)
        {
            if (dto == null) return;
            SetValue("APPID", dto.AppID);
            SetValue("ROLEID", dto.RoleID);
            SetValue("ROLENAME", dto.RoleName);
            SetValue("ROLEDESC", dto.RoleDesc);
            SetValue("R_RECORD_CREATE_DATE", dto.R_RECORD_CREATE_DATE);
            SetValue("R_RECORD_CREATE_USER", dto.R_RECORD_CREATE_USER);
            SetValue("R_RECORD_UPDATE_DATE", dto.R_RECORD_UPDATE_DATE);
            SetValue("R_RECORD_UPDATE_USER", dto.R_RECORD_UPDATE_USER);
            // A "*" entry sets the update flag on all fields at once. Any other name is
            // upper-cased to match the column keys, so "RoleName" becomes "ROLENAME".
            if (dto.NeedUpdateList != null)
            {
                foreach (Soldatix.Framework.Base.BaseField f in dto.NeedUpdateList)
                {
                    if (f.Name == "*")
                        BatchSetNeedUpdate(f.NeedUpdate);
                    else
                        SetNeedUpdate(f.Name.ToUpper(), f.NeedUpdate);
                }
            }
        }
        public TFrameRoleDto FetchValue(TFrameRoleDto dto)
        {
            // A null DTO is returned as is, with nothing read.
            if (dto == null) return dto;
            dto.AppID = GetValue("APPID") as string;
            dto.RoleID = GetValue("ROLEID") as string;
            dto.RoleName = GetValue("ROLENAME") as string;
            dto.RoleDesc = GetValue("ROLEDESC") as string;
            // A null date value becomes the default DateTime instead of going through the cast.
            // Any other value is cast directly to DateTime.
            dto.R_RECORD_CREATE_DATE = (GetValue("R_RECORD_CREATE_DATE") == null) ? new DateTime() : (DateTime)GetValue("R_RECORD_CREATE_DATE");
            dto.R_RECORD_CREATE_USER = GetValue("R_RECORD_CREATE_USER") as string;
            dto.R_RECORD_UPDATE_DATE = (GetValue("R_RECORD_UPDATE_DATE") == null) ? new DateTime() : (DateTime)GetValue("R_RECORD_UPDATE_DATE");
            dto.R_RECORD_UPDATE_USER = GetValue("R_RECORD_UPDATE_USER") as string;
            // Marked Unchanged because the values now match what was read.
            dto.EditFlag = Soldatix.Framework.Constants.Enums.EditFlag.Unchanged;
            return dto;
        }
        /// <summary>
        /// 初始化Read的Field集合
        /// </summary>
        protected override void initFieldList()
        {
            // The column names registered here must match the keys used in FillValue and
            // FetchValue. The two date columns use DBTimeStamp and the rest use VarWChar.
            tableName = "T_FRAME_ROLE"; //设置表名
            addField(new Soldatix.Framework.Base.OleDbField("APPID", typeof(String), true, System.Data.OleDb.OleDbType.VarWChar));
            addField(new Soldatix.Framework.Base.OleDbField("ROLEID", typeof(String), true, System.Data.OleDb.OleDbType.VarWChar));
            addField(new Soldatix.Framework.Base.OleDbField("ROLENAME", typeof(String), false, System.Data.OleDb.OleDbType.VarWChar));
            addField(new Soldatix.Framework.Base.OleDbField("ROLEDESC", typeof(String), false, System.Data.OleDb.OleDbType.VarWChar));
            addField(new Soldatix.Framework.Base.OleDbField("R_RECORD_CREATE_DATE", typeof(DateTime), false, System.Data.OleDb.OleDbType.DBTimeStamp));
            addField(new Soldatix.Framework.Base.OleDbField("R_RECORD_CREATE_USER", typeof(String), false, System.Data.OleDb.OleDbType.VarWChar));
            addField(new Soldatix.Framework.Base.OleDbField("R_RECORD_UPDATE_DATE", typeof(DateTime), false, System.Data.OleDb.OleDbType.DBTimeStamp));
            addField(new Soldatix.Framework.Base.OleDbField("R_RECORD_UPDATE_USER", typeof(String), false, System.Data.OleDb.OleDbType.VarWChar));
        }
    }
}
