/*
 * Serializable role carrying only an identifier string, set once in the constructor.
 */
namespace Soldatix.Framework.Security
{
	using System;

	[Serializable]
	internal class Role
	{
		private string _id;

		public Role(string id)
		{
			this._id = id;
		}

		public string ID
		{
			get
			{
				return _id;
			}
		}
	}
}
