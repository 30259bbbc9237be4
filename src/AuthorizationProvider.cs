/*
 * Decides whether a principal may use a named resource of an application, from a per-application
 * table of resources and their granted roles, orgs and users kept in the Enterprise Library cache.
 * The token overloads resolve the token through TokenPool and pass its principal on. The principal
 * overloads create the table on first use, load a missing resource and its grants from the
 * database on demand, then test roles, orgs and users in that order. GetPrincipal builds a
 * principal from the user's role and org rows. Other cache entries hold the application's page
 * resource IDs and each page's inner resource IDs.
 */
using Soldatix.Framework.AppException;
using Soldatix.Framework.Base;
using Soldatix.Framework.Configuration;
using Soldatix.Framework.Constants.Enums;
using Soldatix.Framework.Security.BLL.Model;
using Soldatix.Framework.Security.BLL.Proc;
using Soldatix.Framework.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Principal;

namespace Soldatix.Framework.Security
{
    /// <summary>
    /// 授权提供者类。
    /// 提供对身份的授权服务，并支持在跨域调用时的透明代理。
    /// 授权提供者类派生自MarshalByRefObject类。
    /// </summary>
    internal class AuthorizationProvider : MarshalByRefObject
    {
        #region 公共成员

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public AuthorizationProvider()
        {
            // The application ID comes from the current FlowBox and prefixes every cache key this
            // instance uses, so for an ID of A1 the resource table lives under
            // A1-AuthorizationAppResourcesInCacheName.
            _appid = FlowBox.GetFlowBox().AppID;
            _cacheItemName = _appid + "-AuthorizationAppResourcesInCacheName";

            // No name is passed, so this is the configured default cache manager; instances for
            // the same application share its entries, and only the ID prefix keeps applications
            // apart.
            _cache = Microsoft.Practices.EnterpriseLibrary.Caching.CacheFactory.GetCacheManager();
        }

        /// <summary>
        /// 重载构造函数，构造特定应用程序的授权提供者类
        /// </summary>
        /// <param name="appID">应用程序标识</param>
        public AuthorizationProvider(string appID)
        {
            // Same keying as the default constructor, but for an explicit application; the
            // three-argument Authorize uses this to reach another application's table.
            _appid = appID;
            _cacheItemName = _appid + "-AuthorizationAppResourcesInCacheName";

            _cache = Microsoft.Practices.EnterpriseLibrary.Caching.CacheFactory.GetCacheManager();
        }

        #endregion

        #region 内部成员

        /// <summary>
        /// Instance copy of the cached resource table; once the getter has found a table, this
        /// instance keeps using that object even if the cache entry is later replaced or removed.
        /// </summary>
        AppResources _appResources;
        /// <summary>
        /// 应用程序资源
        /// </summary>
        internal AppResources appResources
        {
            get
            {
                // The cache is read only while no table is held, so a miss is retried on every
                // access until initializeAppResources has stored one.
                if (_appResources == null)
                {
                    _appResources = _cache.GetData(_cacheItemName) as AppResources;
                }

                return _appResources;
            }
        }

