/*
 * Holds one row of AppID, ResourceID, AuthID, a decimal AuthType and four audit columns, as plain
 * properties. CreateOrm hands the current values to TFrameResourceAuthOrm for the DAO layer.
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
    public class TFrameResourceAuthDto:BaseDto
	{
		#region declare fields
		
		private string _appID;
		private string _resourceID;
		private string _authID;
		/// <summary>
		/// AuthType is a decimal value type, so it reads as 0 when never set.
		/// </summary>
		private decimal _authType;
		/// <summary>
		/// The audit dates are also non-nullable and start at DateTime.MinValue.
		/// </summary>
		private DateTime _r_RECORD_CREATE_DATE;
		private string _r_RECORD_CREATE_USER;
		private DateTime _r_RECORD_UPDATE_DATE;
		private string _r_RECORD_UPDATE_USER;
		#endregion
			
		/// <summary>
		/// 创建Orm
		/// </summary>
		public TFrameResourceAuthOrm CreateOrm()
		{
            // A new orm is built from the values at call time, so edits made afterwards are not in
            // it.
            return new TFrameResourceAuthOrm(this);
		}
		
		#region fields' property
		
		public string AppID
		{
			get { return _appID;}
			set { _appID = value;}
		}

		public string ResourceID
		{
			get { return _resourceID;}
			set { _resourceID = value;}
		}

		public string AuthID
		{
			get { return _authID;}
			set { _authID = value;}
		}

		public decimal AuthType
		{
			get { return _authType;}
			set { _authType = value;}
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
