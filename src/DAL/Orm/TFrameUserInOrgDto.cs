/*
 * Carries one T_Frame_UserInOrg row, which places a user in an organisation of an application,
 * along with record audit columns. CreateOrm wraps it in a TFrameUserInOrgOrm for the DAO layer,
 * and TFrameUserInOrgModel extends it for business code.
 */
using System;
namespace Soldatix.Framework.Security.DAL.Orm {
    ///<summary>
    ///数据传输对象
    ///</summary>
    [Serializable]
    public class TFrameUserInOrgDto : Soldatix.Framework.Base.BaseDto {
        #region 产生实体对象
        ///<summary>
        /// 产生与对象类映射的关系对iabatis象映射类
        ///</summary>
        public TFrameUserInOrgOrm CreateOrm() {
            // Each call creates a new ORM around this DTO.
            return new TFrameUserInOrgOrm(this);
        }
        #endregion
        #region 字段属性 - T_Frame_UserInOrg
        private string _appID ;
        /// <summary>
        /// TFrameOrgProc.RemoveModel queries these rows by AppID and OrgID and refuses to delete an
        /// organisation that still has any.
        /// </summary>
        private string _orgID ;
        private string _userID ;
        /// <summary>
        /// Unset dates stay DateTime.MinValue, because DateTime cannot be null.
        /// </summary>
        private DateTime _r_RECORD_CREATE_DATE ;
        private string _r_RECORD_CREATE_USER ;
        private DateTime _r_RECORD_UPDATE_DATE ;
        private string _r_RECORD_UPDATE_USER ;
        #endregion
        #region 实体属性 - T_Frame_UserInOrg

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
        /// UserID:nvarchar 
        /// </summary>
        public string UserID {
            get { return _userID;  }
            set { _userID = value; }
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