        /// <summary>
        /// 授权指定主体对指定资源的使用权限。
        /// </summary>
        /// <param name="principal">TELE主体</param>
        /// <param name="resource">要授权的资源</param>
        /// <returns>如果主体对资源有授权，则返回true，否则返回false。</returns>
        internal bool Authorize(ITelePrincipal principal, string resource)
        {
            #region 参数检查
            // Missing input is treated as no permission rather than as an error.
            if (principal == null || resource == null)
                return false;
            #endregion

            #region 初始化应用程序资源对象
            // When the getter finds no table, an empty one is created and cached under this
            // application's key, and the next access through appResources picks it up from the
            // cache.
            if (appResources == null)
                initializeAppResources();
            #endregion

            #region 添加资源
            // Resources are loaded one at a time on first use. An ID with no resource row makes
            // addResource fail and the request is denied; because nothing is stored, the database
            // is asked again next time.
            if (!appResources.Resources.Contains(resource))
            {
                if (!addResource(resource))
                    return false;
            }
            #endregion

            #region 授权
            // Any single grant is enough, checked roles first, then orgs, then users; for example
            // a resource granted to role R1 returns true for a principal in R1 without looking at
            // org or user grants.
            Resource rs = appResources.Resources[resource] as Resource;
            if (rs.RoleList != null)
            {
                foreach (string roleID in rs.RoleList)
                {
                    if (principal.IsInRole(roleID))
                        return true;
                }
            }
            if (rs.OrgList != null)
            {
                foreach (string orgID in rs.OrgList)
                {
                    if (principal.IsInOrg(orgID))
                        return true;
                }
            }
            if (rs.UserList != null)
            {
                foreach (string userID in rs.UserList)
                {
                    if (principal.IsUser(userID))
                        return true;
                }
            }
            #endregion

            // Reached when the resource exists but none of its grants matches, including a
            // resource with no grants at all.
            return false;
        }

        /// <summary>
        /// 授权TELE主体对指定资源的使用权限。
        /// </summary>
        /// <param name="principal">TELE主体</param>
        /// <param name="resource">要授权的资源</param>
        /// <param name="appID">应用程序标识</param>
        /// <returns>如果主体对资源有授权，则返回true，否则返回false。</returns>
        internal bool Authorize(ITelePrincipal principal, string resource, string appID)
        {
            #region 参数检查
            // Same flow as the two-argument overload, but on the given application's resource
            // table, so another application's cached grants never decide.
            if (principal == null || resource == null)
                return false;
            // For another application, a fresh provider keyed by that ID is built and called with
            // the same arguments; inside it appID equals _appid, so this branch is not taken again
            // and the steps below run against that application's own cache entry.
            if (appID != _appid)
                return new AuthorizationProvider(appID).Authorize(principal, resource, appID);
            #endregion

            #region 初始化应用程序资源对象
            // Only reached with appID equal to _appid, so the table created here is stored under
            // this instance's key for the same application.
            if (appResources == null)
                initializeAppResources(appID);
            #endregion

            #region 添加资源
            if (!appResources.Resources.Contains(resource))
            {
                // The resource and its grants are loaded from the rows of the given application.
                if (!addResource(resource, appID))
                    return false;
            }
            #endregion

            #region 授权
            Resource rs = appResources.Resources[resource] as Resource;
            if (rs.RoleList != null)
            {
                foreach (string roleID in rs.RoleList)
                {
                    if (principal.IsInRole(roleID))
                        return true;
                }
            }
            if (rs.OrgList != null)
            {
                foreach (string orgID in rs.OrgList)
                {
                    if (principal.IsInOrg(orgID))
                        return true;
                }
            }
            if (rs.UserList != null)
            {
                foreach (string userID in rs.UserList)
                {
                    if (principal.IsUser(userID))
                        return true;
                }
            }
            #endregion

            return false;
        }

        /// <summary>
        /// 授权指定主体对指定资源的使用权限。
        /// </summary>
        /// <param name="token">TELE主体令牌</param>
        /// <param name="resource">要授权的资源</param>
        /// <returns>如果主体对资源有授权，则返回true，否则返回false。</returns>
        public bool Authorize(string token, string resource)
        {
            #region 参数检查
            if (token == null || resource == null)
                return false;
            #endregion

            // An unknown or expired token yields no UserToken and the request is denied; otherwise
            // the principal stored with the token is checked.
            UserToken ut = TokenPool.Get(token);
            if (ut == null)
                return false;

            return Authorize(ut.Principal, resource);
        }

