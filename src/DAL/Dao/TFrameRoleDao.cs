/*
 * Loads role rows as TFrameRoleModel objects through the OleDb access that DAHelper supplies. A
 * caller's condition goes after WHERE, behind the select generated from TFrameRoleOrm. The
 * reader's rows are copied column by column into that ORM and fetched into one new model each.
 */
using System;
using System.Collections.Generic;
using Soldatix.Framework.DataAccess.DB;
using Soldatix.Framework.AppException;
using Soldatix.Framework.Base;
using Soldatix.Framework.Security.DAL.Orm;
using System.Data.OleDb;
using Soldatix.Framework.Security.Helper;
using Soldatix.Framework.Security.BLL.Model;

namespace Soldatix.Framework.Security.DAL.Dao
{
    public class TFrameRoleDao : OleDbBaseDao
    {
        public TFrameRoleDao()
            : base(DAHelper.GetOleDbAccess())
        {
        }
        /// <summary>
        /// 获得对应的区间数据
        /// </summary>
        /// <param name="page"></param>
        /// <param name="sql"></param>
        /// <returns></returns>
        public PageModel GetPageList(PageModel page, String sql)
        {
            return null;
        }
        public PageModel GetPageList(PageModel page, OleDbItem sql)
        {
            return null;
        }

        /// <summary>
        /// 获得模型列表
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public List<TFrameRoleModel> GetList(String sql)
        {
            OleDbItem item = new OleDbItem(sql);
            return GetList(item);
        }

        public List<TFrameRoleModel> GetList(OleDbItem sql)
        {
            // Null input means no condition, so all roles are read.
            if (sql == null)
            {
                sql = new OleDbItem();
            }
            // Text is overwritten with the full statement, so calling again with the same item
            // would put a second select and WHERE in front.
            if (sql.Text.Length > 0)
                sql.Text = " WHERE " + sql.Text;
            List<TFrameRoleModel> list = null;
            try
            {
                list = new List<TFrameRoleModel>();
                TFrameRoleOrm orm = new TFrameRoleOrm();
                sql.Text = GetSelectStatement(orm) + sql.Text;
                using (OleDbDataReader reader = this.OleDbAccess.GetReader(sql))
                {
                    while (reader.Read())
                    {
                        // Columns are matched by reader name. The single ORM instance holds each
                        // row only until FetchValue produces that row's model.
                        for (int i = 0; i < reader.FieldCount; i++)
                            orm.SetValue(reader.GetName(i), reader.GetValue(i));
                        TFrameRoleModel model = new TFrameRoleModel();
                        model = (TFrameRoleModel)orm.FetchValue(model);
                        list.Add(model);
                    }
                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                // The original exception is not kept as an inner exception; only its message
                // reaches the SysException.
                throw new SysException(ex.Message);
            }
            return list;
        }
    }
}
