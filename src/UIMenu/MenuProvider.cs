/*
 * Builds an application's menu tree from menu-type resources, starting at a synthetic "TopMenu"
 * root, and caches it per application id. It also produces a copy of that tree filtered for one
 * principal. The public constructors resolve the principal from a token through TokenPool, then
 * reuse the cached tree or build and cache it. Authorized copies are new MenuImplement nodes, and
 * a child survives only if AuthorizationProvider approves it.
 */
using System;
using System.Collections.Generic;

using Soldatix.Framework.Security.BLL.Model;
using Soldatix.Framework.Security.BLL.Proc;
using Constants = Soldatix.Framework.Constants;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;
using Soldatix.Framework.Util;

namespace Soldatix.Framework.Security.UIMenu
{
    //纯粹的应用服务实现，不负责任何授权
    public class MenuProvider : MarshalByRefObject 
    {
        /// <summary>
        /// Root of the full, unfiltered tree; every authorized copy is derived from it.
        /// </summary>
        IMenu _menu = null;
        string _cacheItemName = null; //应用id + item name
        string _appid = null;

        CacheManager _cache = null;
        ITelePrincipal _principal = null;

        /// <summary>
        /// Sets up the application id and cache but loads no menu and no principal; GetAllMenu
        /// builds the tree on first use.
        /// </summary>
        internal MenuProvider()
        {
            _appid = FlowBox.GetFlowBox().AppID;
            _cacheItemName = _appid + "-AppIMenuInCacheName";
            _cache = CacheFactory.GetCacheManager();
        }

        public MenuProvider(string token)
        {
            _appid = FlowBox.GetFlowBox().AppID;
            _cacheItemName = _appid + "-AppIMenuInCacheName";
            _cache = CacheFactory.GetCacheManager();

            // An unknown token leaves the principal null, and GetAuthorizedMenu then returns null.
            UserToken ut = TokenPool.Get(token);
            if (ut != null)
                _principal = ut.Principal;

            // A tree cached by any earlier provider for the same application is shared instead of
            // rebuilt.
            _menu = _cache.GetData(_cacheItemName) as IMenu;
            if (_menu == null)
                initializeMenu();
        }

        public MenuProvider(string token, string appID)
        {
            _appid = appID;
            _cacheItemName = _appid + "-AppIMenuInCacheName";
            _cache = CacheFactory.GetCacheManager();

            UserToken ut = TokenPool.Get(token);
            if (ut != null)
                _principal = ut.Principal;

            _menu = _cache.GetData(_cacheItemName) as IMenu;
            if (_menu == null)
                initializeMenu();
        }

        /// <summary>
        /// Removes only the cached tree; this instance's _menu stays as it was.
        /// </summary>
        internal void clearMenu()
        {
            if (_cache.Contains(_cacheItemName))
                _cache.Remove(_cacheItemName);
        }

        /// <summary>
        /// The root model is created in memory, not read from the database; its ResourceID
        /// "TopMenu" is what the first GetChildren call uses as the parent id.
        /// </summary>
        internal void initializeMenu()
        {
            TFrameResourceModel rs = new TFrameResourceModel();
            rs.ResourceID = "TopMenu";
            rs.ResourceName = "根菜单";
            _menu = getMenu(rs);
            _cache.Add(_cacheItemName, _menu);
        }

        /// <summary>
        /// Builds and caches the tree under the given application's key, while _cacheItemName keeps
        /// this instance's own key.
        /// </summary>
        internal void initializeMenu(string appID)
        {
            TFrameResourceModel rs = new TFrameResourceModel();
            rs.ResourceID = "TopMenu";
            rs.ResourceName = "根菜单";
            _menu = getMenu(rs, appID);
            _cache.Add(appID + "-AppIMenuInCacheName", _menu);
        }

