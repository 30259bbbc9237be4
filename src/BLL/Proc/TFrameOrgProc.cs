/*
 * Business operations on organisation (department) rows of one application: listing by conditions,
 * loading, adding, updating and deleting, plus moving through the tree by OrgParent. Each call
 * builds a fresh TFrameOrgDao, and writes hand it the optional ITrans. Every operation except
 * GetList works on the model given to the constructor or the Model property, so that model must be
 * set first. Removal refuses a department that still has child departments or staff.
 */
using System;
using System.Collections.Generic;
using Soldatix.Framework.DataAccess.DB;
using Soldatix.Framework.AppException;
using Soldatix.Framework.Base;
using Soldatix.Framework.Security.DAL.Dao;
using Soldatix.Framework.Security.BLL.Model;
using Soldatix.Framework.Security.DAL.Orm;
using Soldatix.Framework.Security.Helper;

namespace Soldatix.Framework.Security.BLL.Proc {
    internal class TFrameOrgProc : SecurityBaseProc {
        private TFrameOrgModel _model;

        public TFrameOrgProc() {
        }
        /// <summary>
        /// 构造TFrameOrg业务代理类
        /// </summary>
        /// <param name="model"></param>
        public TFrameOrgProc(TFrameOrgModel model) {
            _model = model;
        }
        /// <summary>
        /// 获取或设置T_FRAME_ORG模型信息
        /// </summary>
        /// <value></value>
        public TFrameOrgModel Model {
            get { return _model; }
            set { _model = value; }
        }

        #region Methods
        /// <summary>
        /// 获得列表
        /// </summary>
        /// <returns></returns>
        public List<TFrameOrgModel> GetList(List<CndModel> pars) {
            // Each condition becomes "Name LinkChar ?", joined with AND, and its parameter is
            // added in the same order because OleDb binds ? by position. For example, AppID = and
            // OrgParent = give "AppID = ? AND OrgParent = ?". Null or empty conditions leave the
            // text empty, and the DAO then reads every row.
            string cnd = "";
            OleDbItem item = new OleDbItem();
            if (pars != null) {
                foreach (CndModel par in pars) {
                    if (cnd.Length > 0)
                        cnd += " AND ";
                    // An empty ParName falls back to the column name, and this writes back into
                    // the caller's CndModel.
                    if (par.ParName == "")
                        par.ParName = par.Name;
                    cnd += par.Name + " " + par.LinkChar + " ?";
                    item.AddPar(par.ParName, par.Value);
                }
            }
            item.Text = cnd;
            try {
                TFrameOrgDao dao = new TFrameOrgDao();
                return dao.GetList(item);
            } catch (Exception ex) {
                filterException("TFrameOrgProc.GetList(Hashtable pars)", ex);
            }
            // Reached only when filterException returns instead of throwing, so the caller gets
            // null rather than an empty list.
            return null;
        }

