/*
 * Maps rows of the T_FRAME_USER table to TFrameUserDto objects and back. FillValue copies a DTO
 * into named ORM fields and then applies its update flags. FetchValue copies the values back with
 * defaults for missing non-reference columns. initFieldList declares each column's key, CLR type
 * and OLE DB type, and these must match the string keys used in both copy methods.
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
     public class TFrameUserOrm:BaseOrm
     {
        public TFrameUserOrm()
        {
        }
        /// <summary>
        /// Builds an ORM already loaded from the DTO; a null DTO leaves every field unset.
        /// </summary>
        public TFrameUserOrm(TFrameUserDto dto)
        {
            this.FillValue(dto);
        }
        public void FillValue(TFrameUserDto dto)
        {
            if (dto == null)
            {
                return;
            }
            this.SetValue("USERID",dto.UserID);
            this.SetValue("USERNAME",dto.UserName);
            // The password is held as a byte array, matching the VarBinary column declared below.
            this.SetValue("PASSWORD",dto.Password);
            this.SetValue("EMPLOYEEID",dto.EmployeeID);
            this.SetValue("USERDESC",dto.UserDesc);
            this.SetValue("ISVALID",dto.IsValid);
            this.SetValue("R_RECORD_CREATE_DATE",dto.R_RECORD_CREATE_DATE);
            this.SetValue("R_RECORD_CREATE_USER",dto.R_RECORD_CREATE_USER);
            this.SetValue("R_RECORD_UPDATE_DATE",dto.R_RECORD_UPDATE_DATE);
            this.SetValue("R_RECORD_UPDATE_USER",dto.R_RECORD_UPDATE_USER);
            // Entries are applied in order, so a named entry placed after "*" changes that one
            // field's flag after the batch setting.
            if(dto.NeedUpdateList!=null)
            {
                foreach (BaseField field in dto.NeedUpdateList)
                {
                    if (field.Name == "*")
                    {
                        BatchSetNeedUpdate(field.NeedUpdate);
                    }
                    else
                    {
                        // Upper-casing lets a DTO property name such as "UserName" match the
                        // column key "USERNAME".
                        SetNeedUpdate(field.Name.ToUpper(), field.NeedUpdate);
                    }
                }
            }
        }
        /// <summary>
        /// Fills the given DTO in place and returns it; null comes back as null.
        /// </summary>
        public TFrameUserDto FetchValue(TFrameUserDto dto)
        {
            if (dto == null)
            {
                return dto;
            }
            dto.UserID = this.GetValue("USERID") as String;
            dto.UserName = this.GetValue("USERNAME") as String;
            // A value that is not a byte array, or is missing, leaves Password null.
            dto.Password = this.GetValue("PASSWORD") as Byte[];
            dto.EmployeeID = this.GetValue("EMPLOYEEID") as String;
            dto.UserDesc = this.GetValue("USERDESC") as String;
            object objIsValid=this.GetValue("ISVALID");
            // A missing ISVALID reads as false; any present value must be a boxed bool or the cast
            // throws.
            dto.IsValid = objIsValid == null ? false : (bool)objIsValid;
            object objCreateDate = this.GetValue("R_RECORD_CREATE_DATE");
            // A missing date becomes default(DateTime), year 1 midnight, rather than null.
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
        /// USERID is the only field passed true as the third OleDbField argument.
        /// </summary>
        protected override void initFieldList()
        {
            tableName = "T_FRAME_USER";
            
			addField(new Soldatix.Framework.Base.OleDbField("USERID",typeof(string),true,System.Data.OleDb.OleDbType.VarWChar));
			addField(new Soldatix.Framework.Base.OleDbField("USERNAME",typeof(string),false,System.Data.OleDb.OleDbType.VarWChar));
			addField(new Soldatix.Framework.Base.OleDbField("PASSWORD",typeof(byte[]),false,System.Data.OleDb.OleDbType.VarBinary));
			addField(new Soldatix.Framework.Base.OleDbField("EMPLOYEEID",typeof(string),false,System.Data.OleDb.OleDbType.VarWChar));
			addField(new Soldatix.Framework.Base.OleDbField("USERDESC",typeof(string),false,System.Data.OleDb.OleDbType.VarWChar));
			// ISVALID is a bool on the CLR side but is bound with OleDbType.Numeric on the
			// database side.
			addField(new Soldatix.Framework.Base.OleDbField("ISVALID",typeof(bool),false,System.Data.OleDb.OleDbType.Numeric));
			addField(new Soldatix.Framework.Base.OleDbField("R_RECORD_CREATE_DATE",typeof(DateTime),false,System.Data.OleDb.OleDbType.DBTimeStamp));
			addField(new Soldatix.Framework.Base.OleDbField("R_RECORD_CREATE_USER",typeof(string),false,System.Data.OleDb.OleDbType.VarWChar));
			addField(new Soldatix.Framework.Base.OleDbField("R_RECORD_UPDATE_DATE",typeof(DateTime),false,System.Data.OleDb.OleDbType.DBTimeStamp));
			addField(new Soldatix.Framework.Base.OleDbField("R_RECORD_UPDATE_USER",typeof(string),false,System.Data.OleDb.OleDbType.VarWChar));
        }
     }
}
