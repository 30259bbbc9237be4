using System.Data.OleDb;

namespace Soldatix.Framework.DataAccess.DB
{
    /// <summary>
    /// 数据库访问接口
    /// </summary>
    public interface IOleDbAccess
    {
        /// <summary>
        /// 执行查询，返回的读取器关闭时释放其连接
        /// </summary>
        OleDbDataReader GetReader(OleDbItem item);

        /// <summary>
        /// 返回第一行第一列，SQL的NULL为DBNull
        /// </summary>
        object GetScalar(OleDbItem item);

        /// <summary>
        /// 执行语句，返回受影响的行数
        /// </summary>
        int Execute(OleDbItem item);
    }
}
