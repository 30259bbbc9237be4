/*
 * Hands out the two data access objects for a connection string: a per-statement access object and
 * a transaction object. Each call returns a new instance.
 */
namespace Soldatix.Framework.DataAccess.DB
{
    /// <summary>
    /// 数据库访问工厂
    /// </summary>
    public static class OleDbAccessFactory
    {
        /// <summary>
        /// 每条语句使用自己的连接
        /// </summary>
        public static IOleDbAccess GetOleDbAccess(string connectionString)
        {
            return new OleDbAccess(connectionString);
        }

        /// <summary>
        /// 打开连接并开始事务
        /// </summary>
        public static ITrans GetOleDbTrans(string connectionString)
        {
            return new OleDbTrans(connectionString);
        }
    }
}
