/*
 * Business logic for user records. It keeps one TFrameUserModel and turns it into an ORM object
 * for single-row select, insert, update and delete through TFrameUserDao. It also builds user
 * lists filtered by CndModel conditions. Every list query follows one pattern: each condition
 * becomes a "Name LinkChar ?" clause joined with AND, its value is bound in the same order, and a
 * fixed IN or NOT IN subquery on the resource-auth, user-in-role or user-in-org table is appended.
 * The per-user org and role lookups read UserID from the held model, so Model must be set before
 * they run.
 */
using System;
using System.Collections.Generic;
using System.Collections;


using Soldatix.Framework.Base;
using Soldatix.Framework.AppException;
using Soldatix.Framework.DataAccess.DB;
using Soldatix.Framework.Constants;

using Soldatix.Framework.Security.DAL.Dao;
using Soldatix.Framework.Security.DAL.Orm;
using Soldatix.Framework.Security.BLL.Model;

namespace Soldatix.Framework.Security.BLL.Proc
{
    /// <summary>
    /// [功能描述]TFrameUserProc业务处理类
    /// </summary>
    internal class TFrameUserProc : SecurityBaseProc
    {
        /// <summary>
        /// The record that GetModel, the write methods and the per-user org and role lookups work
        /// on. While it is null, GetModel returns null and every write method returns false before
        /// any DAO is created.
        /// </summary>
        private TFrameUserModel _model = null;

        public TFrameUserProc()
        {

        }
        /// <summary>
        /// Stores the given model for later single-row and per-user calls.
        /// </summary>
        public TFrameUserProc(TFrameUserModel model)
        {
            _model = model;
        }
        #region 属性定义
        /// <summary>
        /// Replaces the held model, so one instance can work on different records in turn.
        /// </summary>
        public TFrameUserModel Model
        {
            get { return _model; }
            set { _model = value; }
        }
        #endregion

