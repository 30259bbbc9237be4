/*
 * Business layer for the application table. It holds one TFrameAppModel and, for each read,
 * insert, update or delete, converts it with CreateOrm and passes it to a new TFrameAppDao,
 * optionally under a caller's ITrans. GetList turns a list of CndModel conditions into an
 * AND-joined filter with positional parameters for the DAO. Removal first queries orgs, roles and
 * resources with the same AppID through their own Proc classes and calls genException if any
 * exist. Errors inside each method's try block are handed to the base class's filterException
 * together with the method's name.
 */
using System;
using System.Collections.Generic;
using Soldatix.Framework.Security.DAL.Dao;
using Soldatix.Framework.Security.DAL.Orm;
using Soldatix.Framework.DataAccess.DB;
using Soldatix.Framework.Base;
using Soldatix.Framework.Security.BLL.Model;
using System.Collections;
using Soldatix.Framework.AppException;
using Soldatix.Framework.Configuration;
using Soldatix.Framework.Constants.Enums;

namespace Soldatix.Framework.Security.BLL.Proc
{
    /// <summary>
    /// TFrameApp表的BLL过程类
    /// </summary>
    class TFrameAppProc : SecurityBaseProc
    {
        #region 变量成员

        /// <summary>
        /// TFrameApp表的Model
        /// </summary>
        private TFrameAppModel _model = null;

        #endregion

        #region 实例方法
        /// <summary>
        /// TFrameApp表的BLL过程类
        /// </summary>
        public TFrameAppProc() : base()
        {

        }

        /// <summary>
        /// TFrameApp表的BLL过程类
        /// </summary>
        public TFrameAppProc(TFrameAppModel model)
            : base()
        {
            // The model set here, or later through Model, is what the single-row methods act on.
            // GetModel, AddModel, ModifyModel and RemoveModel return null or false at once while
            // it is null.
            this._model = model;
        }

        #endregion

        #region 属性

        /// <summary>
        /// TFrameApp表的Model
        /// </summary>
        public TFrameAppModel Model
        {
            set
            {
                this._model = value;
            }
            get
            {
                return this._model;
            }
        }

        #endregion

        #region public方法

        /// <summary>
        /// 获取TFrameApp表的Model的集合
        /// <param name="pars">过滤参数</param>
        /// </summary>
        public List<TFrameAppModel> GetList(List<CndModel> pars)
        {
            // Each condition appends "Name LinkChar ?", joined by AND, and adds its Value as a
            // parameter in the same order. For example, conditions (AppID, =, A1) and (Name, <>,
            // X) give "AppID = ? AND Name <> ?" with parameters A1 then X. A null or empty list
            // leaves the filter empty, so the DAO adds no WHERE.
            string filter = "";
            OleDbItem oleDbItem = new OleDbItem();
            if (pars != null)
            {
                foreach (CndModel cnd in pars)
                {
                    if (filter.Length > 0) filter += " AND ";
                    // An empty ParName is filled with the column name, which writes back to the
                    // caller's CndModel; a null ParName, as GetOrgs passes, is not replaced.
                    if (cnd.ParName == "") cnd.ParName = cnd.Name;
                    // Name and LinkChar go into the SQL text as given; only Value is sent as a
                    // parameter.
                    filter += cnd.Name + " " + cnd.LinkChar + " ?";

                    oleDbItem.AddPar(cnd.ParName, cnd.Value);
                }
            }

            oleDbItem.Text = filter;
            List<TFrameAppModel> list;

            try
            {
                TFrameAppDao dao = new TFrameAppDao();
                list = dao.GetList(oleDbItem);
            }
            catch (Exception ex)
            {
                this.filterException("TFrameAppProc.GetList(Hashtable pars)", ex);
                // If filterException returns, the result is null, which differs from the empty
                // list the DAO returns for a query with no rows.
                list = null;
            }

            return list;
        }

        /// <summary>
        /// 查询数据
        /// </summary>
        /// <returns></returns>
        public TFrameAppModel GetModel()
        {
            if (this._model == null) return null;

            TFrameAppModel model = null;

            try
            {
                TFrameAppDao dao = new TFrameAppDao();
                // The held model is converted and passed to SelectItem. When a row comes back,
                // FetchValue is given _model itself as its target. model stays null if no row is
                // found or an error is handled.
                TFrameAppOrm orm = dao.SelectItem(_model.CreateOrm()) as TFrameAppOrm;
                if (orm != null) model = orm.FetchValue(this._model) as TFrameAppModel;
            }
            catch (Exception ex)
            {
                this.filterException("TFrameAppProc.GetModel()", ex);
            }

            return model;
        }

