using System;
using Soldatix.Framework.Security.DAL.Orm;

namespace Soldatix.Framework.Security.BLL.Model
{
	/// <summary>
	/// Business-layer name for the user record; it adds nothing to the DTO.
	/// </summary>
	[Serializable]
	public class TFrameUserModel:TFrameUserDto
	{
	}
}
