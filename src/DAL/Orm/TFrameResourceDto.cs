/*
 * Carries one row of the T_FRAME_RESOURCE table as plain properties, with one private field per
 * column. CreateOrm hands the current values to TFrameResourceOrm, which stores them by column
 * name, and the ORM's FetchValue fills a dto back from its stored values. NeedUpdateList and
 * EditFlag, which the ORM reads and sets, are not declared here and come from BaseDto.
 */
using Soldatix.Framework.Base;
using System;

namespace Soldatix.Framework.Security.DAL.Orm
{
    /// <summary>
    /// 实体类TFrameResourceDto。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class TFrameResourceDto : BaseDto
    {
        #region _APPID
        /// <summary>
        /// 应用程序标识
        /// </summary>
        private string _appID;
        #endregion

        #region _RESOURCEID
        /// <summary>
        /// 资源标识
        /// </summary>
        private string _resourceID;
        #endregion

        #region _RESOURCENAME
        /// <summary>
        /// 资源名称
        /// </summary>
        private string _resourceName;
        #endregion

        #region _RESOURCEDESC
        /// <summary>
        /// 资源描述
        /// </summary>
        private string _resourceDesc;
        #endregion

        #region _RESOURCETYPE
        /// <summary>
        /// 资源类型
        /// </summary>
        private decimal _resourceType;
        #endregion

        #region _RESOURCEICON
        /// <summary>
        /// 资源图标
        /// </summary>
        private string _resourceIcon;
        #endregion

        #region _RESOURCEPARENT
        /// <summary>
        /// 父节点
        /// </summary>
        private string _resourceParent;
        #endregion

        #region _RESOURCECOMMAND
        /// <summary>
        /// 资源链接
        /// </summary>
        private string _resourceCommand;
        #endregion

        #region _RESOURCETARGET
        /// <summary>
        /// 资源目标窗口
        /// </summary>
        private string _resourceTarget;
        #endregion

        #region _RESOURCEORDER
        /// <summary>
        /// 资源排序
        /// </summary>
        private decimal _resourceOrder;
        #endregion

        #region _R_RECORD_CREATE_DATE
        /// <summary>
        /// 创建时间
        /// </summary>
        private DateTime _r_RECORD_CREATE_DATE;
        #endregion

        #region _R_RECORD_CREATE_USER
        /// <summary>
        /// 创建人
        /// </summary>
        private string _r_RECORD_CREATE_USER;
        #endregion

        #region _R_RECORD_UPDATE_DATE
        /// <summary>
        /// 更新时间
        /// </summary>
        private DateTime _r_RECORD_UPDATE_DATE;
        #endregion

        #region _R_RECORD_UPDATE_USER
        /// <summary>
        /// 更新人
        /// </summary>
        private string _r_RECORD_UPDATE_USER;
        #endregion

        #region CreateOrm
        /// <summary>
        /// 创建一个和本dto数据类型的Orm
        /// </summary>
        /// <returns>创建的Orm</returns>
        public TFrameResourceOrm CreateOrm()
        {
            // The ORM is filled with the values as they are at this call, including the update
            // flags in NeedUpdateList; assigning dto properties afterwards does not change what
            // the ORM was given.
            return new TFrameResourceOrm(this);
        }
        #endregion

        #region 属性

        /// <summary>
        /// 应用程序标识
        /// </summary>
        public string AppID
        {
            // AppID and ResourceID are the only two columns the ORM declares with true as the
            // third OleDbField argument.
            get { return _appID; }
            set { _appID = value; }
        }

        /// <summary>
        /// 资源标识
        /// </summary>
        public string ResourceID
        {
            get { return _resourceID; }
            set { _resourceID = value; }
        }

        /// <summary>
        /// 资源名称
        /// </summary>
        public string ResourceName
        {
            get { return _resourceName; }
            set { _resourceName = value; }
        }

        /// <summary>
        /// 资源描述
        /// </summary>
        public string ResourceDesc
        {
            get { return _resourceDesc; }
            set { _resourceDesc = value; }
        }

        /// <summary>
        /// 资源类型
        /// </summary>
        public decimal ResourceType
        {
            // Non-nullable decimal: a null column comes back from FetchValue as 0, so a stored 0
            // cannot be told apart from a missing value.
            get { return _resourceType; }
            set { _resourceType = value; }
        }

        /// <summary>
        /// 资源图标
        /// </summary>
        public string ResourceIcon
        {
            get { return _resourceIcon; }
            set { _resourceIcon = value; }
        }

        /// <summary>
        /// 父节点
        /// </summary>
        public string ResourceParent
        {
            // Kept as free text; nothing in this class checks that it names an existing resource.
            get { return _resourceParent; }
            set { _resourceParent = value; }
        }

        /// <summary>
        /// 资源链接
        /// </summary>
        public string ResourceCommand
        {
            get { return _resourceCommand; }
            set { _resourceCommand = value; }
        }

        /// <summary>
        /// 资源目标窗口
        /// </summary>
        public string ResourceTarget
        {
            get { return _resourceTarget; }
            set { _resourceTarget = value; }
        }

        /// <summary>
        /// 资源排序
        /// </summary>
        public decimal ResourceOrder
        {
            // Same null handling as ResourceType: a missing order reads back as 0.
            get { return _resourceOrder; }
            set { _resourceOrder = value; }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime R_RECORD_CREATE_DATE
        {
            // A null column reads back as DateTime.MinValue, the default of DateTime.
            get { return _r_RECORD_CREATE_DATE; }
            set { _r_RECORD_CREATE_DATE = value; }
        }

        /// <summary>
        /// 创建人
        /// </summary>
        public string R_RECORD_CREATE_USER
        {
            get { return _r_RECORD_CREATE_USER; }
            set { _r_RECORD_CREATE_USER = value; }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime R_RECORD_UPDATE_DATE
        {
            // Same as the creation date: a missing update time reads back as DateTime.MinValue.
            get { return _r_RECORD_UPDATE_DATE; }
            set { _r_RECORD_UPDATE_DATE = value; }
        }

        /// <summary>
        /// 更新人
        /// </summary>
        public string R_RECORD_UPDATE_USER
        {
            get { return _r_RECORD_UPDATE_USER; }
            set { _r_RECORD_UPDATE_USER = value; }
        }

        #endregion
    }
}
