using System;
using System.Collections.Generic;

namespace Soldatix.Framework.Security
{
    /// <summary>
    /// 资源类型资源
    /// </summary>
    [Serializable]
    public class Resource
    {
        #region 成员变量
        # region 基本资源信息
        /// <summary>
        /// 资源ID
        /// </summary>
        private string _id;
        /// <summary>
        /// 资源名称
        /// </summary>
        private string _name; 
        #endregion
        
        #region 授权信息
        /// <summary>
        /// 被授权访问本资源的角色列表
        /// </summary>
        private List<string> _roleList;
        /// <summary>
        ///被授权访问本资源的组列表
        /// </summary>
        private List<string> _orgList;
        /// <summary>
        /// 被授权访问本资源的用户列表
        /// </summary>
        private List<string> _userList;
        #endregion

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">资源ID</param>
        /// <param name="name">资源名称</param>
        public Resource(string id, string name)
        {
            // Id and name are kept as given, including null; nothing later changes them.
            this._id = id;
            _name = name;
        } 
        #endregion

        #region 功能函数
        #region 添加授权信息
        /// <summary>
        /// 添加角色授权信息
        /// </summary>
        /// <param name="role">角色名称</param>
        public void AddRole(string role)
        {
            // The list is created lazily on the first add; duplicates are not filtered, so adding
            // the same role twice stores it twice.
            if (_roleList == null)
                _roleList = new List<string>();
            _roleList.Add(role);
        }
        /// <summary>
        /// 添加组授权信息
        /// </summary>
        /// <param name="org">组名称</param>
        public void AddOrg(string org)
        {
            if (_orgList == null)
                _orgList = new List<string>();
            _orgList.Add(org);
        }
        /// <summary>
        /// 添加用户授权信息
        /// </summary>
        /// <param name="user">用户ID</param>
        public void AddUser(string user)
        {
            if (_userList == null)
                _userList = new List<string>();
            _userList.Add(user);
        } 
        #endregion
        #endregion

        #region 属性定义
        /// <summary>
        /// 被授权访问本资源的角色列表
        /// </summary>
        public List<string> RoleList
        {
            // Stays null until AddRole is first called, so a resource with no roles added returns
            // null here, not an empty list; callers checking permissions must test for null.
            get { return _roleList; }
        }
        /// <summary>
        /// 被授权访问本资源的组列表
        /// </summary>
        public List<string> OrgList
        {
            // Null until AddOrg is first called.
            get { return _orgList; }
        }
        /// <summary>
        /// 被授权访问本资源的用户列表
        /// </summary>
        public List<string> UserList
        {
            // Null until AddUser is first called.
            get { return _userList; }
        }
        /// <summary>
        /// 资源ID
        /// </summary>
        public string ID
        {
            get { return _id; }
        }
        /// <summary>
        /// 资源名称
        /// </summary>
        public string Name
        {
            get { return _name; }
        } 
        #endregion
    }
}
