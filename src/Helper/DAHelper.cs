/*
 * Static helpers that resolve a connection string from configuration, either the default data
 * source or one chosen by key. They return a data-access object or a transaction object built from
 * it, and they also produce new identifier strings.
 */
using System;

using Soldatix.Framework.Configuration;
using Soldatix.Framework.DataAccess.DB;

namespace Soldatix.Framework.Security.Helper
{
    public class DAHelper
    {
        /// <summary>
        /// The private constructor keeps the class from being instantiated; all members are static.
        /// </summary>
        private DAHelper() { }

        public static IOleDbAccess GetOleDbAccess()
        {
            return OleDbAccessFactory.GetOleDbAccess(ConfigHelper.GetDataSource().ConnectionString);
        }

        public static IOleDbAccess GetOleDbAccess(string key)
        {
            return OleDbAccessFactory.GetOleDbAccess(ConfigHelper.GetDataSource(key).ConnectionString);
        }

        public static ITrans GetOleDbTrans()
        {
            return OleDbAccessFactory.GetOleDbTrans(ConfigHelper.GetDataSource().ConnectionString);
        }

        public static ITrans GetOleDbTrans(string key)
        {
            return OleDbAccessFactory.GetOleDbTrans(ConfigHelper.GetDataSource(key).ConnectionString);
        }

        /// <summary>
        /// Format "N" gives 32 hex digits without hyphens; on any exception the method returns
        /// null.
        /// </summary>
        public static string GetNewGuid()
        {
            string str;
            try
            {
                str = Guid.NewGuid().ToString("N");
            }
            catch
            {
                str = null;
            }
            return str;
        }
    }
}