        /// <summary>
        /// 添加数据
        /// </summary>
        public bool AddModel()
        {
            if (this._model == null) return false;

            // Delegates with a null ITrans, so the DAO's Trans is set to null.
            return this.AddModel(null);
        }

        /// <summary>
        /// 添加数据
        /// </summary>
        public bool AddModel(ITrans trans)
        {
            if (this._model == null) return false;

            try
            {
                TFrameAppDao dao = new TFrameAppDao();
                // Trans is set on the DAO before InsertItem, so a caller's transaction is in place
                // when the insert runs.
                dao.Trans = trans;
                dao.InsertItem(_model.CreateOrm());
            }
            catch (Exception ex)
            {
                this.filterException("TFrameAppProc.AddModel(ITrans)", ex);
            }
            return true;
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        /// <returns></returns>
        public bool ModifyModel()
        {
            if (this._model == null) return false;

            return this.ModifyModel(null);
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        /// <returns></returns>
        public bool ModifyModel(ITrans trans)
        {
            if (this._model == null) return false;

            try
            {
                TFrameAppDao dao = new TFrameAppDao();
                dao.Trans = trans;
                dao.UpdateItem(_model.CreateOrm());
            }
            catch (Exception ex)
            {
                this.filterException("TFrameAppProc.ModifyModel(ITrans)", ex);
            }
            return true;
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <returns></returns>
        public bool RemoveModel()
        {
            if (this._model == null) return false;

            return this.RemoveModel(null);
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <returns></returns>
        public bool RemoveModel(ITrans trans)
        {
            if (this._model == null) return false;

            try
            {
                // Dependent records are queried in the order orgs, roles, resources, each filtered
                // by the held AppID. genException is called with a message for the first kind
                // found. This happens inside the try, ahead of DeleteItem.
                List<TFrameOrgModel> orgs = this.GetOrgs();
                if (orgs != null && orgs.Count > 0) this.genException("该应用中已定义组织机构信息，请先删除组织机构！");
                List<TFrameRoleModel> roles = this.GetRoles();
                if (roles != null && roles.Count > 0) this.genException("该应用中已定义角色信息，请先删除角色！");
                List<TFrameResourceModel> resources = this.GetResources();
                if (resources != null && resources.Count > 0) this.genException("该应用中已定义资源信息，请先删除资源！");

                TFrameAppDao dao = new TFrameAppDao();
                dao.Trans = trans;
                dao.DeleteItem(_model.CreateOrm());
            }
            catch (Exception ex)
            {
                this.filterException("TFrameAppProc.RemoveModel(ITrans)", ex);
            }
            return true;
        }

        /// <summary>
        /// 获取当前应用下所有组织机构
        /// </summary>
        /// <returns></returns>
        public List<TFrameOrgModel> GetOrgs()
        {
            List<CndModel> pars = new List<CndModel>();
            // GetOrgs, GetRoles and GetResources each build the single condition AppID = the held
            // AppID with a null ParName. They read _model without a null check, so a model must be
            // set first.
            pars.Add(new CndModel("AppID", "=", null, this._model.AppID));

            TFrameOrgProc orgProc = new TFrameOrgProc();
            return orgProc.GetList(pars);
        }

        /// <summary>
        /// 获取当前应用下角色信息
        /// </summary>
        /// <returns></returns>
        public List<TFrameRoleModel> GetRoles()
        {
            List<CndModel> pars = new List<CndModel>();
            pars.Add(new CndModel("AppID", "=", null, this._model.AppID));

            TFrameRoleProc roleProc = new TFrameRoleProc();
            return roleProc.GetList(pars);
        }

        /// <summary>
        /// 获取当前应用下资源信息
        /// </summary>
        /// <returns></returns>
        public List<TFrameResourceModel> GetResources()
        {
            List<CndModel> pars = new List<CndModel>();
            pars.Add(new CndModel("AppID", "=", null, this._model.AppID));

            TFrameResourceProc resourceProc = new TFrameResourceProc();
            return resourceProc.GetList(pars);
        }
        #endregion
    }
}
