/*
 * Business operations on resource authorisation rows: conditional listing, loading one row,
 * insert, update and delete, plus three queries that list one resource's grants for a given
 * AuthType. Every call creates a new TFrameResourceAuthDao. The write methods pass the optional
 * ITrans to it, and the no-argument forms run without one. Load and write methods act on the model
 * set through the constructor or the Model property. GetList and the three queries take their keys
 * as arguments and need no model.
 */
using System;
using System.Collections.Generic;
using Soldatix.Framework.DataAccess.DB;
using Soldatix.Framework.AppException;
using Soldatix.Framework.Base;
using Soldatix.Framework.Security.DAL.Dao;
using Soldatix.Framework.Security.BLL.Model;
using Soldatix.Framework.Security.DAL.Orm;
using Soldatix.Framework.Constants;

namespace Soldatix.Framework.Security.BLL.Proc
{
    internal class TFrameResourceAuthProc : SecurityBaseProc
    {
        private TFrameResourceAuthModel _model;

        public TFrameResourceAuthProc()
        {
        }
        /// <summary>
        /// 构造TFrameResourceAuth业务代理类
        /// </summary>
        /// <param name="model"></param>
        public TFrameResourceAuthProc(TFrameResourceAuthModel model)
        {
            _model = model;
        }
        /// <summary>
        /// 获取或设置T_FRAME_RESOURCE_AUTH模型信息
        /// </summary>
        /// <value></value>
        public TFrameResourceAuthModel Model
        {
            get { return _model; }
            set { _model = value; }
        }

        #region Methods
        /// <summary>
        /// 获得列表
        /// </summary>
        /// <returns></returns>
        public List<TFrameResourceAuthModel> GetList(List<CndModel> pars)
        {
            // Conditions are joined with AND as "Name LinkChar ?", with parameters added in
            // matching order because OleDb binds ? by position. The DAO puts WHERE and the select
            // in front, and an empty list reads the whole table.
            string cnd = "";
            OleDbItem item = new OleDbItem();
            if (pars != null)
            {
                foreach (CndModel par in pars)
                {
                    if (cnd.Length > 0)
                        cnd += " AND ";
                    // Falls back to the column name as the parameter name, writing back into the
                    // caller's CndModel.
                    if (par.ParName == "")
                        par.ParName = par.Name;
                    cnd += par.Name + " " + par.LinkChar + " ?";
                    item.AddPar(par.ParName, par.Value);
                }
            }
            item.Text = cnd;
            try{
                TFrameResourceAuthDao dao = new TFrameResourceAuthDao();
                return dao.GetList(item);
            }catch(Exception ex)
            {
                filterException("TFrameResourceAuthProc.GetList(Hashtable pars)", ex);
            }
            // Reached only when filterException returns instead of throwing, so the caller gets
            // null rather than an empty list.
            return null;
        }