        /// <summary>
        /// 授权指定主体对指定资源的使用权限。
        /// </summary>
        /// <param name="token">TELE主体令牌</param>
        /// <param name="resource">要授权的资源</param>
        /// <param name="appID">应用程序标识</param>
        /// <returns>如果主体对资源有授权，则返回true，否则返回false。</returns>
        public bool Authorize(string token, string resource, string appID)
        {
            #region 参数检查
            if (token == null || resource == null)
                return false;
            #endregion

            // Same token lookup as the two-argument overload; the application choice is left to
            // the principal overload.
            UserToken ut = TokenPool.Get(token);
            if (ut == null)
                return false;

            return Authorize(ut.Principal, resource, appID);
        }

        /// <summary>
        /// 获取指定用户身份的TELE身份
        /// </summary>
        /// <param name="identity">用户身份</param>
        /// <returns>用户身份对应的TELE身份</returns>
        internal ITelePrincipal GetPrincipal(IIdentity identity)
        {
            // Roles and orgs are read fresh from the database on each call, scoped to this
            // instance's application and the identity's Name.
            Role[] roles = getRoles(identity);
            Org[] orgs = getOrgs(identity);
            TelePrincipalImplement principal = new TelePrincipalImplement(identity, roles, orgs);
            return principal;
        }

        /// <summary>
        /// 获取用户角色列表
        /// </summary>
        /// <param name="identity">用户身份基础类，描述用户的身份证书和身份验证信息</param>
        /// <returns>角色列表</returns>
        private Role[] getRoles(IIdentity identity)
        {
            // Without an identity there is nothing to look up, so null is handed to the principal
            // instead of an empty array.
            if (identity == null)
                return null;

            List<CndModel> cnds = new List<CndModel>();
            // Rows must match both this application and the identity's Name.
            cnds.Add(new CndModel("AppID", "=", null, _appid));
            cnds.Add(new CndModel("UserID", "=", null, identity.Name));
            TFrameUserInRoleProc proc = new TFrameUserInRoleProc();
            List<TFrameUserInRoleModel> models = proc.GetList(cnds);
            if (models == null)
                return null;

            // The array has one slot per membership row, so a user with no rows gets an empty
            // array, not null.
            Role[] roles = new Role[models.Count];
            int i = 0;
            foreach (TFrameUserInRoleModel role in models)
            {
                roles[i++] = new Role(role.RoleID);
            }

            return roles;
        }

        /// <summary>
        /// 获取用户部门列表
        /// </summary>
        /// <param name="identity">用户身份基础类，描述用户的身份证书和身份验证信息</param>
        /// <returns>部门列表</returns>
        private Org[] getOrgs(IIdentity identity)
        {
            if (identity == null)
                return null;

            List<CndModel> cnds = new List<CndModel>();
            cnds.Add(new CndModel("AppID", "=", null, _appid));
            cnds.Add(new CndModel("UserID", "=", null, identity.Name));
            TFrameUserInOrgProc proc = new TFrameUserInOrgProc();
            List<TFrameUserInOrgModel> models = proc.GetList(cnds);
            if (models == null)
                return null;

            Org[] orgs = new Org[models.Count];
            int i = 0;
            foreach (TFrameUserInOrgModel org in models)
            {
                // Each entry is the org with its whole parent chain, built by getOrg; an entry is
                // null if the org row itself is not found.
                orgs[i++] = getOrg(org.AppID, org.OrgID);
            }

            return orgs;
        }

        /// <summary>
        /// 获取指定应用进行中的指定机构
        /// </summary>
        /// <param name="appid">应用程序标识</param>
        /// <param name="orgid">机构标识</param>
        /// <returns>指定应用进行中的指定机构</returns>
        private Org getOrg(string appid, string orgid)
        {
            // The org is looked up by application and org ID; a null model ends the chain with
            // null.
            TFrameOrgModel model = new TFrameOrgModel();
            model.AppID = appid;
            model.OrgID = orgid;
            TFrameOrgProc proc = new TFrameOrgProc(model);
            model = proc.GetModel();
            if (model == null)
                return null;

            // The chain is built bottom up by recursion: for org C whose parent is B, and B's
            // parent ID finds no row, the result is Org(Org(null, B), C). Each level costs one
            // database query.
            return new Org(getOrg(appid, model.OrgParent), orgid);
        }

