/*
 * Holds one user row as plain properties, and CreateOrm wraps the object in a TFrameUserOrm for
 * the DAO calls. The demo host fills UserID, UserName, Password and IsValid, and leaves the rest
 * at their defaults.
 */
using System;
using Soldatix.Framework.Base;

namespace Soldatix.Framework.Security.DAL.Orm
{
	/// <summary>
	/// Plain fields for one T_FRAME_USER row; Password holds the hash of the password, never the
	/// plain text.
	/// </summary>
	[Serializable]
    public class TFrameUserDto:BaseDto
	{
		#region declare fields
		
		private string _userID;
		private string _userName;
		/// <summary>
		/// Filled from CryptographyUtility.GetHashBytes in the demo data.
		/// </summary>
		private byte[] _password;
		private string _employeeID;
		private string _userDesc;
		/// <summary>
		/// A false value marks a user who cannot log in, as user li does in the demo data.
		/// </summary>
		private bool _isValid;
		/// <summary>
		/// DateTime is a value type, so an unset audit date reads as DateTime.MinValue, not null.
		/// </summary>
		private DateTime _r_RECORD_CREATE_DATE;
		private string _r_RECORD_CREATE_USER;
		private DateTime _r_RECORD_UPDATE_DATE;
		private string _r_RECORD_UPDATE_USER;
		#endregion
			
		/// <summary>
		/// 创建Orm
		/// </summary>
		public TFrameUserOrm CreateOrm()
		{
            // Gives the DAO a table mapping built from this object; InsertItem and SelectItem take
            // that mapping, not the DTO.
            return new TFrameUserOrm(this);
		}
		
		#region fields' property
		
		public string UserID
		{
			get { return _userID;}
			set { _userID = value;}
		}

		public string UserName
		{
			get { return _userName;}
			set { _userName = value;}
		}

		public byte[] Password
		{
			get { return _password;}
			set { _password = value;}
		}

		public string EmployeeID
		{
			get { return _employeeID;}
			set { _employeeID = value;}
		}

		public string UserDesc
		{
			get { return _userDesc;}
			set { _userDesc = value;}
		}

		public bool IsValid
		{
			get { return _isValid;}
			set { _isValid = value;}
		}

		public DateTime R_RECORD_CREATE_DATE
		{
			get { return _r_RECORD_CREATE_DATE;}
			set { _r_RECORD_CREATE_DATE = value;}
		}

		public string R_RECORD_CREATE_USER
		{
			get { return _r_RECORD_CREATE_USER;}
			set { _r_RECORD_CREATE_USER = value;}
		}

		public DateTime R_RECORD_UPDATE_DATE
		{
			get { return _r_RECORD_UPDATE_DATE;}
			set { _r_RECORD_UPDATE_DATE = value;}
		}

		public string R_RECORD_UPDATE_USER
		{
			get { return _r_RECORD_UPDATE_USER;}
			set { _r_RECORD_UPDATE_USER = value;}
		}
		#endregion

	}
}
