using System;
using Soldatix.Framework.Security.DAL.Orm;

namespace Soldatix.Framework.Security.BLL.Model
{
    /// <summary>
    /// TFrameUserInRole表的model类
    /// </summary>
    [Serializable]
    public class TFrameUserInRoleModel : TFrameUserInRoleDto
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public TFrameUserInRoleModel()
        {
        }
        #endregion
    }
}