        #region 数据操作
        /// <summary>
        /// 根据条件及相关参数，获取模型列表
        /// </summary>
        /// <param name="pars">条件模型列表</param>
        /// <returns>查询返回模型列表</returns>
        public List<TFrameUserModel> GetList(List<CndModel> pars)
        {
            // Each condition adds "Name LinkChar ?" and binds its Value in the same order. For
            // UserName "=" "x" followed by IsValid "=" 1, the text becomes "UserName = ? AND
            // IsValid = ?" with "x" then 1 bound. A null or empty list leaves the text empty.
            string where = "";
            OleDbItem sql = new OleDbItem();
            if (pars != null)
            {
                foreach (CndModel m in pars)
                {
                    if (where.Length > 0)
                        where += " AND ";
                    // A blank ParName is filled in with the column name on the caller's own
                    // CndModel object, so the change is still there after the call.
                    if (m.ParName == "")
                        m.ParName = m.Name;
                    where += m.Name + " " + m.LinkChar + " ?";
                    sql.AddPar(m.ParName, m.Value);
                }
            }
            sql.Text = where;
            try
            {
                TFrameUserDao dao = new TFrameUserDao();
                return dao.GetList(sql);
            }
            catch (System.Exception ex)
            {
                filterException("TFrameUserProc.GetList(Hashtable pars)", ex);
            }
            return null;
        }
        /// <summary>
        /// 根据属性模型返回对应的TFrameUserModel
        /// </summary>
        /// <returns></returns>
        public TFrameUserModel GetModel()
        {
            if (_model == null)
                return null;
            TFrameUserModel m = null;
            try
            {
                //TFrameUserModel目前不支持自定义Where条件和联合关键字的ORM映射
                TFrameUserDao dao = new TFrameUserDao();
                // Selects the row that matches the ORM built from the held model. On a hit,
                // FetchValue is given the held model to produce the result; no match leaves the
                // result null.
                TFrameUserOrm orm = dao.SelectItem(_model.CreateOrm()) as TFrameUserOrm;
                if (orm != null)
                    m = orm.FetchValue(_model) as TFrameUserModel;
            }
            catch (System.Exception ex)
            {
                filterException("TFrameUserProc.GetModel()", ex);
            }
            return m;
        }
        /// <summary>
        /// 把TFrameUserModel加入的数据库中
        /// </summary>
        /// <returns>bool</returns>
        public bool AddModel()
        {
            if (_model == null) return false;
            // Forwards with a null transaction, so the insert runs without a caller-supplied
            // transaction.
            return AddModel(null);
        }
        /// <summary>
        /// 把TFrameUserModel加入的数据库中
        /// </summary>
        /// <returns>bool</returns>
        public bool AddModel(ITrans trans)
        {
            if (_model == null) return false;
            try
            {
                TFrameUserDao dao = new TFrameUserDao();
                // Trans is set before InsertItem so the insert can join the caller's transaction
                // when one is given.
                dao.Trans = trans;
                dao.InsertItem(_model.CreateOrm());
            }
            catch (System.Exception ex)
            {
                filterException("TFrameUserProc.AddModel(ITrans)", ex);
            }
            // Returns true once the insert step has run or its exception has been passed to
            // filterException.
            return true;
        }
        public bool ModifyModel()
        {
            if (_model == null) return false;
            // Same as AddModel: forwards with no transaction after the null check.
            return ModifyModel(null);
        }
        /// <summary>
        /// 修改TFrameUserModel中的数据
        /// </summary>
        /// <returns>bool</returns>
        public bool ModifyModel(ITrans trans)
        {
            if (_model == null) return false;
            try
            {
                TFrameUserDao dao = new TFrameUserDao();
                dao.Trans = trans;
                // The update is driven by the ORM built from the held model, so the model's key
                // and values decide which row changes and how.
                dao.UpdateItem(_model.CreateOrm());
            }
            catch (System.Exception ex)
            {
                filterException("TFrameUserProc.ModifyModel(ITrans)", ex);
            }
            return true;
        }
        /// <summary>
        /// 从数据库中删除TFrameUserModel
        /// </summary>
        /// <returns>bool</returns>
        public bool RemoveModel()
        {
            if (_model == null) return false;
            return RemoveModel(null);
        }
        /// <summary>
        /// 从数据库中删除TFrameUserModel
        /// </summary>
        /// <returns>bool</returns>
        public bool RemoveModel(ITrans trans)
        {
            if (_model == null) return false;
            try
            {
                TFrameUserDao dao = new TFrameUserDao();
                dao.Trans = trans;
                // Deletes the row identified by the ORM built from the held model, using the same
                // optional transaction as the other write methods.
                dao.DeleteItem(_model.CreateOrm());
            }
            catch (System.Exception ex)
            {
                filterException("TFrameUserProc.RemoveModel(ITrans)", ex);
            }
            return true;
        }
        #endregion

