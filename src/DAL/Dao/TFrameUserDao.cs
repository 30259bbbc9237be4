/*
 * Loads user rows as TFrameUserModel objects through the OleDb access object from DAHelper.
 */
using System;
using System.Collections.Generic;
using Soldatix.Framework.Security.DAL.Dao;
using Soldatix.Framework.Base;
using Soldatix.Framework.Security.DAL.Orm;
using System.Data.OleDb;
using Soldatix.Framework.AppException;
using Soldatix.Framework.Security.BLL.Model;
using Soldatix.Framework.Security.Helper;
using Soldatix.Framework.DataAccess.DB;

namespace Soldatix.Framework.Security.DAL.Dao
{
	public class TFrameUserDao : OleDbBaseDao
	{
		public TFrameUserDao() : base(DAHelper.GetOleDbAccess())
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

        public List<TFrameUserModel> GetList(string sql)
		{
			OleDbItem di = new OleDbItem(sql);
			return GetList(di);
		}

        public List<TFrameUserModel> GetList(OleDbItem sql)
		{
			if(sql == null)
				sql = new OleDbItem();
			// A condition body gains " WHERE " only when present and is then placed after the
			// generated SELECT, so "APPID = ?" becomes SELECT ... WHERE APPID = ?. The passed
			// item's Text is rewritten in place.
			if(sql.Text.Length > 0)
				sql.Text = " WHERE " + sql.Text;
			List<TFrameUserModel> list = null;
			try
			{
				list = new List<TFrameUserModel>();
                TFrameUserOrm orm = new TFrameUserOrm();
				sql.Text = GetSelectStatement(orm)+sql.Text;
				using(OleDbDataReader reader =  base.OleDbAccess.GetReader(sql))
				{
					while(reader.Read())
					{
						// One orm is reused for every row. Each column overwrites its value by
						// name before a fresh model is filled from it.
						for(int i = 0; i < reader.FieldCount; i++)
							orm.SetValue(reader.GetName(i),reader.GetValue(i));
						TFrameUserModel dto = new TFrameUserModel();
						dto = (TFrameUserModel)orm.FetchValue(dto);
						list.Add(dto);
					}
					reader.Close();
				}
			}
			catch(System.Exception e)
			{
			    // Any failure is rethrown as SysException carrying only the original message.
			    throw new SysException(e.Message);
			}
			return list;

		}
	}
}
