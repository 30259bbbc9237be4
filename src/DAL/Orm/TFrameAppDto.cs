/*
 * Holds one T_FRAME_APP row as plain properties. CreateOrm hands it to TFrameAppOrm, which copies
 * the values into named columns for the DAO. FetchValue on that orm writes loaded values back.
 */
using System;
using Soldatix.Framework.Base;
using Soldatix.Framework.Constants.Enums;
using Soldatix.Framework.Security.BLL.Proc;
using Soldatix.Framework.Security.BLL.Model;
using Soldatix.Framework.Security.DAL.Dao;

namespace Soldatix.Framework.Security.DAL.Orm
{
	[Serializable]
    public class TFrameAppDto:BaseDto
	{
		#region declare fields
		
		private string _appID;
		private string _appName;
		private string _appDesc;
		/// <summary>
		/// Audit dates are non-nullable DateTime, so an unset date, or a NULL column read back,
		/// holds DateTime.MinValue.
		/// </summary>
		private DateTime _r_RECORD_CREATE_DATE;
		private string _r_RECORD_CREATE_USER;
		private DateTime _r_RECORD_UPDATE_DATE;
		private string _r_RECORD_UPDATE_USER;
		#endregion
			
		/// <summary>
		/// 创建Orm
		/// </summary>
		public TFrameAppOrm CreateOrm()
		{
            // Each call builds a new orm from the current values, so later property changes need
            // another CreateOrm.
            return new TFrameAppOrm(this);
		}
		
		#region fields' property
		
		public string AppID
		{
			get { return _appID;}
			set { _appID = value;}
		}

		public string AppName
		{
			get { return _appName;}
			set { _appName = value;}
		}

		public string AppDesc
		{
			get { return _appDesc;}
			set { _appDesc = value;}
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
