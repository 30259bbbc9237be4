/*
 * Static entry point for sign-in, permission checks and sign-off. Every call creates a new
 * AuthenticationProvider or AuthorizationProvider and forwards to it. The principal-based
 * Authorize keeps per-principal answers in AuthedResources, so only the first check of a resource
 * goes through the token path.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Security.Permissions;

namespace Soldatix.Framework.Security
{
    public class SecurityHelper
    {
        /// <summary>
        /// Private constructor: the class is used only through its static members.
        /// </summary>
        private SecurityHelper()
        { }

        /// <summary>
        /// 用户认证
        /// </summary>
        /// <param name="userid">用户ID</param>
        /// <param name="password">密码</param>
        /// <param name="token">返回操作Token</param>
        /// <returns>是否认证通过</returns>
        public static bool Authenticate(string userid, string password, out string token)
        {
            AuthenticationProvider hd = new AuthenticationProvider();
            return hd.Authenticate(userid, password, out token);
        }

        /// <summary>
        /// 用户认证
        /// </summary>
        /// <param name="userid">用户ID</param>
        /// <param name="password">密码</param>
        /// <param name="principal">返回操作principal</param>
        /// <returns>是否认证通过</returns>
        public static bool Authenticate(string userid, string password, out ITelePrincipal principal)
        {
            AuthenticationProvider hd = new AuthenticationProvider();
            return hd.Authenticate(userid, password, out principal);
        }

        /// <summary>
        /// 用户授权
        /// </summary>
        /// <param name="token">Token</param>
        /// <param name="resource">被授权的资源ID(区分大小写)。</param>
        /// <returns>是否授权通过</returns>
        public static bool Authorize(string token, string resource)
        {
            // A null token or resource is refused without contacting the provider.
            if (token == null || resource == null) return false;
            AuthorizationProvider ap = new AuthorizationProvider();
            return ap.Authorize(token, resource);
        }

        /// <summary>
        /// 用户授权
        /// </summary>
        /// <param name="principal">ITelePrincipal</param>
        /// <param name="resource">被授权的资源ID(区分大小写)。</param>
        /// <returns>是否授权通过</returns>
        public static bool Authorize(ITelePrincipal principal, string resource)
        {
            if (principal == null || resource == null) return false;
            // Both granted and refused answers are cached, keyed by the exact resource string,
            // since Hashtable compares keys with Equals. A later permission change is not seen by
            // this principal.
            if (principal.AuthedResources.Contains(resource))
                return (bool)principal.AuthedResources[resource];
            // A principal without a token gets false, and that answer is not cached.
            if (principal.Token == null) return false;
            bool ret = Authorize(principal.Token,resource);
            // Add cannot collide here because the Contains check above returned false.
            principal.AuthedResources.Add(resource,ret);
            return ret;
        }

        /// <summary>
        /// 注销用户
        /// </summary>
        /// <param name="token">Token</param>
        public static void Logoff(string token)
        {
            // Null, empty or whitespace-only tokens are ignored, so nothing is sent to
            // DestroyToken.
            if (token == null || token.Trim().Length == 0) return;
            AuthenticationProvider hd = new AuthenticationProvider();
            hd.DestroyToken(token);
        }

        /// <summary>
        /// 注销用户
        /// </summary>
        /// <param name="principal">ITelePrincipal</param>
        public static void Logoff(ITelePrincipal principal)
        {
            // Destroys the token through the string overload; the principal's Token and
            // AuthedResources are not changed.
            Logoff(principal.Token);
        }

        /// <summary>
        /// 没有认证获取虚拟Token
        /// </summary>
        public static string GetVirtualTokenWithoutAuthentication()
        {
            AuthenticationProvider ap = new AuthenticationProvider();
            // No user ID or password is taken, and the provider alone decides the returned token.
            return ap.GetVirtualTokenWithoutAuthentication();
        }

        /// <summary>
        /// 获取页面资源列表
        /// </summary>
        public static List<string> GetPageResources()
        {
            AuthorizationProvider ap = new AuthorizationProvider();
            return ap.GetPageResources();
        }

        /// <summary>
        /// 通过父亲页面获取内部资源列表
        /// </summary>
        public static List<string> GetInnerResources(string page)
        {
            AuthorizationProvider ap = new AuthorizationProvider();
            // The page string is passed unchanged to the provider.
            return ap.GetInnerResources(page);
        }
    }
}
