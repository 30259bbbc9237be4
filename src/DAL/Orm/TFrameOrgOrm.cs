/*
 * Maps rows of the T_FRAME_ORG table to TFrameOrgDto objects and back. FillValue copies a DTO into
 * named ORM fields and applies its per-field update flags. FetchValue copies the field values back
 * into a DTO. initFieldList declares the column names and types that those string keys must match.
 */
using System;

using Soldatix.Framework.AppException;
using Soldatix.Framework.Constants;
using Soldatix.Framework.Util;
using Soldatix.Framework.DataAccess;
using Soldatix.Framework.DataAccess.DB;
using Soldatix.Framework.Base;


namespace Soldatix.Framework.Security.DAL.Orm
{
     [ Serializable ]
     public class TFrameOrgOrm:BaseOrm
     {
        public TFrameOrgOrm()
        {
        }
        /// <summary>
        /// Builds an ORM already loaded from the DTO; a null DTO leaves every field unset.
        /// </summary>
        public TFrameOrgOrm(TFrameOrgDto dto)
        {
            this.FillValue(dto);
        }
        public void FillValue(TFrameOrgDto dto)
        {
            if (dto == null)
            {
                return;
            }
            this.SetValue("APPID",dto.AppID);
            this.SetValue("ORGID",dto.OrgID);
            this.SetValue("ORGNAME",dto.OrgName);
            this.SetValue("ORGDESC",dto.OrgDesc);
            this.SetValue("ORGPARENT",dto.OrgParent);
            this.SetValue("ORGORDER",dto.OrgOrder);
            this.SetValue("R_RECORD_CREATE_DATE",dto.R_RECORD_CREATE_DATE);
            this.SetValue("R_RECORD_CREATE_USER",dto.R_RECORD_CREATE_USER);
            this.SetValue("R_RECORD_UPDATE_DATE",dto.R_RECORD_UPDATE_DATE);
            this.SetValue("R_RECORD_UPDATE_USER",dto.R_RECORD_UPDATE_USER);
            // Update flags are applied in list order, after the values have been set.
            if(dto.NeedUpdateList!=null)
            {
                foreach (BaseField field in dto.NeedUpdateList)
                {
                    // The name "*" sets the flag on all fields at once through BatchSetNeedUpdate.
                    if (field.Name == "*")
                    {
                        BatchSetNeedUpdate(field.NeedUpdate);
                    }
                    else
                    {
                        // Other names are upper-cased so that a DTO property name such as
                        // "OrgName" matches the column key "ORGNAME".
                        SetNeedUpdate(field.Name.ToUpper(), field.NeedUpdate);
                    }
                }
            }
        }
        /// <summary>
        /// Returns the same DTO it was given, filled in place; null comes back as null.
        /// </summary>
        public TFrameOrgDto FetchValue(TFrameOrgDto dto)
        {
            if (dto == null)
            {
                return dto;
            }
            // The string columns use "as", so a missing or non-string value becomes null instead
            // of throwing.
            dto.AppID = this.GetValue("APPID") as String;
            dto.OrgID = this.GetValue("ORGID") as String;
            dto.OrgName = this.GetValue("ORGNAME") as String;
            dto.OrgDesc = this.GetValue("ORGDESC") as String;
            dto.OrgParent = this.GetValue("ORGPARENT") as String;
            object objOrgOrder = this.GetValue("ORGORDER");
            // A missing ORGORDER becomes 0; any other value must be a boxed decimal or the cast
            // throws.
            dto.OrgOrder = objOrgOrder == null ? new decimal(0) : (decimal)objOrgOrder;
            object objCreateDate = this.GetValue("R_RECORD_CREATE_DATE");
            // A missing date becomes default(DateTime), which is midnight on 1 January of year 1,
            // rather than null.
            dto.R_RECORD_CREATE_DATE = objCreateDate == null ? new DateTime() : (DateTime)objCreateDate;
            dto.R_RECORD_CREATE_USER = this.GetValue("R_RECORD_CREATE_USER") as String;
            object objUpdateDate = this.GetValue("R_RECORD_UPDATE_DATE");
            dto.R_RECORD_UPDATE_DATE = objUpdateDate == null ? new DateTime() : (DateTime)objUpdateDate;
            dto.R_RECORD_UPDATE_USER = this.GetValue("R_RECORD_UPDATE_USER") as String;
            // Marks the freshly fetched DTO as unedited.
            dto.EditFlag = Soldatix.Framework.Constants.Enums.EditFlag.None;
            return dto;
        }
        /// <summary>
        /// Only APPID and ORGID pass true as the third OleDbField argument. ORGORDER is bound as
        /// Numeric and both audit dates as DBTimeStamp.
        /// </summary>
        protected override void initFieldList()
        {
            tableName = "T_FRAME_ORG";
            
			addField(new Soldatix.Framework.Base.OleDbField("APPID",typeof(string),true,System.Data.OleDb.OleDbType.VarWChar));
			addField(new Soldatix.Framework.Base.OleDbField("ORGID",typeof(string),true,System.Data.OleDb.OleDbType.VarWChar));
			addField(new Soldatix.Framework.Base.OleDbField("ORGNAME",typeof(string),false,System.Data.OleDb.OleDbType.VarWChar));
			addField(new Soldatix.Framework.Base.OleDbField("ORGDESC",typeof(string),false,System.Data.OleDb.OleDbType.VarWChar));
			addField(new Soldatix.Framework.Base.OleDbField("ORGPARENT",typeof(string),false,System.Data.OleDb.OleDbType.VarWChar));
			addField(new Soldatix.Framework.Base.OleDbField("ORGORDER",typeof(decimal),false,System.Data.OleDb.OleDbType.Numeric));
			addField(new Soldatix.Framework.Base.OleDbField("R_RECORD_CREATE_DATE",typeof(DateTime),false,System.Data.OleDb.OleDbType.DBTimeStamp));
			addField(new Soldatix.Framework.Base.OleDbField("R_RECORD_CREATE_USER",typeof(string),false,System.Data.OleDb.OleDbType.VarWChar));
			addField(new Soldatix.Framework.Base.OleDbField("R_RECORD_UPDATE_DATE",typeof(DateTime),false,System.Data.OleDb.OleDbType.DBTimeStamp));
			addField(new Soldatix.Framework.Base.OleDbField("R_RECORD_UPDATE_USER",typeof(string),false,System.Data.OleDb.OleDbType.VarWChar));
        }
     }
}
