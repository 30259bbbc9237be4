/*
 * Keeps signed-in users' UserToken objects in a dedicated Enterprise Library cache, keyed by the
 * token string. Add stores a token with a sliding expiration taken from the current application's
 * security configuration. Get and Has look a token up, and DestroyToken removes it, after which
 * Get returns null and AuthorizationProvider denies that token.
 */
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;
using Soldatix.Framework.AppException;
using Soldatix.Framework.Configuration;
using Soldatix.Framework.Configuration.Security;
using Soldatix.Framework.Constants.Enums;
using Soldatix.Framework.Util;
namespace Soldatix.Framework.Security
{
    /// <summary>
    /// 本地Token池
    /// </summary>
    public class TokenPool
    {
        private static CacheManager _cacheManager = null;
        private static CacheManager cacheManager
        {
            get
            {
                // Created on first use from the cache manager named TokenPoolCacheManager, which
                // is separate from the default cache that holds resource tables.
                if (_cacheManager == null)
                    _cacheManager = CacheFactory.GetCacheManager("TokenPoolCacheManager");
                return _cacheManager;
            }
        }

        #region 公共方法

        /// <summary>
        /// 指定的令牌是否在已授权用户的队列中
        /// </summary>
        /// <param name="token">用户令牌</param>
        /// <returns>如果指定的令牌在已授权用户的队列中，则返回true，否则返回false</returns>
        public static bool Has(string token)
        {
            if (token == null)
                return false;

            return cacheManager.Contains(token);
        }

        #endregion

        #region 内部方法

        /// <summary>
        /// 添加已经授权的用户的用户标识到Token池
        /// </summary>
        /// <param name="token">用户访问令牌</param>
        internal static void Add(UserToken token)
        {
            FlowBox fb = FlowBox.GetFlowBox();
            // Both checks report through ExceptionHelper.GenException as system errors.
            if (fb == null || fb.AppID == null)
                ExceptionHelper.GenException("未初始化FlowBox！", ExceptionType.System);
            SecurityItem security = ConfigHelper.GetSecurityItem(fb.AppID);
            if (security == null)
                ExceptionHelper.GenException("安全配置节错误！", ExceptionType.System);
            // The online time window of the FlowBox application's security settings becomes a
            // sliding expiration, so a token that is not accessed for longer than that window
            // expires.
            SlidingTime sldTm = new SlidingTime(security.UserIsOnlineTimeWindow);
            cacheManager.Add(token.Token, token, CacheItemPriority.Normal, null, sldTm);
        }

        /// <summary>
        /// 获取Token
        /// </summary>
        /// <param name="token">Token字符串</param>
        /// <returns>UserToken</returns>
        internal static UserToken Get(string token)
        {
            // Returns null for a token that is unknown, expired or not stored as a UserToken.
            return cacheManager.GetData(token) as UserToken;
        }

        /// <summary>
        /// 注销token
        /// </summary>
        /// <param name="token">要注销的token字符串</param>
        internal static void DestroyToken(string token)
        {
            cacheManager.Remove(token);
        }

        #endregion
    }
}
