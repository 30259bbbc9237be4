/*
 * Maps the T_FRAME_RESOURCEAUTH table. initFieldList registers eight columns, the first four with
 * true as the third OleDbField argument. FillValue and FetchValue copy values between a
 * TFrameResourceAuthDto and this ORM by upper-case column name. FillValue also turns the DTO's
 * NeedUpdateList into per-column update flags. FetchValue substitutes defaults for null columns
 * and sets the DTO's EditFlag to None.
 */
using System;
using System.Data.OleDb;
using Soldatix.Framework.Base;
using Soldatix.Framework.Constants.Enums;

namespace Soldatix.Framework.Security.DAL.Orm
{
    /// <summary>
    /// TFrameResourceAuth表的数据库映射类
    /// </summary>
    [Serializable]
    public class TFrameResourceAuthOrm : BaseOrm
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public TFrameResourceAuthOrm() : base() { }
        /// <summary>
        /// 构造函数
        /// </summary>
        public TFrameResourceAuthOrm(TFrameResourceAuthDto dto)
            : base()
        {
            // A null DTO leaves every value unset, since FillValue returns at once.
            this.FillValue(dto);
        }
        #endregion

        #region 外部方法
        /// <summary>
        /// 根据Dto值对象的值，填充表映射类
        /// </summary>
        public void FillValue(TFrameResourceAuthDto dto)
        {
            if (dto == null) return;

            this.SetValue("APPID", dto.AppID);
            this.SetValue("RESOURCEID", dto.ResourceID);
            this.SetValue("AUTHID", dto.AuthID);
            this.SetValue("AUTHTYPE", dto.AuthType);
            this.SetValue("R_RECORD_CREATE_DATE", dto.R_RECORD_CREATE_DATE);
            this.SetValue("R_RECORD_CREATE_USER", dto.R_RECORD_CREATE_USER);
            this.SetValue("R_RECORD_UPDATE_DATE", dto.R_RECORD_UPDATE_DATE);
            this.SetValue("R_RECORD_UPDATE_USER", dto.R_RECORD_UPDATE_USER);


            // A field named "*" sets the flag for all columns through BatchSetNeedUpdate. Any
            // other name is upper-cased to match the column names, so "appId" targets APPID.
            // Entries are applied in list order.
            if (dto.NeedUpdateList != null)
            {
                foreach (BaseField f in dto.NeedUpdateList)
                {
                    if (f.Name == "*") this.BatchSetNeedUpdate(f.NeedUpdate);
                    else this.SetNeedUpdate(f.Name.ToUpper(), f.NeedUpdate);
                }
            }
        }
        /// <summary>
        /// 根据表映射类的值，回填装Dto值对象
        /// </summary>
        public TFrameResourceAuthDto FetchValue(TFrameResourceAuthDto dto)
        {
            // A null DTO is returned as null with nothing read.
            if (dto == null) return dto;

            dto.AppID = this.GetValue("APPID") as string;
            dto.ResourceID = this.GetValue("RESOURCEID") as string;
            dto.AuthID = this.GetValue("AUTHID") as string;
            object _AuthType = this.GetValue("AUTHTYPE");
            // Null columns get defaults: 0 for AuthType and new DateTime() for both dates. A
            // non-null value must already be decimal or DateTime, or the cast throws. The string
            // columns use "as", so a non-string value becomes null.
            dto.AuthType = (_AuthType != null) ? (decimal)_AuthType : 0;
            object _R_RECORD_CREATE_DATE = this.GetValue("R_RECORD_CREATE_DATE");
            dto.R_RECORD_CREATE_DATE = (_R_RECORD_CREATE_DATE != null) ? (DateTime)_R_RECORD_CREATE_DATE : new DateTime();
            dto.R_RECORD_CREATE_USER = this.GetValue("R_RECORD_CREATE_USER") as string;
            object _R_RECORD_UPDATE_DATE = this.GetValue("R_RECORD_UPDATE_DATE");
            dto.R_RECORD_UPDATE_DATE = (_R_RECORD_UPDATE_DATE != null) ? (DateTime)_R_RECORD_UPDATE_DATE : new DateTime();
            dto.R_RECORD_UPDATE_USER = this.GetValue("R_RECORD_UPDATE_USER") as string;

            // EditFlag is set to None after every fetch, whatever it held before.
            dto.EditFlag = EditFlag.None;
            return dto;
        }
        #endregion

        #region 非公有方法
        /// <summary>
        /// 初始化字段列表，增加字段必须在这里添加
        /// </summary>
        protected override void initFieldList()
        {
            // These names must match the strings used in FillValue and FetchValue. The third
            // argument is true for APPID, RESOURCEID, AUTHID and AUTHTYPE and false for the four
            // record create/update columns.
            this.tableName = "T_FRAME_RESOURCEAUTH";
            this.addField(new OleDbField("APPID", typeof(string), true, OleDbType.VarWChar));
            this.addField(new OleDbField("RESOURCEID", typeof(string), true, OleDbType.VarWChar));
            this.addField(new OleDbField("AUTHID", typeof(string), true, OleDbType.VarWChar));
            this.addField(new OleDbField("AUTHTYPE", typeof(decimal), true, OleDbType.Numeric));
            this.addField(new OleDbField("R_RECORD_CREATE_DATE", typeof(DateTime), false, OleDbType.DBTimeStamp));
            this.addField(new OleDbField("R_RECORD_CREATE_USER", typeof(string), false, OleDbType.VarWChar));
            this.addField(new OleDbField("R_RECORD_UPDATE_DATE", typeof(DateTime), false, OleDbType.DBTimeStamp));
            this.addField(new OleDbField("R_RECORD_UPDATE_USER", typeof(string), false, OleDbType.VarWChar));
        }
        #endregion
    }
}
