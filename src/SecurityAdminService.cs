/*
 * Administrative front over the security caches. Most methods create a fresh
 * AuthorizationProvider, either default or for a given appID, or a MenuProvider, and pass the call
 * through; the service keeps no fields. Resource methods read, reload or clear the resource table
 * that AuthorizationProvider exposes through appResources. Token methods read the Enterprise
 * Library cache named TokenPoolCacheManager directly or go through TokenPool. Menu methods rebuild
 * or fetch the menu.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Soldatix.Framework.Security.UIMenu;

namespace Soldatix.Framework.Security
{
    /// <summary>
    /// 安全管理服务
    /// </summary>
    public class SecurityAdminService : MarshalByRefObject
    {
        #region 资源管理
        /// <summary>
        /// 获取当前缓存系统中保存的资源信息
        /// </summary>
        /// <returns>资源成员是以资源的URL为键保存在哈希表中。</returns>
        public Hashtable GetAppResources()
        {
            // Returns null rather than an empty table when the provider has no appResources.
            AuthorizationProvider authP = new AuthorizationProvider();
            AppResources appRs = authP.appResources;
            if (appRs == null) return null;
            return appRs.Resources;
        }

        /// <summary>
        /// 获取当前缓存系统中保存的资源信息
        /// </summary>
        /// <returns>资源成员是以资源的URL为键保存在哈希表中。</returns>
        public Hashtable GetAppResources(string appID)
        {
            // Same null rule as the overload above, applied to the provider created for appID.
            AuthorizationProvider authP = new AuthorizationProvider(appID);
            AppResources appRs = authP.appResources;
            if (appRs == null) return null;
            return appRs.Resources;
        }

        /// <summary>
        /// 重新加载指定资源，并以资源对象返回。
        /// </summary>
        /// <param name="resource">资源名称</param>
        /// <returns>resource对象</returns>
        public Resource ReloadResource(string resource)
        {
            AuthorizationProvider authP = new AuthorizationProvider();

            // The reload runs first, so the lookup below reads the entry as reloaded.
            authP.ReloadResource(resource);

            // The result is looked up in Resources by the name given, and is null if there is no
            // table yet, no entry has that key or it is not a Resource.
            if (authP.appResources == null) return null;
            return authP.appResources.Resources[resource] as Resource;
        }

        /// <summary>
        /// 重新加载指定资源，并以资源对象返回。
        /// </summary>
        /// <param name="resource">资源名称</param>
        /// <returns>resource对象</returns>
        public Resource ReloadResource(string resource, string appID)
        {
            AuthorizationProvider authP = new AuthorizationProvider(appID);

            authP.ReloadResource(resource);

            // Same null and lookup rules as the overload above, against the appID provider.
            if (authP.appResources == null) return null;
            return authP.appResources.Resources[resource] as Resource;
        }

        /// <summary>
        /// 清除系统的资源缓存。
        /// </summary>
        public void ClearResources()
        {
            AuthorizationProvider authP = new AuthorizationProvider();
            authP.ClearResource();
        }

        /// <summary>
        /// 清除系统的资源缓存。
        /// </summary>
        public void ClearResources(string appID)
        {
            AuthorizationProvider authP = new AuthorizationProvider(appID);
            authP.ClearResource();
        }
        #endregion

        #region 令牌管理

        #region GetTokenList
        /// <summary>
        /// 获取当前令牌池中所有令牌的列表
        /// </summary>
        public List<UserToken> GetTokenList()
        {
            // Reads the cache store directly instead of going through TokenPool. Each item's Value
            // is cast with "as", so an item that is not a UserToken adds a null entry. List order
            // follows Hashtable enumeration, which is unspecified.
            CacheManager manger = CacheFactory.GetCacheManager("TokenPoolCacheManager");
            List<UserToken> tokenList = new List<UserToken>();
            Hashtable ht = manger.GetCacheItems();
            foreach (CacheItem item in ht.Values)
            {
                tokenList.Add(item.Value as UserToken);
            }
            return tokenList;
        }
        #endregion

        #region DestroryToken
        /// <summary>
        /// 销毁令牌
        /// </summary>
        /// <param name="token">
        /// 需要销毁的令牌字符串
        /// </param>
        public void DestroryToken(string token)
        {
            // Same TokenPool call that AuthenticationProvider.DestroyToken makes.
            TokenPool.DestroyToken(token);
        }
        #endregion

        #endregion

        #region 页面资源

        #region GetPageResourcesInCache
        /// <summary>
        /// 获取缓存中的页面资源列表
        /// </summary>
        /// <returns></returns>
        public List<String> GetPageResourcesInCache()
        {
            AuthorizationProvider authP = new AuthorizationProvider();
            // The page-resource, inner-resource and reload methods below return whatever the
            // provider returns, unchanged.
            return authP.GetPageResourcesInCache();
        }

        /// <summary>
        /// 获取缓存中的页面资源列表
        /// </summary>
        /// <returns></returns>
        public List<String> GetPageResourcesInCache(string appID)
        {
            AuthorizationProvider authP = new AuthorizationProvider(appID);
            return authP.GetPageResourcesInCache();
        }
        #endregion

        #region GetInnerResourcesInCache
        /// <summary>
        /// 获取缓存中的页内部资源列表
        /// </summary>
        public Hashtable GetInnerResourcesInCache()
        {
            AuthorizationProvider authP = new AuthorizationProvider();
            return authP.GetInnerResourcesInCache();
        }

        /// <summary>
        /// 获取缓存中的页内部资源列表
        /// </summary>
        public Hashtable GetInnerResourcesInCache(string appID)
        {
            AuthorizationProvider authP = new AuthorizationProvider(appID);
            // Unlike the other appID overloads, appID goes both to the constructor and to the
            // method.
            return authP.GetInnerResourcesInCache(appID);
        }
        #endregion

        #region ReloadPageResources
        /// <summary>
        /// 重新加载页面资源
        /// </summary>
        public void ReloadPageResources()
        {
            AuthorizationProvider authP = new AuthorizationProvider();
            authP.ReloadPageResources();
        }

        /// <summary>
        /// 重新加载页面资源
        /// </summary>
        public void ReloadPageResources(string appID)
        {
            AuthorizationProvider authP = new AuthorizationProvider(appID);
            authP.ReloadPageResources();
        }
        #endregion

        #region ReloadInnerResources
        /// <summary>
        /// 重新加载指定页面的内部资源
        /// </summary>
        public List<String> ReloadInnerResources(string page)
        {
            AuthorizationProvider authP = new AuthorizationProvider();
            return authP.ReloadInnerResources(page);
        }

        /// <summary>
        /// 重新加载指定页面的内部资源
        /// </summary>
        public List<String> ReloadInnerResources(string page, string appID)
        {
            AuthorizationProvider authP = new AuthorizationProvider(appID);
            return authP.ReloadInnerResources(page);
        }
        #endregion

        #endregion

        #region 菜单资源
        /// <summary>
        /// 重新加载菜单资源
        /// </summary>
        /// <returns></returns>
        public IMenu ReloadMenus()
        {
            MenuProvider mp = new MenuProvider();
            // The menu is cleared first and then fetched; this order is the only difference from
            // GetMenus.
            mp.clearMenu();
            return mp.GetAllMenu();
        }

        /// <summary>
        /// 获取所有菜单项目
        /// </summary>
        /// <returns></returns>
        public IMenu GetMenus()
        {
            MenuProvider mp = new MenuProvider();
            return mp.GetAllMenu();
        }

        /// <summary>
        /// 获取所有菜单项目
        /// </summary>
        /// <returns></returns>
        public IMenu GetMenus(string appID)
        {
            MenuProvider mp = new MenuProvider();
            // MenuProvider is always created without arguments; only this overload passes appID,
            // and it passes it to GetAllMenu.
            return mp.GetAllMenu(appID);
        }

        #endregion
        
    }
}
