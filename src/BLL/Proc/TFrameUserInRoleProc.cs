/*
 * Runs list, load, insert, update and delete for rows linking a UserID to a RoleID under an AppID,
 * and creates a new TFrameUserInRoleDao for each call. The model held in _model, set by the
 * constructor or Model, is what every single-row method converts with CreateOrm. Those methods
 * return false or null when no model is set. DAO exceptions go to filterException.
 */
using System;
using System.Collections.Generic;
using Soldatix.Framework.Security.BLL.Model;
using Soldatix.Framework.Base;
using Soldatix.Framework.DataAccess.DB;
using Soldatix.Framework.Security.Helper;
using Soldatix.Framework.Security.DAL.Dao;
using Soldatix.Framework.Security.DAL.Orm;

namespace Soldatix.Framework.Security.BLL.Proc
{
	internal class TFrameUserInRoleProc : SecurityBaseProc
	{
		TFrameUserInRoleModel _model = null;
		
		public TFrameUserInRoleProc()
		{
		}
		
		public TFrameUserInRoleProc(TFrameUserInRoleModel model)
		{
			this._model = model;
		}
		
		public TFrameUserInRoleModel Model { set{_model = value;} get{return _model;} }

		/// <summary>
		/// Builds "Name LinkChar ?" terms joined by AND. For example, ROLEID "=" then USERID "="
		/// give "ROLEID = ? AND USERID = ?", with two parameters added in that order.
		/// </summary>
		public List<TFrameUserInRoleModel> GetList(List<CndModel> pars)
		{
			string strSql = "";
			OleDbItem di = new OleDbItem();
			if(pars != null)
			{
				foreach(CndModel m in pars)
				{
                    if (strSql.Length > 0) strSql += " AND ";
					// A blank ParName is replaced by the column name, and the change persists on
					// the caller's CndModel.
					if(m.ParName == "")
						m.ParName = m.Name;
					strSql += m.Name + " " + m.LinkChar + " ?";
					di.AddPar(m.ParName, m.Value);
				}
			}
			// A null or empty list leaves the condition text empty.
			di.Text = strSql;
			try
			{
				TFrameUserInRoleDao dao = new TFrameUserInRoleDao();
				return dao.GetList(di);
			}
			catch(System.Exception ex)
			{
				filterException("TFrameUserInRoleProc.GetList(Hashtable pars)",ex);
			}
			return null;
		}

		public TFrameUserInRoleModel GetModel()
		{
			if(_model == null)
				return null;
			TFrameUserInRoleModel ret = null;
			try
			{
				TFrameUserInRoleDao dao = new TFrameUserInRoleDao();
				TFrameUserInRoleOrm orm = dao.SelectItem(_model.CreateOrm()) as TFrameUserInRoleOrm;
				// The result is _model itself, refilled from the loaded row. It is null when no
				// row matched or the call failed.
				if(orm != null)
					ret = orm.FetchValue(_model) as TFrameUserInRoleModel;
			}
			catch(System.Exception ex)
			{
				filterException("TFrameUserInRoleProc.GetModel()",ex);
			}
			return ret;
		}

		public bool AddModel()
		{
			if(_model == null)
				return false;
			return this.AddModel(null);
		}
		
		public bool AddModel(ITrans trans)
		{
			if(_model == null)
				return false;
			try
			{
				TFrameUserInRoleDao dao = new TFrameUserInRoleDao();
				// The parameterless overloads pass a null ITrans. Otherwise the caller's
				// transaction is attached to this new DAO.
				dao.Trans = trans;
				dao.InsertItem(_model.CreateOrm());
			}
			catch(System.Exception ex)
			{
				filterException("TFrameUserInRoleProc.AddModel(ITrans)",ex);
			}
			return true;
		}

		public bool ModifyModel()
		{
			if(_model == null)
				return false;
			return this.ModifyModel(null);
		}
		
		public bool ModifyModel(ITrans trans)
		{
			if(_model == null)
				return false;
			try
			{
				TFrameUserInRoleDao dao = new TFrameUserInRoleDao();
				dao.Trans = trans;
				// CreateOrm copies both the model's values and its NeedUpdateList flags into the
				// orm at this moment.
				dao.UpdateItem(_model.CreateOrm());
			}
			catch(System.Exception ex)
			{
				filterException("TFrameUserInRoleProc.ModifyModel(ITrans)",ex);
			}
			return true;
		}
        
		public bool RemoveModel()
		{
			if(_model == null)
				return false;
			return this.RemoveModel(null);
		}
		
		public bool RemoveModel(ITrans trans)
		{
			if(_model == null)
				return false;
			try
			{
				TFrameUserInRoleDao dao = new TFrameUserInRoleDao();
				dao.Trans = trans;
				dao.DeleteItem(_model.CreateOrm());
			}
			catch(System.Exception ex)
			{
				filterException("TFrameUserInRoleProc.RemoveModel(ITrans)",ex);
			}
			return true;
		}
	}
}
