using System;
using System.Collections.Generic;
using System.Data.OleDb;
using Soldatix.Framework.AppException;
using Soldatix.Framework.Base;
using Soldatix.Framework.DataAccess.DB;
using Soldatix.Framework.Security.BLL.Model;
using Soldatix.Framework.Security.DAL.Orm;
using Soldatix.Framework.Security.Helper;

namespace Soldatix.Framework.Security.DAL.Dao
{
	/// <summary>
	/// Reads user-department rows; the caller's text is used as the WHERE condition.
	/// </summary>
	public class TFrameUserInOrgDao : OleDbBaseDao
	{
        public TFrameUserInOrgDao()
            : base(DAHelper.GetOleDbAccess())
		{
		}

        /// <summary>
        /// The text must be a bare condition, for example "ORGID = ?". " WHERE " is added only
        /// when the text is non-empty, so empty text returns every row.
        /// </summary>
        public List<TFrameUserInOrgModel> GetList(OleDbItem sql)
        {
            if(sql==null)
            {
                sql =new OleDbItem();
            }
            if (sql.Text.Length > 0)
            {
                sql.Text = " WHERE " + sql.Text;
            }

            List<TFrameUserInOrgModel> models = null;

            try
            {
                models = new List<TFrameUserInOrgModel>();

                TFrameUserInOrgOrm orm = new TFrameUserInOrgOrm();
                sql.Text = GetSelectStatement(orm) + sql.Text;
                using (OleDbDataReader rd = OleDbAccess.GetReader(sql))
                {
                    while (rd.Read())
                    {
                        for (int i = 0; i < rd.FieldCount; i++)
                        {
                            orm.SetValue(rd.GetName(i), rd.GetValue(i));
                        }

                        TFrameUserInOrgModel model=new TFrameUserInOrgModel();
                        model=(TFrameUserInOrgModel)orm.FetchValue(model);
                        models.Add(model);
                    }
                    rd.Close();
                }
            }
            catch (System.Exception err)
            {
                throw new SysException(err.Message);
            }
            return models;
        }
    }
}
