/*
 * Plain data carrier for a role row: eight private fields, each exposed through a get/set property
 * with no checks, plus CreateOrm, which hands the whole object to a new TFrameRoleOrm. Values are
 * stored exactly as assigned, so nulls and empty strings pass through unchanged. TFrameRoleModel
 * derives from this class without adding members.
 */
using System;
using Soldatix.Framework.Base;

namespace Soldatix.Framework.Security.DAL.Orm
{
    /// <summary>
    /// TFrameRoleDto表的数据传输类
    /// </summary>
    [Serializable]
    public class TFrameRoleDto : BaseDto
    {
        #region 变量
        /// <summary>
        /// AppID
        /// AppID
        /// </summary>
        private string _appID;
        /// <summary>
        /// Like every string field here, it is null until assigned.
        /// </summary>
        private string _roleID;
        private string _roleName;
        /// <summary>
        /// 角色描述
        /// </summary>
        private string _roleDesc;
        /// <summary>
        /// 记录创建日期
        /// 记录创建日期
        /// </summary>
        private DateTime _r_RECORD_CREATE_DATE;
        /// <summary>
        /// 记录创建人
        /// 记录创建人
        /// </summary>
        private string _r_RECORD_CREATE_USER;
        /// <summary>
        /// 记录更新日期
        /// 记录更新日期
        /// </summary>
        private DateTime _r_RECORD_UPDATE_DATE;
        /// <summary>
        /// 记录更新人
        /// 记录更新人
        /// </summary>
        private string _r_RECORD_UPDATE_USER;
        #endregion

        #region 外部方法
        /// <summary>
        /// 把当前的Dto对象转换成Orm对象
        /// </summary>
        public TFrameRoleOrm CreateOrm()
        {
            // Each call builds a new TFrameRoleOrm from this object. TFrameAppProc follows the
            // same pattern, calling CreateOrm on its model before every DAO call.
            return new TFrameRoleOrm(this);
        }
        #endregion

        #region 属性
        /// <summary>
        /// AppID
        /// </summary>
        public string AppID
        {
            set
            {
                this._appID = value;
            }
            get
            {
                return this._appID;
            }
        }
        /// <summary>
        /// Like every property in this class, RoleID stores and returns its value with no
        /// validation or trimming.
        /// </summary>
        public string RoleID
        {
            set
            {
                this._roleID = value;
            }
            get
            {
                return this._roleID;
            }
        }
        public string RoleName
        {
            set
            {
                this._roleName = value;
            }
            get
            {
                return this._roleName;
            }
        }
        /// <summary>
        /// 角色描述
        /// </summary>
        public string RoleDesc
        {
            set
            {
                this._roleDesc = value;
            }
            get
            {
                return this._roleDesc;
            }
        }
        /// <summary>
        /// 记录创建日期
        /// </summary>
        public DateTime R_RECORD_CREATE_DATE
        {
            // The date fields are value types, so when unset they hold default(DateTime) rather
            // than null. This matches what TFrameResourceAuthOrm.FetchValue writes for null date
            // columns.
            set
            {
                this._r_RECORD_CREATE_DATE = value;
            }
            get
            {
                return this._r_RECORD_CREATE_DATE;
            }
        }
        /// <summary>
        /// 记录创建人
        /// </summary>
        public string R_RECORD_CREATE_USER
        {
            set
            {
                this._r_RECORD_CREATE_USER = value;
            }
            get
            {
                return this._r_RECORD_CREATE_USER;
            }
        }
        /// <summary>
        /// 记录更新日期
        /// </summary>
        public DateTime R_RECORD_UPDATE_DATE
        {
            set
            {
                this._r_RECORD_UPDATE_DATE = value;
            }
            get
            {
                return this._r_RECORD_UPDATE_DATE;
            }
        }
        /// <summary>
        /// 记录更新人
        /// </summary>
        public string R_RECORD_UPDATE_USER
        {
            set
            {
                this._r_RECORD_UPDATE_USER = value;
            }
            get
            {
                return this._r_RECORD_UPDATE_USER;
            }
        }
        #endregion
    }
}
