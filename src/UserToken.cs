/*
 * Pairs a principal with a token string and a creation time; equality compares only the token
 * strings.
 */
using System;
using Soldatix.Framework.Security.Helper;
namespace Soldatix.Framework.Security
{
	[ System.Serializable ]
	public class UserToken : IEquatable<UserToken>
	{
		private string _token;

		private ITelePrincipal _principal;

		private DateTime _create = DateTime.Now;

		public UserToken ( ITelePrincipal principal )
		{
			_principal = principal;
			_create = DateTime.Now;
            // New tokens are 32-hex-digit GUID strings from DAHelper.
            _token = DAHelper.GetNewGuid();
		}

        /// <summary>
        /// Uses the caller's token string as given instead of generating one.
        /// </summary>
        internal UserToken(string token, ITelePrincipal principal)
        {
            _principal = principal;
            _create = DateTime.Now;
            _token = token;
        }

		public string Token
		{
			get{ return _token; }
		}

		public ITelePrincipal Principal
		{
			get{ return _principal; }
		}

		public DateTime CreateTime
		{
			get{ return _create; }
		}

		#region IEquatable 部分

		/// <summary>
		/// 判断对象是否相等，主要是判断对象是否表示同一个token
		/// </summary>
		public bool Equals(UserToken other)
		{
			// Another token with a null string never matches, and if this token's string is null,
			// any non-null other string gives false.
			if ( other == null || other.Token == null )
				return false;

			return other.Token.Equals(_token);
		}
		#endregion
	}
}