        #region 业务扩展
        /// <summary>
        /// 获取已授权资源的用户列表
        /// </summary>
        /// <param name="pars"></param>
        /// <param name="AppID"></param>
        /// <param name="ResourceID"></param>
        /// <returns></returns>
        public List<TFrameUserModel> GetAuthed(List<CndModel> pars, string AppID, string ResourceID)
        {
            OleDbItem query = new OleDbItem();
            string where = "";
            // Caller conditions are built exactly as in GetList and come first, so their values
            // are bound before the three subquery values.
            if (pars != null)
            {
                foreach (CndModel m in pars)
                {
                    if (where.Length > 0)
                        where += " AND ";
                    if (m.ParName == "")
                        m.ParName = m.Name;
                    where += m.Name + " " + m.LinkChar + " ?";
                    query.AddPar(m.ParName, m.Value);
                }
            }
            // The joining AND is added only when caller conditions exist; with none, the text
            // starts directly with the subquery clause.
            if (where.Length > 0)
                where += " AND ";
            where += @"UserID IN(SELECT AuthID FROM T_Frame_ResourceAuth WHERE AppID=? AND ResourceID=? AND AuthType=?) ORDER BY EmployeeID";
            // ORDER BY EmployeeID is part of the condition text, so it must stay the last thing in
            // it. For one condition DeptID "=" "D1", the text is "DeptID = ? AND UserID IN(SELECT
            // ...) ORDER BY EmployeeID" with D1, AppID, ResourceID and AuthType.User bound in that
            // order.
            query.Text = where;
            // The values follow the order of the "?" marks in the subquery: AppID, ResourceID,
            // then AuthType.
            query.AddPar("AppID", AppID);
            query.AddPar("ResourceID", ResourceID);
            // Limits the subquery to grants of the user type, so AuthID is compared with UserID
            // only for user grants.
            query.AddPar("AuthType", AuthType.User);
            try
            {
                TFrameUserDao dao = new TFrameUserDao();
                return dao.GetList(query);
            }
            catch (System.Exception ex)
            {
                filterException("T_Frame_UserProc.GetAuthed()", ex);
            }
            return null;
        }
        /// <summary>
        /// 获取未授权资源用户列表
        /// </summary>
        /// <param name="pars"></param>
        /// <param name="AppID"></param>
        /// <param name="ResourceID"></param>
        /// <returns></returns>
        public List<TFrameUserModel> GetNotAuthed(List<CndModel> pars, string AppID, string ResourceID)
        {
            OleDbItem query = new OleDbItem();
            string where = "";
            if (pars != null)
            {
                foreach (CndModel m in pars)
                {
                    if (where.Length > 0)
                        where += " AND ";
                    if (m.ParName == "")
                        m.ParName = m.Name;
                    where += m.Name + " " + m.LinkChar + " ?";
                    query.AddPar(m.ParName, m.Value);
                }
            }
            // The same query as GetAuthed but with NOT IN. It returns users that have no user-type
            // grant for this app and resource, still narrowed by the caller's conditions.
            if (where.Length > 0)
                where += " AND ";
            where += "UserID NOT IN(SELECT AuthID FROM T_Frame_ResourceAuth WHERE AppID=? AND ResourceID=? AND AuthType=?) ORDER BY EmployeeID";
            query.Text = where;
            query.AddPar("AppID", AppID);
            query.AddPar("ResourceID", ResourceID);
            // AuthType.User keeps grants of other types from excluding anyone here.
            query.AddPar("AuthType", AuthType.User);
            try
            {
                TFrameUserDao dao = new TFrameUserDao();
                return dao.GetList(query);
            }
            catch (System.Exception ex)
            {
                filterException("T_Frame_UserProc.GetAuthed()", ex);
            }
            return null;
        }
        /// <summary>
        /// 获取已绑定用户的列表
        /// </summary>
        /// <param name="pars"></param>
        /// <param name="AppID"></param>
        /// <param name="RoleID"></param>
        /// <returns></returns>
        public List<TFrameUserModel> GetInRole(List<CndModel> pars, string AppID, string RoleID)
        {
            OleDbItem query = new OleDbItem();
            string where = "";
            if (pars != null)
            {
                foreach (CndModel m in pars)
                {
                    if (where.Length > 0)
                        where += " AND ";
                    if (m.ParName == "")
                        m.ParName = m.Name;
                    where += m.Name + " " + m.LinkChar + " ?";
                    query.AddPar(m.ParName, m.Value);
                }
            }
            if (where.Length > 0)
                where += " AND ";
            where += @"UserID IN(SELECT UserID FROM T_Frame_UserInRole WHERE AppID=? AND RoleID=?) ORDER BY EmployeeID";
            // Membership comes from T_Frame_UserInRole for the given app and role. Only two
            // subquery values follow the caller's: AppID, then RoleID.
            query.Text = where;
            query.AddPar("AppID", AppID);
            query.AddPar("RoleID", RoleID);
            try
            {
                TFrameUserDao dao = new TFrameUserDao();
                return dao.GetList(query);
            }
            catch (System.Exception ex)
            {
                filterException("T_Frame_UserProc.GetAuthed()", ex);
            }
            return null;
        }
        /// <summary>
        /// 获取未绑定用户列表
        /// </summary>
        /// <param name="pars"></param>
        /// <param name="AppID"></param>
        /// <param name="RoleID"></param>
        /// <returns></returns>
        public List<TFrameUserModel> GetNotInRole(List<CndModel> pars, string AppID, string RoleID)
        {
            OleDbItem query = new OleDbItem();
            string where = "";
            if (pars != null)
            {
                foreach (CndModel m in pars)
                {
                    if (where.Length > 0)
                        where += " AND ";
                    if (m.ParName == "")
                        m.ParName = m.Name;
                    where += m.Name + " " + m.LinkChar + " ?";
                    query.AddPar(m.ParName, m.Value);
                }
            }
            // The complement of GetInRole: users with no row in T_Frame_UserInRole for this app
            // and role, still filtered by the caller's conditions.
            if (where.Length > 0)
                where += " AND ";
            where += "UserID NOT IN(SELECT UserID FROM T_Frame_UserInRole WHERE AppID=? AND RoleID=?) ORDER BY EmployeeID";
            query.Text = where;
            query.AddPar("AppID", AppID);
            query.AddPar("RoleID", RoleID);
            try
            {
                TFrameUserDao dao = new TFrameUserDao();
                return dao.GetList(query);
            }
            catch (System.Exception ex)
            {
                filterException("T_Frame_UserProc.GetAuthed()", ex);
            }
            return null;
        }
        /// <summary>
        /// 获取已绑定组织机构的用户列表
        /// </summary>
        /// <param name="pars"></param>
        /// <param name="AppID"></param>
        /// <param name="OrgID"></param>
        /// <returns></returns>
        public List<TFrameUserModel> GetInOrg(List<CndModel> pars, string AppID, string OrgID)
        {
            OleDbItem query = new OleDbItem();
            string where = "";
            if (pars != null)
            {
                foreach (CndModel m in pars)
                {
                    if (where.Length > 0)
                        where += " AND ";
                    if (m.ParName == "")
                        m.ParName = m.Name;
                    where += m.Name + " " + m.LinkChar + " ?";
                    query.AddPar(m.ParName, m.Value);
                }
            }
            if (where.Length > 0)
                where += " AND ";
            where += @"UserID IN(SELECT UserID FROM T_Frame_UserInOrg WHERE AppID=? AND OrgID=?) ORDER BY EmployeeID";
            // Membership comes from T_Frame_UserInOrg for the given app and org, bound as AppID
            // then OrgID after any caller values.
            query.Text = where;
            query.AddPar("AppID", AppID);
            query.AddPar("OrgID", OrgID);
            try
            {
                TFrameUserDao dao = new TFrameUserDao();
                return dao.GetList(query);
            }
            catch (System.Exception ex)
            {
                filterException("T_Frame_UserProc.GetAuthed()", ex);
            }
            return null;
        }
        /// <summary>
        /// 获取未绑定组织机构用户列表
        /// </summary>
        /// <param name="pars"></param>
        /// <param name="AppID"></param>
        /// <param name="OrgID"></param>
        /// <returns></returns>
        public List<TFrameUserModel> GetNotInOrg(List<CndModel> pars, string AppID, string OrgID)
        {
            OleDbItem query = new OleDbItem();
            string where = "";
            if (pars != null)
            {
                foreach (CndModel m in pars)
                {
                    if (where.Length > 0)
                        where += " AND ";
                    if (m.ParName == "")
                        m.ParName = m.Name;
                    where += m.Name + " " + m.LinkChar + " ?";
                    query.AddPar(m.ParName, m.Value);
                }
            }
            // The complement of GetInOrg: users with no T_Frame_UserInOrg row for this app and
            // org.
            if (where.Length > 0)
                where += " AND ";
            where += "UserID NOT IN(SELECT UserID FROM T_Frame_UserInOrg WHERE AppID=? AND OrgID=?) ORDER BY EmployeeID";
            query.Text = where;
            query.AddPar("AppID", AppID);
            query.AddPar("OrgID", OrgID);
            try
            {
                TFrameUserDao dao = new TFrameUserDao();
                return dao.GetList(query);
            }
            catch (System.Exception ex)
            {
                filterException("T_Frame_UserProc.GetAuthed()", ex);
            }
            return null;
        }
        /// <summary>
        /// 获取指定用户的组织机构列表
        /// </summary>
        /// <returns></returns>
        public List<TFrameOrgModel> GetUserOrg(string AppID)
        {
            OleDbItem query = new OleDbItem();
            // Lists the given app's orgs that the held user is linked to in T_Frame_UserInOrg. The
            // rows come from TFrameOrgDao, not the user DAO.
            query.Text = "AppID=? And OrgID In(Select OrgID From T_Frame_UserInOrg WHERE AppID=? AND UserID=?)";
            query.AddPar("AppID", AppID);
            // AppID appears twice in the text, once for the org rows and once inside the subquery,
            // so it is bound twice in that order under a second name.
            query.AddPar("AppID2", AppID);
            // Reads UserID from the held model, so Model must be set before this call.
            query.AddPar("UserID", this._model.UserID);
            try
            {
                TFrameOrgDao dao = new TFrameOrgDao();
                return dao.GetList(query);
            }
            catch (System.Exception ex)
            {
                filterException("T_Frame_UserProc.GetUserOrg(Hashtable pars)", ex);
            }
            return null;
        }