        /// <summary>
        /// Builds the tree depth first. For TopMenu → A → A1, GetChildren("TopMenu") yields A, A
        /// yields A1, and A1 yields nothing, so A1 is built with null children rather than an empty
        /// list.
        /// </summary>
        private IMenu getMenu(TFrameResourceModel rs)
        {
            List<IMenu> children = null;
            List<TFrameResourceModel> children_model = new TFrameResourceProc().GetChildren(_appid, rs.ResourceID, Constants.ResourceType.Menu);
            if (children_model == null || children_model.Count == 0)
            {
                return new MenuImplement(rs, null);
            }
            else
            {
                children = new List<IMenu>();
                foreach (TFrameResourceModel model in children_model)
                    children.Add(getMenu(model));
                return new MenuImplement(rs, children);
            }
        }

        /// <summary>
        /// Same recursion, with the explicit application id passed at every level instead of
        /// _appid.
        /// </summary>
        private IMenu getMenu(TFrameResourceModel rs, string appID)
        {
            List<IMenu> children = null;
            List<TFrameResourceModel> children_model = new TFrameResourceProc().GetChildren(appID, rs.ResourceID, Constants.ResourceType.Menu);
            if (children_model == null || children_model.Count == 0)
            {
                return new MenuImplement(rs, null);
            }
            else
            {
                children = new List<IMenu>();
                foreach (TFrameResourceModel model in children_model)
                    children.Add(getMenu(model, appID));
                return new MenuImplement(rs, children);
            }
        }

        /// <summary>
        /// Settable, so an instance created without a token can still be given a principal.
        /// </summary>
        public ITelePrincipal Principal
        {
            get { return _principal; }
            set { _principal = value; }
        }

        public IMenu GetAllMenu()
        {
            if (_menu == null)
                initializeMenu();

            return _menu;
        }

        public IMenu GetAllMenu(string appID)
        {
            if (_menu == null)
                initializeMenu(appID);

            return _menu;
        }

        /// <summary>
        /// The root is always kept; only its descendants are filtered.
        /// </summary>
        public IMenu GetAuthorizedMenu()
        {
            if (_principal == null)
                return null;

            return new MenuImplement(_menu, GetAuthorizedChildren(_menu));
        }

        public IMenu GetAuthorizedMenu(string appID)
        {
            if (_principal == null)
                return null;

            return new MenuImplement(_menu, GetAuthorizedChildren(_menu, appID));
        }

        /// <summary>
        /// A null children argument makes a leaf; otherwise the node's filtered children are
        /// computed again from menu itself.
        /// </summary>
        private IMenu GetAuthorizedMenu(IMenu menu, List<IMenu> children)
        {
            if (children == null)
                return new MenuImplement(menu, children);

            return new MenuImplement(menu, GetAuthorizedChildren(menu));
        }

        private IMenu GetAuthorizedMenu(IMenu menu, List<IMenu> children, string appID)
        {
            if (children == null)
                return new MenuImplement(menu, children);

            return new MenuImplement(menu, GetAuthorizedChildren(menu, appID));
        }

        /// <summary>
        /// A denied child is dropped together with its whole subtree. With children A allowed and B
        /// denied, the result holds only A's filtered copy. If every child is denied, the empty
        /// list becomes null so the parent looks like a leaf.
        /// </summary>
        private List<IMenu> GetAuthorizedChildren(IMenu parent)
        {
            if (parent.Children == null)
                return null;

            List<IMenu> list = new List<IMenu>();
            AuthorizationProvider auth = new AuthorizationProvider();
            foreach (IMenu child in parent.Children)
            {
                if (auth.Authorize(_principal, child.ID))
                    list.Add(GetAuthorizedMenu(child, GetAuthorizedChildren(child)));
            }

            if (list.Count == 0)
                return null;

            return list;
        }

        /// <summary>
        /// Same filter, but with the application id passed to Authorize and down the recursion.
        /// </summary>
        private List<IMenu> GetAuthorizedChildren(IMenu parent, string appID)
        {
            if (parent.Children == null)
                return null;

            List<IMenu> list = new List<IMenu>();
            AuthorizationProvider auth = new AuthorizationProvider();
            foreach (IMenu child in parent.Children)
            {
                if (auth.Authorize(_principal, child.ID, appID))
                    list.Add(GetAuthorizedMenu(child, GetAuthorizedChildren(child, appID), appID));
            }

            if (list.Count == 0)
                return null;

            return list;
        }
    }
}