        #region 资源管理

        /// <summary>
        /// 初始化应用程序资源
        /// </summary>
        public void initializeAppResources()
        {
            // Any existing table is replaced with an empty one, which drops every loaded resource
            // for this application; an instance already holding the old table through appResources
            // keeps using it.
            if (_cache.Contains(_cacheItemName))
                _cache.Remove(_cacheItemName);
            _cache.Add(_cacheItemName, new AppResources(_appid));
        }

        /// <summary>
        /// 初始化应用程序资源
        /// </summary>
        /// <param name="appID">应用程序标识</param>
        public void initializeAppResources(string appID)
        {
            // The table is built for appID but stored under this instance's own key, so callers
            // pass the ID this instance was created with, as the three-argument Authorize does.
            if (_cache.Contains(_cacheItemName))
                _cache.Remove(_cacheItemName);
            _cache.Add(_cacheItemName, new AppResources(appID));
        }

        /// <summary>
        /// 加载资源并更新到缓存中
        /// </summary>
        /// <param name="resource">资源标识</param>
        public void ReloadResource(string resource)
        {
            // Nothing happens until the table exists. The resource's old entry is dropped first so
            // the add below does not meet an existing key.
            if (appResources == null)
                return;
            if (appResources.Resources.Contains(resource))
                appResources.Resources.Remove(resource);
            // The result is ignored: if the resource row is gone, the resource stays absent and
            // the next Authorize for it queries again.
            addResource(resource);
        }

        /// <summary>
        /// 清除资源
        /// </summary>
        public void ClearResource()
        {
            if (appResources == null)
                return;

            // The table is emptied in place, so each resource is reloaded from the database on its
            // next Authorize.
            appResources.Resources.Clear();
        }

        /// <summary>
        /// 添加资源
        /// </summary>
        /// <param name="resource">要添加的资源</param>
        /// <returns>成功则返回true,否则返回false</returns>
        private bool addResource(string resource)
        {
            #region 参数检查
            // Null input, or an instance with no application ID, adds nothing and reports failure.
            if (_appid == null || resource == null)
                return false;
            #endregion

            #region 获取资源
            TFrameResourceModel model = new TFrameResourceModel();
            model.AppID = _appid;
            model.ResourceID = resource;
            TFrameResourceProc proc = new TFrameResourceProc(model);
            model = proc.GetModel();
            // A null model is treated as an unknown resource, and nothing is added.
            if (model == null)
                return false;
            #endregion

            #region 根据资源授权角色、部门和用户
            // The grant lists come from three separate queries and are copied into the Resource; a
            // null list simply adds nothing of that kind.
            Resource rs = new Resource(resource, model.ResourceName);
            TFrameResourceAuthProc p = new TFrameResourceAuthProc();
            //角色
            List<TFrameResourceAuthModel> rlist = p.GetRoles(_appid, resource);
            //部门
            List<TFrameResourceAuthModel> olist = p.GetOrgs(_appid, resource);
            //用户
            List<TFrameResourceAuthModel> ulist = p.GetUsers(_appid, resource);
            if (rlist != null)
            {
                foreach (TFrameResourceAuthModel rModel in rlist)
                {
                    rs.AddRole(rModel.AuthID);
                }
            }
            if (olist != null)
            {
                foreach (TFrameResourceAuthModel oModel in olist)
                {
                    rs.AddOrg(oModel.AuthID);
                }
            }
            if (ulist != null)
            {
                foreach (TFrameResourceAuthModel uModel in ulist)
                {
                    rs.AddUser(uModel.AuthID);
                }
            }
            #endregion

            // Stored under the Resource's own ID. Both callers make sure that key is absent first,
            // by Contains in Authorize or by Remove in ReloadResource.
            appResources.Resources.Add(rs.ID, rs);
            return true;
        }