        public List<TFrameOrgModel> GetNotUserOrg(string AppID)
        {
            OleDbItem query = new OleDbItem();
            // Orgs of the given app that the held user has no T_Frame_UserInOrg row for. Values
            // are bound in the same order as in GetUserOrg.
            query.Text = "AppID=? And OrgID Not In(Select OrgID From T_Frame_UserInOrg WHERE AppID=? AND UserID=?)";
            query.AddPar("AppID", AppID);
            query.AddPar("AppID2", AppID);
            query.AddPar("UserID", this._model.UserID);
            try
            {
                TFrameOrgDao dao = new TFrameOrgDao();
                return dao.GetList(query);
            }
            catch (System.Exception ex)
            {
                filterException("T_Frame_UserProc.GetUserOrg(Hashtable pars)", ex);
            }
            return null;
        }

        /// <summary>
        /// 获取指定用户的角色列表
        /// </summary>
        /// <returns></returns>
        public List<TFrameRoleModel> GetUserRole(string AppID)
        {
            OleDbItem query = new OleDbItem();
            // Lists the given app's roles that the held user is linked to through
            // T_Frame_UserInRole. AppID is bound twice for the outer filter and the subquery,
            // followed by the held model's UserID.
            query.Text = "AppID=? And RoleID In(Select RoleID From T_Frame_UserInRole WHERE AppID=? AND UserID=?)";
            query.AddPar("AppID", AppID);
            query.AddPar("AppID2", AppID);
            query.AddPar("UserID", this._model.UserID);
            try
            {
                TFrameRoleDao dao = new TFrameRoleDao();
                return dao.GetList(query);
            }
            catch (System.Exception ex)
            {
                filterException("T_Frame_UserProc.GetUserRole(Hashtable pars)", ex);
            }
            return null;
        }