        /// <summary>
        /// 获得一个模型对象
        /// </summary>
        /// <returns></returns>
        public TFrameResourceAuthModel GetModel()
        {
                // Returns null without a model. Otherwise it returns the row matching the model's
                // ORM, or null when none matches or the read failed.
                if (_model == null)
                    return null;

                TFrameResourceAuthModel model = null;
                try{
                    TFrameResourceAuthDao dao = new TFrameResourceAuthDao();
                    TFrameResourceAuthOrm orm = dao.SelectItem(_model.CreateOrm()) as TFrameResourceAuthOrm;
                    if (orm != null)
                        model = orm.FetchValue(_model) as TFrameResourceAuthModel;
                }catch(Exception ex)
                {
                    filterException("TFrameResourceAuthProc.GetModel()", ex);
                }
                return model;
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <returns></returns>
        public bool AddModel()
        {
            if (_model == null)
                return false;

            // Runs the insert without a transaction.
            return AddModel(null);
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <returns></returns>
        public bool AddModel(ITrans trans)
        {
            if (_model == null)
                return false;
            // No key is generated here, so the model's fields go to InsertItem exactly as the
            // caller set them.
            try{
                TFrameResourceAuthDao dao = new TFrameResourceAuthDao();
                dao.Trans = trans;
                dao.InsertItem(_model.CreateOrm());
            }catch(Exception ex)
            {
                filterException("TFrameResourceAuthProc.AddModel(ITrans)", ex);
            }
            return true;
        }

        //更新普通
        public bool ModifyModel()
        {
            if (_model == null)
                return false;

            return ModifyModel(null);
        }
        public bool ModifyModel(ITrans trans)
        {
            if (_model == null)
                return false;
            try{
                TFrameResourceAuthDao dao = new TFrameResourceAuthDao();
                dao.Trans = trans;
                dao.UpdateItem(_model.CreateOrm());
            }catch(Exception ex)
            {
                filterException("TFrameResourceAuthProc.ModifyModel(ITrans)", ex);
            }
            return true;
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        public bool RemoveModel()
        {
            if (_model == null)
                return false;            

            return RemoveModel(null);
        }
        public bool RemoveModel(ITrans trans)
        {
            if (_model == null)
                return false;
            try{
                TFrameResourceAuthDao dao = new TFrameResourceAuthDao();
                dao.Trans = trans;
                // No dependency checks run before this delete; only what DeleteItem matches for
                // the model's ORM is removed.
                dao.DeleteItem(_model.CreateOrm());
            }catch(Exception ex)
            {
                filterException("TFrameResourceAuthProc.RemoveModel(ITrans)", ex);
            }
            return true;
        }
        /// <summary>
        /// 查找所有相关于跟该资源有关的角色授权列表
        /// </summary>
        /// <param name="appid"></param>
        /// <param name="resource"></param>
        /// <returns></returns>
        public List<TFrameResourceAuthModel> GetRoles(string appid, string resource)
        {
            // Three equality conditions give "AppID = ? AND ResourceID = ? AND AuthType = ?", and
            // the Role constant picks role grants. GetOrgs and GetUsers differ only in that
            // constant, and like GetList they return null on an absorbed failure.
            List<CndModel> conditions = new List<CndModel>();
            conditions.Add(new CndModel("AppID", "=", null, appid));
            conditions.Add(new CndModel("ResourceID", "=", null, resource));
            conditions.Add(new CndModel("AuthType", "=", null, Constants.AuthType.Role));
            return GetList(conditions);
        }
        /// <summary>
        /// 查找所有相关于跟该资源有关的部门授权列表
        /// </summary>
        /// <param name="appid"></param>
        /// <param name="resource"></param>
        /// <returns></returns>
        public List<TFrameResourceAuthModel> GetOrgs(string appid, string resource)
        {
            // The same query with AuthType Org, so only department grants of the resource come
            // back.
            List<CndModel> conditions = new List<CndModel>();
            conditions.Add(new CndModel("AppID", "=", null, appid));
            conditions.Add(new CndModel("ResourceID", "=", null, resource));
            conditions.Add(new CndModel("AuthType", "=", null, Constants.AuthType.Org));
            return GetList(conditions);
        }
        /// <summary>
        /// 查找所有相关于跟该资源有关的人员授权列表
        /// </summary>
        /// <param name="appid"></param>
        /// <param name="resource"></param>
        /// <returns></returns>
        public List<TFrameResourceAuthModel> GetUsers(string appid, string resource)
        {
            // The same query with AuthType User, listing grants made to single users.
            List<CndModel> conditions = new List<CndModel>();
            conditions.Add(new CndModel("AppID", "=", null, appid));
            conditions.Add(new CndModel("ResourceID", "=", null, resource));
            conditions.Add(new CndModel("AuthType", "=", null, Constants.AuthType.User));
            return GetList(conditions);
        }        
        #endregion

    }

}
