/*
 * Holds one T_FRAME_USERINROLE row of AppID, RoleID, UserID and four audit columns. CreateOrm
 * passes the values to TFrameUserInRoleOrm, and FetchValue on that orm writes loaded values back
 * into this object.
 */
using System;
using Soldatix.Framework.Base;
using Soldatix.Framework.Constants.Enums;
using Soldatix.Framework.DataAccess.DB;
using Soldatix.Framework.Security.BLL.Proc;
using Soldatix.Framework.Security.BLL.Model;
using Soldatix.Framework.Security.DAL.Dao;

namespace Soldatix.Framework.Security.DAL.Orm
{
	[Serializable]
    public class TFrameUserInRoleDto:BaseDto
	{
		#region declare fields
		
		private string _appID;
		private string _roleID;
		private string _userID;
		/// <summary>
		/// Non-nullable DateTime, so an unset date or a NULL column read back equals
		/// DateTime.MinValue.
		/// </summary>
		private DateTime _r_RECORD_CREATE_DATE;
		private string _r_RECORD_CREATE_USER;
		private DateTime _r_RECORD_UPDATE_DATE;
		private string _r_RECORD_UPDATE_USER;
		#endregion
			
		/// <summary>
		/// 创建Orm
		/// </summary>
		public TFrameUserInRoleOrm CreateOrm()
		{
            // Each call builds a fresh orm from current values, including NeedUpdateList flags.
            return new TFrameUserInRoleOrm(this);
		}
		
		#region fields' property
		
		public string AppID
		{
			get { return _appID;}
			set { _appID = value;}
		}

		public string RoleID
		{
			get { return _roleID;}
			set { _roleID = value;}
		}

		public string UserID
		{
			get { return _userID;}
			set { _userID = value;}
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
