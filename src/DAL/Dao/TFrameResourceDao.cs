/*
 * Loads resource rows as TFrameResourceModel objects over the shared OleDb access from DAHelper.
 * The string overload of GetList wraps its text and defers to the OleDbItem overload. That
 * overload completes the statement with WHERE and the select statement from TFrameResourceOrm,
 * then converts each row through that ORM into a new model.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;

using Soldatix.Framework.Base;
using Soldatix.Framework.AppException;
using Soldatix.Framework.Util;
using Soldatix.Framework.DataAccess.DB;
using Soldatix.Framework.Security.DAL.Orm;
using Soldatix.Framework.Security.BLL.Model;
using Soldatix.Framework.Security.Helper;

namespace Soldatix.Framework.Security.DAL.Dao
{
    /// <summary>
    /// [功能描述]
    /// TFrameResourceDao的OleDb实现
    /// </summary>
    public class TFrameResourceDao : OleDbBaseDao
    {
        public TFrameResourceDao()
            : base(DAHelper.GetOleDbAccess())
        {

        }
        /// <summary>
        /// 获取分页列表
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public PageModel GetPageList(PageModel page, string sql)
        {
            return null;
        }
        /// <summary>
        /// 获取分页列表
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public PageModel GetPageList(PageModel page, OleDbItem sql)
        {

            return null;
        }
        public List<TFrameResourceModel> GetList(string sql)
        {
            OleDbItem par = new OleDbItem(sql);
            return GetList(par);
        }
        public List<TFrameResourceModel> GetList(OleDbItem sql)
        {
            if (sql == null)
                sql = new OleDbItem();
            // Condition text is optional: empty text reads the whole table, while text such as
            // "ResourceID=?" is turned into " WHERE ResourceID=?" behind the select statement. The
            // item passed in is rewritten in place.
            if (sql.Text.Length > 0)
                sql.Text = " WHERE " + sql.Text;
            List<TFrameResourceModel> list = null;

            try
            {
                list = new List<TFrameResourceModel>();
                TFrameResourceOrm orm = new TFrameResourceOrm();
                sql.Text = GetSelectStatement(orm) + sql.Text;
                using (OleDbDataReader dr = OleDbAccess.GetReader(sql))
                {
                    while (dr.Read())
                    {
                        // Every column of the current row is written into the shared orm under its
                        // reader name, and FetchValue then copies the values into a new model for
                        // the list.
                        for (int i = 0; i < dr.FieldCount; i++)
                            orm.SetValue(dr.GetName(i), dr.GetValue(i));
                        TFrameResourceModel dto = new TFrameResourceModel();
                        dto = orm.FetchValue(dto) as TFrameResourceModel;
                        list.Add(dto);
                    }
                    dr.Close();
                }
            }
            catch (System.Exception ex)
            {
                // Errors surface as SysException built from the original exception's message
                // alone.
                throw new SysException(ex.Message);
            }
            return list;
        }
    }
}
