/*
 * Reads user-in-role rows through the configured OLE DB access and turns each row into a
 * TFrameUserInRoleModel. GetList(string) wraps the text in an OleDbItem and defers to
 * GetList(OleDbItem). That overload builds the full SELECT, streams the reader, and copies each
 * row through a TFrameUserInRoleOrm into a fresh model.
 */
using System;
using System.Collections.Generic;

using System.Data.OleDb;

using Soldatix.Framework.DataAccess.DB;
using Soldatix.Framework.AppException;
using Soldatix.Framework.Base;
using Soldatix.Framework.Security.BLL.Model;
using Soldatix.Framework.Security.DAL.Orm;
using Soldatix.Framework.Security.Helper;

namespace Soldatix.Framework.Security.DAL.Dao
{
	public class TFrameUserInRoleDao : OleDbBaseDao
	{
        public TFrameUserInRoleDao()
            : base(DAHelper.GetOleDbAccess())
		{
		}

        public PageModel GetPageList(PageModel page, string sql)
        {
            return null;
        }

        public PageModel GetPageList(PageModel page, OleDbItem sql)
        {
            return null;
        }

        public List<TFrameUserInRoleModel> GetList(string sql)
        {
            OleDbItem item = new OleDbItem(sql);
            return GetList(item);
        }

        public List<TFrameUserInRoleModel> GetList(OleDbItem sql)
        {
            // A null item is treated as an empty condition, which selects every row.
            if(sql==null)
            {
                sql =new OleDbItem();
            }
            // Callers pass only the condition, for example "USERID = ?", and WHERE is prefixed
            // here; empty text adds no clause.
            if (sql.Text.Length > 0)
            {
                sql.Text = " WHERE " + sql.Text;
            }

            List<TFrameUserInRoleModel> models = null;

            try
            {
                models = new List<TFrameUserInRoleModel>();

                // One ORM instance is reused for all rows. Each row's columns overwrite the
                // previous values by name before FetchValue copies them into a new model, so no
                // model shares state with the ORM.
                TFrameUserInRoleOrm orm = new TFrameUserInRoleOrm();
                sql.Text = GetSelectStatement(orm) + sql.Text;
                using (OleDbDataReader rd = OleDbAccess.GetReader(sql))
                {
                    while (rd.Read())
                    {
                        for (int i = 0; i < rd.FieldCount; i++)
                        {
                            orm.SetValue(rd.GetName(i), rd.GetValue(i));
                        }

                        TFrameUserInRoleModel model=new TFrameUserInRoleModel();
                        model=(TFrameUserInRoleModel)orm.FetchValue(model);
                        models.Add(model);
                    }
                    rd.Close();
                }
            }
            catch (System.Exception err)
            {
                // Any failure, including a bad SQL fragment, surfaces as a SysException carrying
                // only the original message.
                throw new SysException(err.Message);
            }
            return models;
        }
    }
}
