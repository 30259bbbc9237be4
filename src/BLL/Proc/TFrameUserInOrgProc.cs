/*
 * Runs list, load, insert, update and delete for rows linking a UserID to an OrgID under an AppID,
 * and creates a new TFrameUserInOrgDao for each call. The model given to the constructor or the
 * Model property is the shared state. Each single-row method turns that model into an Orm through
 * CreateOrm, and returns false or null when no model is set. DAO exceptions are passed to
 * filterException from SecurityBaseProc.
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
	internal class TFrameUserInOrgProc : SecurityBaseProc
	{
		TFrameUserInOrgModel _model = null;
		
		public TFrameUserInOrgProc()
		{
		}
		
		public TFrameUserInOrgProc(TFrameUserInOrgModel model)
		{
			this._model = model;
		}
		
		public TFrameUserInOrgModel Model { set{_model = value;} get{return _model;} }

		/// <summary>
		/// Joins the conditions with AND into a parameterised WHERE body. For example, APPID with
		/// LinkChar "=" and USERID with "like" give "APPID = ? AND USERID like ?".
		/// </summary>
		public List<TFrameUserInOrgModel> GetList(List<CndModel> pars)
		{
			string strSql = "";
			OleDbItem di = new OleDbItem();
			if(pars != null)
			{
				foreach(CndModel m in pars)
				{
                    if (strSql.Length > 0) strSql += " AND ";
					// An empty ParName falls back to the column name, and the change is written
					// back into the caller's CndModel.
					if(m.ParName == "")
						m.ParName = m.Name;
					strSql += m.Name + " " + m.LinkChar + " ?";
					// OleDb binds ? markers by position, so parameters are added in the same order
					// as their markers.
					di.AddPar(m.ParName, m.Value);
				}
			}
			di.Text = strSql;
			try
			{
				TFrameUserInOrgDao dao = new TFrameUserInOrgDao();
				return dao.GetList(di);
			}
			catch(System.Exception ex)
			{
				filterException("TFrameUserInOrgProc.GetList(Hashtable pars)",ex);
			}
			return null;
		}

		public TFrameUserInOrgModel GetModel()
		{
			if(_model == null)
				return null;
			TFrameUserInOrgModel ret = null;
			try
			{
				TFrameUserInOrgDao dao = new TFrameUserInOrgDao();
				TFrameUserInOrgOrm orm = dao.SelectItem(_model.CreateOrm()) as TFrameUserInOrgOrm;
				// FetchValue overwrites the fields of _model itself and returns that same
				// instance, not a copy. Null means no row was found or the call failed.
				if(orm != null)
					ret = orm.FetchValue(_model) as TFrameUserInOrgModel;
			}
			catch(System.Exception ex)
			{
				filterException("TFrameUserInOrgProc.GetModel()",ex);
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
				TFrameUserInOrgDao dao = new TFrameUserInOrgDao();
				// The caller's ITrans, or null from the parameterless overload, is attached to the
				// DAO before the write.
				dao.Trans = trans;
				dao.InsertItem(_model.CreateOrm());
			}
			catch(System.Exception ex)
			{
				filterException("TFrameUserInOrgProc.AddModel(ITrans)",ex);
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
				TFrameUserInOrgDao dao = new TFrameUserInOrgDao();
				dao.Trans = trans;
				dao.UpdateItem(_model.CreateOrm());
			}
			catch(System.Exception ex)
			{
				filterException("TFrameUserInOrgProc.ModifyModel(ITrans)",ex);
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
				TFrameUserInOrgDao dao = new TFrameUserInOrgDao();
				dao.Trans = trans;
				dao.DeleteItem(_model.CreateOrm());
			}
			catch(System.Exception ex)
			{
				filterException("TFrameUserInOrgProc.RemoveModel(ITrans)",ex);
			}
			return true;
		}
	}
}
