/*
 * Data access for the application table, built on OleDbBaseDao with the access object from
 * Helper.DAHelper. GetList prefixes an optional filter with WHERE and puts the SELECT produced
 * from a TFrameAppOrm in front of it. It then reads every row into that one ORM and copies each
 * row into its own TFrameAppModel. Both paging overloads return null.
 */
using System;
using System.Collections.Generic;
using Soldatix.Framework.Base;
using Soldatix.Framework.Security.DAL.Orm;
using Soldatix.Framework.DataAccess.DB;
using System.Data.OleDb;
using Soldatix.Framework.AppException;
using Soldatix.Framework.Constants.Enums;
using Soldatix.Framework.Security.BLL.Model;

namespace Soldatix.Framework.Security.DAL.Dao
{
	/// <summary>
	/// 数据库表操作类，数据库的SELECT、INSERT、UPDATE、DELETE(增加行为 对应 插入操作，删除行为 对应 删除操作)
	/// </summary>
	public class TFrameAppDao : OleDbBaseDao
	{
		#region 构造函数
        /// <summary>
		/// 数据库表操作类
		/// </summary>
        public TFrameAppDao() : base(Helper.DAHelper.GetOleDbAccess()) { }
		#endregion

        #region 公有方法

        #region GetPageList
        /// <summary>
		/// 根据指定的sql查询，进行分页处理
        /// <param name="page">页面对象</param>
        /// <param name="sql">查询条件</param>
		/// </summary>
		public PageModel GetPageList(PageModel page, String sql)
		{
			return null;
		}

        /// <summary>
		/// 根据指定的sql查询，进行分页处理
        /// <param name="page">页面对象</param>
        /// <param name="sql">查询条件</param>
		/// </summary>
		public PageModel GetPageList(PageModel page, OleDbItem sql)
		{
			return null;
		}
		#endregion

        #region GetList
        /// <summary>
        /// 根据指定的sql查询，返回查询结果。
        /// <param name="sql">查询条件</param>
        /// </summary>
        public List<TFrameAppModel> GetList(String sql)
        {
            OleDbItem item = new OleDbItem(sql);

            return this.GetList(item);
        }

		/// <summary>
		/// 根据指定的sql查询，返回查询结果。
        /// <param name="sql">查询条件</param>
		/// </summary>
        public List<TFrameAppModel> GetList(OleDbItem sql)
		{
            // A null item is replaced with an empty one. Otherwise the caller's item is changed in
            // place, and its Text ends up holding the full SELECT statement.
            if (sql == null) sql = new OleDbItem();

            //创建SQL的WHERE子句
            if (sql.Text.Length > 0) sql.Text = " WHERE " + sql.Text;

            List<TFrameAppModel> models = null;

            try
            {
                models = new List<TFrameAppModel>();

                TFrameAppOrm orm = new TFrameAppOrm();
                // For example, filter "AppID = ?" first becomes " WHERE AppID = ?" and then
                // follows the text from GetSelectStatement.
                sql.Text = this.GetSelectStatement(orm) + sql.Text;
                using (OleDbDataReader reader = this.OleDbAccess.GetReader(sql))
                {
                    while (reader.Read())
                    {
                        // One ORM instance is reused for all rows. Each column of the current row
                        // is set on it by name, then FetchValue fills a newly created model, which
                        // is added to the list.
                        for (int i = 0; i < reader.FieldCount; i++) orm.SetValue(reader.GetName(i), reader.GetValue(i));

                        TFrameAppModel model = new TFrameAppModel();
                        model = orm.FetchValue(model) as TFrameAppModel;

                        models.Add(model);
                    }

                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                // Any failure, from building the statement to reading rows, is rethrown as
                // SysException carrying only the original message.
                throw new SysException(ex.Message);
            }

            return models;
		}
        #endregion

        #endregion
	}
}
