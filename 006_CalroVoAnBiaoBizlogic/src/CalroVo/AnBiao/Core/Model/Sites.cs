/*
 * Pairs a sitename string with a list of Nodes; the list stays null until set, and the getter
 * returns that same instance.
 */
using System.Collections.Generic;

namespace CalroVo.AnBiao.Core.Model
{
	public class Sites
	{
		private string _sitename;

		private List<Nodes> _nodes;

		public string sitename
		{
			get
			{
				return this._sitename;
			}
			set
			{
				this._sitename = value;
			}
		}

		public List<Nodes> nodes
		{
			get
			{
				return this._nodes;
			}
			set
			{
				this._nodes = value;
			}
		}
	}
}
