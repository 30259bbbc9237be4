/*
 * Checks a user ID and plain-text password against the stored password hash. On success it builds
 * a principal, wraps it in a UserToken and registers that token in TokenPool, which the token-only
 * Authenticate and DestroyToken then read from or remove from. The principal overload does the
 * real work. The string-token overload wraps it and hands back only principal.Token. Before the
 * user lookup, the current FlowBox is given a fixed placeholder token whenever it has none.
 */
using System;
using Soldatix.Framework.Security.BLL.Proc;
using Soldatix.Framework.Security.BLL.Model;
using Soldatix.Framework.Util;
using Soldatix.Framework.AppException;
using Soldatix.Framework.Constants.Enums;
using System.Security.Principal;

namespace Soldatix.Framework.Security
{
    /// <summary>
    /// 身份验证服务，主要完成用户登陆的逻辑
    /// </summary>
    public class AuthenticationProvider : MarshalByRefObject
    {
        #region 构造函数
        /// <summary>
        /// 身份验证服务，主要完成用户登陆的逻辑
        /// </summary>
        public AuthenticationProvider()
            : base()
        { 
        } 
        #endregion

        #region 外部方法

        #region Authenticate
        /// <summary>
        /// 身份验证
        /// <param name="userID">用户ID</param>
        /// <param name="password">密码（用户输入的密码未加密前）</param>        
        /// <param name="token">令牌（用于标识用户身份的字符串。）</param>
        /// </summary>
        public bool Authenticate(string userID, string password, out string token)
        {
            // Token stays null unless a principal was produced, and a principal is only produced
            // on success, so every failed attempt leaves the caller with null.
            token = null;
            ITelePrincipal principal;
            bool isSuccessful = Authenticate(userID, password, out principal);
            if (principal != null) token = principal.Token;
            return isSuccessful;
        }

        /// <summary>
        /// 身份验证
        /// <param name="userID">用户ID</param>
        /// <param name="password">密码（用户输入的密码未加密前）</param>        
        /// <param name="principal">身份主体</param>
        /// </summary>
        public bool Authenticate(string userID, string password, out ITelePrincipal principal)
        {
            principal = null;
            // Null input fails before any FlowBox or database work; empty strings are not rejected
            // here and go on to the lookup.
            if (userID == null || password == null) return false;

            FlowBox fb = FlowBox.GetFlowBox();
            if (fb == null) ExceptionHelper.GenException("没有初始化FlowBox！", ExceptionType.SysException);
            // A null, empty or whitespace-only FlowBox token is replaced by the placeholder from
            // GetVirtualTokenWithoutAuthentication, which also makes sure that placeholder is in
            // TokenPool.
            if (fb.Token == null || fb.Token.Trim() == "") fb.Token = GetVirtualTokenWithoutAuthentication();

            TFrameUserProc userP = new TFrameUserProc();
            TFrameUserModel user = userP.GetUserByID(userID);
            // An unknown user and a user with no stored password both return false, the same
            // result a wrong password gives.
            if (user == null || user.Password == null) return false;

            // The stored Password must have been produced by the same GetHashBytes, since the hash
            // of the input is compared with it directly.
            byte[] psd = CryptographyUtility.GetHashBytes(password);

            bool isSuccessful = CryptographyUtility.CompareBytes(user.Password, psd);

            if (isSuccessful)
            {
                IIdentity identity = new GenericIdentity(user.UserID, "Soldatix.Framework.Security");
                AuthorizationProvider authP = new AuthorizationProvider();
                principal = authP.GetPrincipal(identity);
                // The principal gets its token string and the FlowBox client name before the
                // UserToken is added to TokenPool, where Authenticate(string) later finds it by
                // that string.
                UserToken userToken = new UserToken(principal);
                principal.Token = userToken.Token;
                principal.ExtProperty = fb.ClientName;
                TokenPool.Add(userToken);
            }

            return isSuccessful;
        }
        #endregion

        #region Authenticate
        /// <summary>
        /// 令牌验证
        /// <param name="token">令牌（用于标识用户身份的字符串。）</param>
        /// </summary>
        public bool Authenticate(string token)
        {
            if (token == null) return false;
            // A token passes only if it is in TokenPool and its pooled entry has a principal; Has
            // is checked first so Get is only called for a key that is present.
            if (!TokenPool.Has(token)) return false;
            UserToken userToken = TokenPool.Get(token);           
            if (userToken.Principal == null) return false;
            return true;
        }
        #endregion

        #region DestroyToken
        /// <summary>
        /// 销毁令牌
        /// <param name="token">令牌（用于标识用户身份的字符串。）</param>
        /// </summary>
        public void DestroyToken(string token)
        {
            // Delegates to TokenPool, the same pool the Authenticate overloads add to and read
            // from.
            TokenPool.DestroyToken(token);
        }
        #endregion

        #region GetVirtualTokenWithoutAuthentication
        /// <summary>
        /// 获取一个虚假的令牌
        /// <returns>令牌（用于标识用户身份的字符串。）</returns>
        /// </summary>
        public string GetVirtualTokenWithoutAuthentication()
        {
            // The fixed placeholder string is added to the pool only when absent, with a null
            // second argument to UserToken, and the same string is returned on every call.
            if (!TokenPool.Has("VirtualTokenWithoutAuthentication")) TokenPool.Add(new UserToken("VirtualTokenWithoutAuthentication",null));
            return "VirtualTokenWithoutAuthentication";
        }
        #endregion

        #endregion
    }
}
