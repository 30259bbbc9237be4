/*
 * Empty subclass; every property and CreateOrm come from TFrameResourceAuthDto.
 */
using System;
using Soldatix.Framework.Security.BLL.Proc;
using Soldatix.Framework.Security.DAL.Orm;

namespace Soldatix.Framework.Security.BLL.Model
{
	[Serializable]
	public class TFrameResourceAuthModel:TFrameResourceAuthDto
	{
	}
}
