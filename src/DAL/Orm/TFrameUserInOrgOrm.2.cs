using Soldatix.Framework.Base;
using System;
using System.Data.OleDb;

namespace Soldatix.Framework.Security.DAL.Orm
{
    /// <summary>
    /// TFrameUserInOrgDto ORM类
    /// </summary>
    [Serializable]
    public class TFrameUserInOrgOrm : BaseOrm
    {
        #region 构造方法

        /// <summary>
        /// 默认构造方法
        /// </summary>
        public TFrameUserInOrgOrm() { }

        /// <summary>
        /// TFrameUserInOrgOrm构造方法
        /// </summary>
        /// <param name="dto">用于构造TFrameUserInOrgOrm的TFrameUserInOrgDto</param>
        public TFrameUserInOrgOrm(TFrameUserInOrgDto dto)
        {
            // The dto's values are copied in at construction time. Later changes to the dto are
            // not seen.
            FillValue(dto);
        }

        #endregion

        #region 数据载入方法

        /// <summary>
        /// 从指定的TFrameUserInOrgDto中载入数据
        /// </summary>
        /// <param name="dto">向数据库提交的数据，TFrameUserInOrgDto</param>
        public void FillValue(TFrameUserInOrgDto dto)
        {
            // A null dto leaves every field unset.
            if (dto == null)
                return;

            SetValue("APPID", dto.AppID);
            SetValue("ORGID", dto.OrgID);
            SetValue("USERID", dto.UserID);
            SetValue("R_RECORD_CREATE_DATE", dto.R_RECORD_CREATE_DATE);
            SetValue("R_RECORD_CREATE_USER", dto.R_RECORD_CREATE_USER);
            SetValue("R_RECORD_UPDATE_DATE", dto.R_RECORD_UPDATE_DATE);
            SetValue("R_RECORD_UPDATE_USER", dto.R_RECORD_UPDATE_USER);
            if (dto.NeedUpdateList != null)
            {
                foreach (BaseField field in dto.NeedUpdateList)
                {
                    // A field named "*" sets the update flag on all columns at once.
                    if (field.Name == "*")
                        BatchSetNeedUpdate(field.NeedUpdate);
                    else
                        SetNeedUpdate(field.Name.ToUpper(), field.NeedUpdate);
                }
            }
        }

        /// <summary>
        /// 从TFrameUserInOrgOrm中载入数据到指定的TFrameUserInOrgDto
        /// </summary>
        /// <param name="dto">被载入的TFrameUserInOrgDto</param>
        /// <returns>载入后的TFrameUserInOrgDto</returns>
        public TFrameUserInOrgDto FetchValue(TFrameUserInOrgDto dto)
        {
            if (dto == null)
                return dto;

            dto.AppID = GetValue("APPID") as string;
            dto.OrgID = GetValue("ORGID") as string;
            dto.UserID = GetValue("USERID") as string;
            object p_Value = GetValue("R_RECORD_CREATE_DATE");
            // A null date becomes DateTime.MinValue.
            dto.R_RECORD_CREATE_DATE = p_Value != null ? (DateTime)p_Value : default(DateTime);
            dto.R_RECORD_CREATE_USER = GetValue("R_RECORD_CREATE_USER") as string;
            p_Value = GetValue("R_RECORD_UPDATE_DATE");
            dto.R_RECORD_UPDATE_DATE = p_Value != null ? (DateTime)p_Value : default(DateTime);
            dto.R_RECORD_UPDATE_USER = GetValue("R_RECORD_UPDATE_USER") as string;
            // Freshly loaded data is marked unchanged.
            dto.EditFlag = Soldatix.Framework.Constants.Enums.EditFlag.Unchanged;

            return dto;
        }

        #endregion

        #region 实现父类方法

        /// <summary>
        /// 初始化字段信息，并与表对应
        /// </summary>
        protected override void initFieldList()
        {
           // Column names here must match the keys used in SetValue and GetValue above.
           this.tableName = "T_FRAME_USERINORG";

           // APPID, ORGID and USERID are all flagged true. The provider queries this table by
           // application and user.
           this.addField(
             new OleDbField(
             "APPID",  typeof(string), true, OleDbType.VarWChar));
           this.addField(
             new OleDbField(
             "ORGID",  typeof(string), true, OleDbType.VarWChar));
           this.addField(
             new OleDbField(
             "USERID",  typeof(string), true, OleDbType.VarWChar));
           this.addField(
             new OleDbField(
             "R_RECORD_CREATE_DATE",  typeof(DateTime), false, OleDbType.DBTimeStamp));
           this.addField(
             new OleDbField(
             "R_RECORD_CREATE_USER",  typeof(string), false, OleDbType.VarWChar));
           this.addField(
             new OleDbField(
             "R_RECORD_UPDATE_DATE",  typeof(DateTime), false, OleDbType.DBTimeStamp));
           this.addField(
             new OleDbField(
             "R_RECORD_UPDATE_USER",  typeof(string), false, OleDbType.VarWChar));
        }

        #endregion
    }
}
