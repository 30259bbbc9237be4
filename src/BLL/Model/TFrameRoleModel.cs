using System;
using Soldatix.Framework.Security.DAL.Orm;

namespace Soldatix.Framework.Security.BLL.Model
{
    /// <summary>
    /// TFrameRole表的model类
    /// </summary>
    [Serializable]
    public class TFrameRoleModel : TFrameRoleDto
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public TFrameRoleModel()
        {
        }
        #endregion
    }
}
