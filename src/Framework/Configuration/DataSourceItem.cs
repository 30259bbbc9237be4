/*
 * Wraps one connection string, already expanded by ConfigHelper.
 */
namespace Soldatix.Framework.Configuration
{
    /// <summary>
    /// 一个数据源
    /// </summary>
    public class DataSourceItem
    {
        public DataSourceItem(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; }
    }
}
