/*
 * Queries T_FRAME_ROLE rows through TFrameRoleDao. The list of conditions is joined with AND into
 * "column operator ?" terms, and each value is passed as a parameter. Errors are rethrown through
 * filterException.
 */
using System;
using System.Collections.Generic;
using Soldatix.Framework.DataAccess.DB;
using Soldatix.Framework.Base;
using Soldatix.Framework.Security.DAL.Dao;
using Soldatix.Framework.Security.BLL.Model;

namespace Soldatix.Framework.Security.BLL.Proc
{
    /// <summary>
    /// Reads the roles defined for an app.
    /// </summary>
    internal class TFrameRoleProc : SecurityBaseProc
    {
        public TFrameRoleProc()
        {
        }

        #region Methods
        /// <summary>
        /// 获得列表
        /// </summary>
        /// <returns></returns>
        public List<TFrameRoleModel> GetList(List<CndModel> pars)
        {
            string cnd = "";
            OleDbItem item = new OleDbItem();
            if (pars != null)
            {
                foreach (CndModel par in pars)
                {
                    if (cnd.Length > 0)
                        cnd += " AND ";
                    // Only an empty ParName falls back to the column name; a null one is kept as
                    // it is.
                    if (par.ParName == "")
                        par.ParName = par.Name;
                    cnd += par.Name + " " + par.LinkChar + " ?";
                    item.AddPar(par.ParName, par.Value);
                }
            }
            // When pars is null or empty, the condition text stays empty.
            item.Text = cnd;
            try{
                TFrameRoleDao dao = new TFrameRoleDao();
                return dao.GetList(item);
            }catch(Exception ex)
            {
                filterException("TFrameRoleProc.GetList(Hashtable pars)", ex);
            }
            return null;
        }
        #endregion

    }

}