        /// <summary>
        /// 添加资源
        /// </summary>
        /// <param name="resource">要添加的资源</param>
        /// <param name="appID">应用程序标识</param>
        /// <returns>成功则返回true,否则返回false</returns>
        private bool addResource(string resource, string appID)
        {
            #region 参数检查
            if (appID == null || resource == null)
                return false;
            #endregion

            #region 获取资源
            TFrameResourceModel model = new TFrameResourceModel();
            model.AppID = appID;
            model.ResourceID = resource;
            TFrameResourceProc proc = new TFrameResourceProc(model);
            model = proc.GetModel();
            if (model == null)
                return false;
            #endregion

            #region 根据资源授权角色、部门和用户
            Resource rs = new Resource(resource, model.ResourceName);
            // Grants are queried with the application ID of the loaded row rather than the
            // argument, and are otherwise built exactly as in the single-argument overload.
            TFrameResourceAuthProc p = new TFrameResourceAuthProc();
            //角色
            List<TFrameResourceAuthModel> rlist = p.GetRoles(model.AppID, resource);
            //部门
            List<TFrameResourceAuthModel> olist = p.GetOrgs(model.AppID, resource);
            //用户
            List<TFrameResourceAuthModel> ulist = p.GetUsers(model.AppID, resource);
            if (rlist != null)
            {
                foreach (TFrameResourceAuthModel rModel in rlist)
                {
                    rs.AddRole(rModel.AuthID);
                }
            }
            if (olist != null)
            {
                foreach (TFrameResourceAuthModel oModel in olist)
                {
                    rs.AddOrg(oModel.AuthID);
                }
            }
            if (ulist != null)
            {
                foreach (TFrameResourceAuthModel uModel in ulist)
                {
                    rs.AddUser(uModel.AuthID);
                }
            }
            #endregion

            appResources.Resources.Add(rs.ID, rs);
            return true;
        }

        /// <summary>
        /// 获取应用程序页面资源
        /// </summary>
        /// <returns>应用程序页面资源列表</returns>
        public List<string> GetPageResources()
        {
            // The page ID list is loaded once per application and served from the cache
            // afterwards.
            string cacheItemName = _appid + "-AppPageResourceInCacheName";
            if (_cache.Contains(cacheItemName))
                return _cache.GetData(cacheItemName) as List<string>;

            List<CndModel> cnds = new List<CndModel>();
            cnds.Add(new CndModel("AppID", _appid));
            // Only rows with ResourceType 0 are collected here.
            cnds.Add(new CndModel("ResourceType", 0));
            List<string> pages = new List<string>();

            List<TFrameResourceModel> resources = new TFrameResourceProc().GetList(cnds);

            foreach (TFrameResourceModel resource in resources)
            {
                pages.Add(resource.ResourceID);
            }

            // Stored even when empty, so an application with no pages does not query again until
            // ReloadPageResources removes the entry.
            _cache.Add(cacheItemName, pages);
            return pages;
        }

        /// <summary>
        /// 获取页面内含资源
        /// </summary>
        /// <param name="page">页面</param>
        /// <returns>页面内含资源列表</returns>
        public List<string> GetInnerResources(string page)
        {
            string cacheItemName = _appid + "-AppInnerResourceInCacheName";
            Hashtable tabInnerResourceInCache;
            // One Hashtable per application maps a page ID to that page's inner resource IDs; it
            // is created empty and cached on first use, then filled page by page.
            if (!_cache.Contains(cacheItemName))
            {
                tabInnerResourceInCache = new Hashtable();
                _cache.Add(cacheItemName, tabInnerResourceInCache);
            }
            else
            {
                tabInnerResourceInCache = _cache.GetData(cacheItemName) as Hashtable;
            }

            // Contains is also true for pages stored with null, so a page already known to have no
            // inner resources returns null without a query.
            if (tabInnerResourceInCache.Contains(page))
                return tabInnerResourceInCache[page] as List<string>;

            List<CndModel> cnds = new List<CndModel>();
            cnds.Add(new CndModel("AppID", _appid));
            cnds.Add(new CndModel("ResourceType", 1));
            // Inner resources are rows of ResourceType 1 whose ResourceParent is the page ID.
            cnds.Add(new CndModel("ResourceParent", page));
            List<TFrameResourceModel> resources = new TFrameResourceProc().GetList(cnds);
            if (resources == null || resources.Count == 0)
            {
                // A null value records the empty result. The Contains check above guarantees the
                // key is new, so Hashtable.Add cannot meet a duplicate here.
                tabInnerResourceInCache.Add(page, null);
                return null;
            }

            List<string> innerResources = new List<string>();
            foreach (TFrameResourceModel resource in resources)
            {
                innerResources.Add(resource.ResourceID);
            }
            tabInnerResourceInCache.Add(page, innerResources);
            return innerResources;
        }