        /// <summary>
        /// 获得一个模型对象
        /// </summary>
        /// <returns></returns>
        public TFrameOrgModel GetModel() {
            // Loads the row that matches the model's ORM. The result is null when no model is set,
            // when no row matches, or when the read failed and filterException returned.
            if (_model == null)
                return null;

            TFrameOrgModel model = null;
            try {
                TFrameOrgDao dao = new TFrameOrgDao();
                TFrameOrgOrm orm = dao.SelectItem(_model.CreateOrm()) as TFrameOrgOrm;
                if (orm != null)
                    model = orm.FetchValue(_model) as TFrameOrgModel;
            } catch (Exception ex) {
                filterException("TFrameOrgProc.GetModel()", ex);
            }
            return model;
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <returns></returns>
        public bool AddModel() {
            if (_model == null)
                return false;

            // Runs without a transaction, so CreateId reads through its own DAHelper access.
            return AddModel(null);
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <returns></returns>
        public bool AddModel(ITrans trans) {
            if (_model == null)
                return false;
            try {
                // The ID is generated before CreateOrm below so that the inserted row carries the
                // new OrgID.
                CreateId(trans);
                TFrameOrgDao dao = new TFrameOrgDao();
                dao.Trans = trans;
                dao.InsertItem(_model.CreateOrm());
            } catch (Exception ex) {
                filterException("TFrameOrgProc.AddModel(ITrans)", ex);
            }
            return true;
        }

        //更新普通
        public bool ModifyModel() {
            if (_model == null)
                return false;

            return ModifyModel(null);
        }
        /// <summary>
        /// Updates through the model's ORM and does not regenerate OrgID, so the key fields must
        /// already be set.
        /// </summary>
        public bool ModifyModel(ITrans trans) {
            if (_model == null)
                return false;
            try {
                TFrameOrgDao dao = new TFrameOrgDao();
                dao.Trans = trans;
                dao.UpdateItem(_model.CreateOrm());
            } catch (Exception ex) {
                filterException("TFrameOrgProc.ModifyModel(ITrans)", ex);
            }
            return true;
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        public bool RemoveModel() {
            if (_model == null)
                return false;

            return RemoveModel(null);
        }
        public bool RemoveModel(ITrans trans) {
            if (_model == null)
                return false;
            try {
                //删除一个树枝前必须判断是否有下级部门，如果有，提示无法删除
                List<TFrameOrgModel> orgs = GetChildren();
                if (orgs != null && orgs.Count > 0) {
                    // This genException is raised inside the try, so it reaches the catch and goes
                    // through filterException like any other failure. The delete below is skipped.
                    genException("该部门存在下级部门，请先删除下级部门！");
                }
                //删除一个树枝前必须判断是是否有人员，如果有，提示无法删除
                List<CndModel> cnds = new List<CndModel>();
                cnds.Add(new CndModel("AppID", "=", null, _model.AppID));
                cnds.Add(new CndModel("OrgID", "=", null, _model.OrgID));
                // Staff are the department's rows in T_FRAME_USERINORG for the same app.
                List<TFrameUserInOrgModel> users = new TFrameUserInOrgProc().GetList(cnds);
                if (users != null && users.Count > 0) {
                    genException("该部门存在人员，请先删除部门中的人员！");
                }
                TFrameOrgDao dao = new TFrameOrgDao();
                dao.Trans = trans;
                dao.DeleteItem(_model.CreateOrm());
            } catch (Exception ex) {
                filterException("TFrameOrgProc.RemoveModel(ITrans)", ex);
            }
            return true;
        }
        /// <summary>
        /// 获取父节点
        /// </summary>
        /// <returns></returns>
        public TFrameOrgModel GetParent() {
            // The literal "TopOrgParentID" in OrgParent marks a top-level department, so it has no
            // parent row to load.
            if (_model.OrgParent == "TopOrgParentID") {
                return null;
            }
            // Builds a key-only model (the same AppID, with OrgID set to this OrgParent) and
            // reuses GetModel. A missing parent row therefore also gives null.
            TFrameOrgModel parent = new TFrameOrgModel();
            parent.AppID = _model.AppID;
            parent.OrgID = _model.OrgParent;
            TFrameOrgProc parentproc = new TFrameOrgProc(parent);
            return parentproc.GetModel();
        }
        /// <summary>
        /// 获取所有的子节点
        /// </summary>
        /// <returns></returns>
        public List<TFrameOrgModel> GetChildren() {
            // Returns direct children only: rows of the same app whose OrgParent equals this
            // OrgID. Deeper levels are not included.
            List<CndModel> cnds = new List<CndModel>();
            cnds.Add(new CndModel("AppID", "=", null, _model.AppID));
            cnds.Add(new CndModel("OrgParent", "=", null, _model.OrgID));
            return GetList(cnds);
        }


        /// <summary>
        /// Next ID is the highest OrgID in the app plus one, four digits wide: "0041" gives "0042",
        /// and no rows gives "0001". Any failure leaves OrgID unchanged. With a transaction, the
        /// rows it has added count too.
        /// </summary>
        private void CreateId(ITrans trans) {
            try {
                string sql = "SELECT MAX(OrgID) FROM T_Frame_Org where AppID = ?";
                // An ITrans serves here as the IOleDbAccess, so with a transaction the MAX read
                // and the later insert both go through it.
                IOleDbAccess dao = trans != null ? trans : DAHelper.GetOleDbAccess();
                OleDbItem cmd = new OleDbItem();
                cmd.Type = System.Data.CommandType.Text;
                cmd.Text = sql;
                cmd.AddPar("AppID", _model.AppID);
                object obj = dao.GetScalar(cmd);
                if (obj.ToString() != "") {
                    _model.OrgID = string.Format("{0:0000}", int.Parse(obj.ToString()) + 1);
                } else {
                    _model.OrgID = "0001";
                }
            } catch {
                // The error is swallowed here, so AddModel goes on to insert with whatever OrgID
                // the caller had set.
                return;
            }
        }
        #endregion

    }
}
