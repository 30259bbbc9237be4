/*
 * Serializable organisation node keeping an identifier and an optional parent link, so nodes chain
 * upward toward a root.
 */
namespace Soldatix.Framework.Security
{
	using System;

	[Serializable]
	internal class Org
	{
		private Org _parent;
		private string _id;

		public Org(Org parent, string id)
		{
			this._parent = parent;
			this._id = id;
		}

		public Org Parent
		{
			get
			{
				return this._parent;
			}
		}

		public string ID
		{
			get
			{
				return this._id;
			}
		}

		/// <summary>
		/// Matches its own id or recurses through parents, and a null id on either side stops the
		/// walk with false.
		/// </summary>
		public bool IsIn(string id)
		{
			if (this._id == null || id == null) return false;
			else if (this._id == id) return true;
			else return this._parent != null && this._parent.IsIn(id);
		}
	}
}
