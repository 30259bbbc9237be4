/*
 * Static helper that returns the authorised menu for a token by building a MenuProvider for it.
 */
using Soldatix.Framework.Security.BLL.Proc;

namespace Soldatix.Framework.Security.UIMenu
{
    /// <summary>
    /// 菜单的主工具类
    /// </summary>
    public class MenuHelper
    {
        public MenuHelper()
        {}

        /// <summary>
        /// 通过Token，获取授权菜单
        /// </summary>
        /// <param name="token">Token</param>
        public static IMenu GetAuthorizedMenu(string token)
        {
            // A null token returns null without creating a provider.
            if(token == null)
                return null;
            MenuProvider hd = new MenuProvider(token);
            return hd.GetAuthorizedMenu();
        }
    }
}
