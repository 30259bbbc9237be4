/*
 * Holds one application's security settings; its only setting is the online time window.
 */
using System;

namespace Soldatix.Framework.Configuration.Security
{
    /// <summary>
    /// 一个应用程序的安全配置
    /// </summary>
    public class SecurityItem
    {
        public SecurityItem(TimeSpan userIsOnlineTimeWindow)
        {
            UserIsOnlineTimeWindow = userIsOnlineTimeWindow;
        }

        /// <summary>
        /// 用户在线时间窗口：令牌在这段时间内未被使用即失效
        /// </summary>
        public TimeSpan UserIsOnlineTimeWindow { get; }
    }
}
