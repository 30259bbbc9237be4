/*
 * Reads Soldatix.Framework.config from the program's base directory. The file is loaded once, on
 * first use. Data sources are found by key, with |DataDirectory| expanded in the connection
 * string. An application's security section is turned into a SecurityItem. ProcNeedAuthorization
 * can be overridden in memory by the host.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Soldatix.Framework.Configuration.Security;

namespace Soldatix.Framework.Configuration
{
    /// <summary>
    /// 读取运行程序所在目录下的设置文件Soldatix.Framework.config
    /// </summary>
    public static class ConfigHelper
    {
        private const string FileName = "Soldatix.Framework.config";

        /// <summary>
        /// Lazy loads the file on the first access only, with thread-safe initialization by
        /// default; a missing file throws at that first access.
        /// </summary>
        private static readonly Lazy<XElement> _config = new Lazy<XElement>(
            () => XElement.Load(Path.Combine(AppContext.BaseDirectory, FileName)));
        /// <summary>
        /// Null means the host has not overridden the value, so the config file's value is used.
        /// </summary>
        private static bool? _procNeedAuthorization;

        /// <summary>
        /// 默认数据源
        /// </summary>
        public static DataSourceItem GetDataSource()
        {
            // The default attribute of dataSources holds the key of the data source to use.
            return GetDataSource((string)_config.Value.Element("dataSources").Attribute("default"));
        }

        /// <summary>
        /// 指定的数据源，没有时返回null；连接字符串中的|DataDirectory|换成AppDomain的DataDirectory，
        /// 未设置时为运行程序所在目录
        /// </summary>
        public static DataSourceItem GetDataSource(string key)
        {
            XElement source = _config.Value.Element("dataSources").Elements("dataSource")
                .FirstOrDefault(e => (string)e.Attribute("key") == key);
            if (source == null)
                return null;
            // For example, "|DataDirectory|x.db" becomes the DataDirectory set on the AppDomain
            // followed by x.db, or the base directory when none is set.
            string dataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppContext.BaseDirectory;
            return new DataSourceItem(((string)source.Attribute("connectionString")).Replace("|DataDirectory|", dataDirectory));
        }

        /// <summary>
        /// 应用程序的安全配置，没有时返回null
        /// </summary>
        public static SecurityItem GetSecurityItem(string appId)
        {
            XElement security = _config.Value.Element("applications").Elements("application")
                .Where(e => (string)e.Attribute("id") == appId).Elements("security").FirstOrDefault();
            return security == null ? null
                : new SecurityItem(TimeSpan.Parse((string)security.Attribute("userIsOnlineTimeWindow")));
        }

        /// <summary>
        /// 业务对象是否要求认证；默认取设置文件的值，宿主可以改写
        /// </summary>
        public static bool ProcNeedAuthorization
        {
            // Reads the procNeedAuthorization element as a bool each time it is asked, until a
            // value has been set.
            get { return _procNeedAuthorization ?? (bool)_config.Value.Element("procNeedAuthorization"); }
            set { _procNeedAuthorization = value; }
        }
    }
}