        /// <summary>
        /// 从缓存获取应用程序页面资源
        /// </summary>
        /// <returns>成功则应用程序页面资源,否则返回null</returns>
        internal List<string> GetPageResourcesInCache()
        {
            // Read only: unlike GetPageResources this never loads, so null means nothing is cached
            // yet.
            string cacheItemName = _appid + "-AppPageResourceInCacheName";
            if (_cache.Contains(cacheItemName))
                return _cache.GetData(cacheItemName) as List<string>;

            return null;
        }

        /// <summary>
        /// 从缓存获取页面内含资源
        /// </summary>
        /// <returns>成功则页面内含资源列表,否则所有则返回null</returns>
        internal Hashtable GetInnerResourcesInCache()
        {
            string cacheItemName = _appid + "-AppInnerResourceInCacheName";
            if (_cache.Contains(cacheItemName))
                return _cache.GetData(cacheItemName) as Hashtable;

            return null;
        }

        /// <summary>
        /// 从缓存获取页面内含资源
        /// </summary>
        /// <param name="appID">应用程序标识</param>
        /// <returns>成功则页面内含资源列表,否则所有则返回null</returns>
        internal Hashtable GetInnerResourcesInCache(string appID)
        {
            // Same as the overload above but for any application's key, so one instance can read
            // another application's inner-resource table from the shared default cache.
            string cacheItemName = appID + "-AppInnerResourceInCacheName";
            if (_cache.Contains(cacheItemName))
                return _cache.GetData(cacheItemName) as Hashtable;

            return null;
        }

        /// <summary>
        /// 加载并更新应用程序页面资源
        /// </summary>
        internal void ReloadPageResources()
        {
            // Dropping the entry first makes GetPageResources miss its cache check and query the
            // database.
            string cacheItemName = _appid + "-AppPageResourceInCacheName";
            if (_cache.Contains(cacheItemName))
                _cache.Remove(cacheItemName);
            GetPageResources();
        }

        /// <summary>
        /// 加载并更新页面内含资源
        /// </summary>
        /// <param name="page">页面</param>
        /// <returns>页面内含资源列表</returns>
        internal List<string> ReloadInnerResources(string page)
        {
            string cacheItemName = _appid + "-AppInnerResourceInCacheName";
            if (_cache.Contains(cacheItemName))
            {
                Hashtable tabinner = _cache.GetData(cacheItemName) as Hashtable;
                // Only this page's entry is removed; other pages keep their cached lists.
                if (tabinner.Contains(page))
                    tabinner.Remove(page);
            }
            // Reloads and caches the page, creating the table first if none was cached.
            return GetInnerResources(page);
        }

        #endregion

        #endregion

        #region 保护变量

        /// <summary>
        /// 应用程序标识
        /// </summary>
        private string _appid;
        /// <summary>
        /// Cache全名私有变量
        /// </summary>
        private string _cacheItemName;
        /// <summary>
        /// Cache私有变量
        /// </summary>
        private Microsoft.Practices.EnterpriseLibrary.Caching.CacheManager _cache;

        #endregion
    }

}
