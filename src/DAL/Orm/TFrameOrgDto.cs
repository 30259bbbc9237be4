/*
 * Carries one T_Frame_Org row: the application and organisation keys, name, description, parent
 * link, sort order and record audit columns. CreateOrm hands the DTO to a new TFrameOrgOrm, which
 * the DAOs use to select, insert, update and delete. TFrameOrgModel subclasses this type, so
 * business code uses the same fields.
 */
using System;
namespace Soldatix.Framework.Security.DAL.Orm {
    ///<summary>
    ///数据传输对象
    ///</summary>
    [Serializable]
    public class TFrameOrgDto : Soldatix.Framework.Base.BaseDto {
        #region 产生实体对象
        ///<summary>
        /// 产生与对象类映射的关系对iabatis象映射类
        ///</summary>
        public TFrameOrgOrm CreateOrm() {
            // Each call creates a new ORM around this DTO.
            return new TFrameOrgOrm(this);
        }
        #endregion
        #region 字段属性 - T_Frame_Org
        private string _appID ;
        /// <summary>
        /// When TFrameOrgProc.CreateId generates this value, it is a four-digit string within the
        /// application, such as "0001" for the first organisation.
        /// </summary>
        private string _orgID ;
        private string _orgName ;
        private string _orgDesc ;
        /// <summary>
        /// Holds the parent's OrgID in the same application, or the literal "TopOrgParentID" for a
        /// top-level organisation. GetChildren and GetParent in TFrameOrgProc move through the tree
        /// by this field.
        /// </summary>
        private string _orgParent ;
        /// <summary>
        /// A decimal that matches the numeric column; it is 0 until set.
        /// </summary>
        private decimal _orgOrder ;
        /// <summary>
        /// DateTime is a value type, so an unset date is DateTime.MinValue rather than null.
        /// </summary>
        private DateTime _r_RECORD_CREATE_DATE ;
        private string _r_RECORD_CREATE_USER ;
        private DateTime _r_RECORD_UPDATE_DATE ;
        private string _r_RECORD_UPDATE_USER ;
        #endregion
        #region 实体属性 - T_Frame_Org

        /// <summary>
        /// AppID:nvarchar 
        /// </summary>
        public string AppID {
            get { return _appID;  }
            set { _appID = value; }
        }

        /// <summary>
        /// OrgID:nvarchar 
        /// </summary>
        public string OrgID {
            get { return _orgID;  }
            set { _orgID = value; }
        }

        /// <summary>
        /// OrgName:nvarchar 
        /// </summary>
        public string OrgName {
            get { return _orgName;  }
            set { _orgName = value; }
        }

        /// <summary>
        /// OrgDesc:nvarchar 
        /// </summary>
        public string OrgDesc {
            get { return _orgDesc;  }
            set { _orgDesc = value; }
        }

        /// <summary>
        /// OrgParent:nvarchar 
        /// </summary>
        public string OrgParent {
            get { return _orgParent;  }
            set { _orgParent = value; }
        }

        /// <summary>
        /// OrgOrder:numeric 
        /// </summary>
        public decimal OrgOrder {
            get { return _orgOrder;  }
            set { _orgOrder = value; }
        }

        /// <summary>
        /// R_RECORD_CREATE_DATE:DateTime 
        /// </summary>
        public DateTime R_RECORD_CREATE_DATE {
            get { return _r_RECORD_CREATE_DATE;  }
            set { _r_RECORD_CREATE_DATE = value; }
        }

        /// <summary>
        /// R_RECORD_CREATE_USER:nvarchar 
        /// </summary>
        public string R_RECORD_CREATE_USER {
            get { return _r_RECORD_CREATE_USER;  }
            set { _r_RECORD_CREATE_USER = value; }
        }

        /// <summary>
        /// R_RECORD_UPDATE_DATE:DateTime 
        /// </summary>
        public DateTime R_RECORD_UPDATE_DATE {
            get { return _r_RECORD_UPDATE_DATE;  }
            set { _r_RECORD_UPDATE_DATE = value; }
        }

        /// <summary>
        /// R_RECORD_UPDATE_USER:nvarchar 
        /// </summary>
        public string R_RECORD_UPDATE_USER {
            get { return _r_RECORD_UPDATE_USER;  }
            set { _r_RECORD_UPDATE_USER = value; }
        }
        #endregion
    }
}
