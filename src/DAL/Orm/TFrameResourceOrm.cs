/*
 * Maps TFrameResourceDto to the T_FRAME_RESOURCE table through BaseOrm's named-field storage.
 * initFieldList declares the table and its fourteen columns with their .NET and OLE DB types.
 * FillValue copies a dto into those fields by column name and applies the dto's update flags,
 * while FetchValue copies the fields back into a dto and marks it unchanged. Column names must be
 * spelled identically in all three methods, because values are stored and read by name.
 */
using Soldatix.Framework.Base;
using System;
using System.Data.OleDb;

namespace Soldatix.Framework.Security.DAL.Orm
{
    /// <summary>
    /// TFrameResourceDto ORM类
    /// </summary>
    [Serializable]
    public class TFrameResourceOrm : BaseOrm
    {
        #region 构造方法

        /// <summary>
        /// 默认构造方法
        /// </summary>
        public TFrameResourceOrm() { }

        /// <summary>
        /// TFrameResourceOrm构造方法
        /// </summary>
        /// <param name="dto">用于构造TFrameResourceOrm的TFrameResourceDto</param>
        public TFrameResourceOrm(TFrameResourceDto dto)
        {
            // A null dto leaves the ORM without values, because FillValue returns early.
            FillValue(dto);
        }

        #endregion

        #region 数据载入方法

        /// <summary>
        /// 从指定的TFrameResourceDto中载入数据
        /// </summary>
        /// <param name="dto">向数据库提交的数据，TFrameResourceDto</param>
        public void FillValue(TFrameResourceDto dto)
        {
            if (dto == null)
                return;

            SetValue("APPID", dto.AppID);
            SetValue("RESOURCEID", dto.ResourceID);
            SetValue("RESOURCENAME", dto.ResourceName);
            SetValue("RESOURCEDESC", dto.ResourceDesc);
            SetValue("RESOURCETYPE", dto.ResourceType);
            SetValue("RESOURCEICON", dto.ResourceIcon);
            SetValue("RESOURCEPARENT", dto.ResourceParent);
            SetValue("RESOURCECOMMAND", dto.ResourceCommand);
            SetValue("RESOURCETARGET", dto.ResourceTarget);
            SetValue("RESOURCEORDER", dto.ResourceOrder);
            SetValue("R_RECORD_CREATE_DATE", dto.R_RECORD_CREATE_DATE);
            SetValue("R_RECORD_CREATE_USER", dto.R_RECORD_CREATE_USER);
            SetValue("R_RECORD_UPDATE_DATE", dto.R_RECORD_UPDATE_DATE);
            SetValue("R_RECORD_UPDATE_USER", dto.R_RECORD_UPDATE_USER);
            // Update flags are applied after all values, in list order. A field named * goes to
            // BatchSetNeedUpdate instead of a single column; other names are upper-cased to match
            // the column names, so ResourceName becomes RESOURCENAME.
            if (dto.NeedUpdateList != null)
            {
                foreach (BaseField field in dto.NeedUpdateList)
                {
                    if (field.Name == "*")
                        BatchSetNeedUpdate(field.NeedUpdate);
                    else
                        SetNeedUpdate(field.Name.ToUpper(), field.NeedUpdate);
                }
            }
        }

        /// <summary>
        /// 从TFrameResourceOrm中载入数据到指定的TFrameResourceDto
        /// </summary>
        /// <param name="dto">被载入的TFrameResourceDto</param>
        /// <returns>载入后的TFrameResourceDto</returns>
        public TFrameResourceDto FetchValue(TFrameResourceDto dto)
        {
            // A null dto is returned as null; no new dto is created.
            if (dto == null)
                return dto;

            dto.AppID = GetValue("APPID") as string;
            dto.ResourceID = GetValue("RESOURCEID") as string;
            dto.ResourceName = GetValue("RESOURCENAME") as string;
            dto.ResourceDesc = GetValue("RESOURCEDESC") as string;
            object p_Value = GetValue("RESOURCETYPE");
            // The unboxing cast needs a boxed decimal exactly, and any other boxed numeric type
            // throws InvalidCastException; null becomes 0.
            dto.ResourceType = p_Value != null ? (decimal)p_Value : default(decimal);
            dto.ResourceIcon = GetValue("RESOURCEICON") as string;
            dto.ResourceParent = GetValue("RESOURCEPARENT") as string;
            dto.ResourceCommand = GetValue("RESOURCECOMMAND") as string;
            dto.ResourceTarget = GetValue("RESOURCETARGET") as string;
            p_Value = GetValue("RESOURCEORDER");
            dto.ResourceOrder = p_Value != null ? (decimal)p_Value : default(decimal);
            p_Value = GetValue("R_RECORD_CREATE_DATE");
            // Null dates become DateTime.MinValue, the same way as null decimals become 0.
            dto.R_RECORD_CREATE_DATE = p_Value != null ? (DateTime)p_Value : default(DateTime);
            dto.R_RECORD_CREATE_USER = GetValue("R_RECORD_CREATE_USER") as string;
            p_Value = GetValue("R_RECORD_UPDATE_DATE");
            dto.R_RECORD_UPDATE_DATE = p_Value != null ? (DateTime)p_Value : default(DateTime);
            dto.R_RECORD_UPDATE_USER = GetValue("R_RECORD_UPDATE_USER") as string;
            // Marks the dto as matching the loaded values, so it starts with no pending edits.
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
            // Table name that every column declared below belongs to.
            this.tableName = "T_FRAME_RESOURCE";

            // The third argument is true only for APPID and RESOURCEID; every other column passes
            // false.
            this.addField(
                new OleDbField(
                    "APPID", typeof(string), true, OleDbType.VarWChar));
            this.addField(
                new OleDbField(
                    "RESOURCEID", typeof(string), true, OleDbType.VarWChar));
            this.addField(
                new OleDbField(
                    "RESOURCENAME", typeof(string), false, OleDbType.VarWChar));
            this.addField(
                new OleDbField(
                    "RESOURCEDESC", typeof(string), false, OleDbType.VarWChar));
            // Decimal columns use OleDbType.Numeric, strings VarWChar and dates DBTimeStamp; the
            // casts in FetchValue rely on these .NET types.
            this.addField(
                new OleDbField(
                    "RESOURCETYPE", typeof(decimal), false, OleDbType.Numeric));
            this.addField(
                new OleDbField(
                    "RESOURCEICON", typeof(string), false, OleDbType.VarWChar));
            this.addField(
                new OleDbField(
                    "RESOURCEPARENT", typeof(string), false, OleDbType.VarWChar));
            this.addField(
                new OleDbField(
                    "RESOURCECOMMAND", typeof(string), false, OleDbType.VarWChar));
            this.addField(
                new OleDbField(
                    "RESOURCETARGET", typeof(string), false, OleDbType.VarWChar));
            this.addField(
                new OleDbField(
                    "RESOURCEORDER", typeof(decimal), false, OleDbType.Numeric));
            this.addField(
                new OleDbField(
                    "R_RECORD_CREATE_DATE", typeof(DateTime), false, OleDbType.DBTimeStamp));
            this.addField(
                new OleDbField(
                    "R_RECORD_CREATE_USER", typeof(string), false, OleDbType.VarWChar));
            this.addField(
                new OleDbField(
                    "R_RECORD_UPDATE_DATE", typeof(DateTime), false, OleDbType.DBTimeStamp));
            this.addField(
                new OleDbField(
                    "R_RECORD_UPDATE_USER", typeof(string), false, OleDbType.VarWChar));
        }

        #endregion
    }
}