        public List<TFrameRoleModel> GetNotUserRole(string AppID)
        {
            OleDbItem query = new OleDbItem();
            // Roles of the given app that the held user is not linked to, read through
            // TFrameRoleDao.
            query.Text = "AppID=? And RoleID Not In(Select RoleID From T_Frame_UserInRole WHERE AppID=? AND UserID=?)";
            query.AddPar("AppID", AppID);
            query.AddPar("AppID2", AppID);
            query.AddPar("UserID", this._model.UserID);
            try
            {
                TFrameRoleDao dao = new TFrameRoleDao();
                return dao.GetList(query);
            }
            catch (System.Exception ex)
            {
                filterException("T_Frame_UserProc.GetUserRole(Hashtable pars)", ex);
            }
            return null;
        }
        /// <summary>
        /// 根据用户ID获取用户模型
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public TFrameUserModel GetUserByID(string userID)
        {
            // The lookup runs through a new TFrameUserProc, so the held model is neither needed
            // nor changed.
            List<CndModel> pars = new List<CndModel>();
            pars.Add(new CndModel("UserID", userID));
            // Only rows with IsValid equal to 1 are matched.
            pars.Add(new CndModel("IsValid", 1));
            List<TFrameUserModel> list = new TFrameUserProc().GetList(pars);
            // A user is returned only when exactly one row matches; zero or several matches give
            // null.
            if (list.Count == 1)
            {
                return list[0];
            }
            else
            {
                return null;  //此处从其他方式暂时无法获取可错处理,同时便于业务处理点判断
            }
        }
        #endregion
    }
}
