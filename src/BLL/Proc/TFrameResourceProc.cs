/*
 * Queries T_FRAME_RESOURCE rows through TFrameResourceDao. GetList turns a list of conditions into
 * a parameterized AND clause. GetChildren builds three equality conditions on it and then sorts
 * the rows by ResourceOrder. GetModel looks up a single row from the model given to the
 * constructor. Any failure goes through filterException, so callers get a SysException.
 */
using System;
using System.Collections.Generic;
using Soldatix.Framework.DataAccess.DB;
using Soldatix.Framework.Base;
using Soldatix.Framework.Security.DAL.Dao;
using Soldatix.Framework.Security.BLL.Model;
using Soldatix.Framework.Security.DAL.Orm;

namespace Soldatix.Framework.Security.BLL.Proc
{
    /// <summary>
    /// Reads resources: pages, the resources inside them, and menu items, which form a tree per
    /// app through ResourceParent.
    /// </summary>
    internal class TFrameResourceProc : SecurityBaseProc
    {
        /// <summary>
        /// Set only by the second constructor; GetModel returns null when it is unset.
        /// </summary>
        private TFrameResourceModel _model;

        public TFrameResourceProc()
        {
        }
        /// <summary>
        /// 构造TFrameResource业务代理类
        /// </summary>
        /// <param name="model"></param>
        public TFrameResourceProc(TFrameResourceModel model)
        {
            _model = model;
        }

        #region Methods
        /// <summary>
        /// 获得列表
        /// </summary>
        /// <returns></returns>
        public List<TFrameResourceModel> GetList(List<CndModel> pars)
        {
            string cnd = "";
            OleDbItem item = new OleDbItem();
            if (pars != null)
            {
                foreach (CndModel par in pars)
                {
                    if (cnd.Length > 0)
                        cnd += " AND ";
                    if (par.ParName == "")
                        par.ParName = par.Name;
                    // Each condition becomes "column operator ?" and its value is added as a
                    // parameter in the same order. For example, AppID and ResourceParent with "="
                    // give "AppID = ? AND ResourceParent = ?". Only an empty ParName is replaced
                    // by the column name; a null ParName stays null.
                    cnd += par.Name + " " + par.LinkChar + " ?";
                    item.AddPar(par.ParName, par.Value);
                }
            }
            // When pars is null or empty, the text stays empty and no condition is passed to the
            // DAO.
            item.Text = cnd;
            try{
                TFrameResourceDao dao = new TFrameResourceDao();
                return dao.GetList(item);
            }catch(Exception ex)
            {
                filterException("TFrameResourceProc.GetList(Hashtable pars)", ex);
            }
            return null;
        }

        /// <summary>
        /// 获得一个模型对象
        /// </summary>
        /// <returns></returns>
        public TFrameResourceModel GetModel()
        {
                // The model's AppID and ResourceID select the row, and the row found is copied
                // back onto the same model object.
                if (_model == null)
                    return null;

                // Stays null when no row has the model's key.
                TFrameResourceModel model = null;
                try{
                    TFrameResourceDao dao = new TFrameResourceDao();
                    TFrameResourceOrm orm = dao.SelectItem(_model.CreateOrm()) as TFrameResourceOrm;
                    if (orm != null)
                        model = orm.FetchValue(_model) as TFrameResourceModel;
                }catch(Exception ex)
                {
                    filterException("TFrameResourceProc.GetModel()", ex);
                }
                return model;
        }

        /// <summary>
        /// 获取指定类型的直接子资源，按ResourceOrder排序
        /// </summary>
        /// <param name="appid">应用程序标识</param>
        /// <param name="parent">父资源标识</param>
        /// <param name="resourceType">资源类型</param>
        /// <returns></returns>
        public List<TFrameResourceModel> GetChildren(string appid, string parent, decimal resourceType)
        {
            List<CndModel> conditions = new List<CndModel>();
            conditions.Add(new CndModel("AppID", "=", null, appid));
            conditions.Add(new CndModel("ResourceParent", "=", null, parent));
            conditions.Add(new CndModel("ResourceType", "=", null, resourceType));
            // For example, appid SoldatixDemo, parent menu.sales and type ResourceType.Menu select
            // menu.orders and menu.reports.
            List<TFrameResourceModel> list = GetList(conditions);
            if (list != null)
                list.Sort((a, b) => a.ResourceOrder.CompareTo(b.ResourceOrder));
            return list;
        }
        #endregion

    }

}
