/*
 * Carries six string fields for one entry, which Sites collects in its nodes list. The setters do
 * no parsing or checking, so values such as isrengong and checkresult keep whatever text callers
 * assign, and unset ones stay null.
 */
namespace CalroVo.AnBiao.Core.Model
{
	public class Nodes
	{
		private string _nodecode;

		private string _nodename;

		private string _nodevalue;

		private string _isrengong;

		private string _checkresult;

		private string _wordName;

		public string nodecode
		{
			get
			{
				return this._nodecode;
			}
			set
			{
				this._nodecode = value;
			}
		}

		public string nodename
		{
			get
			{
				return this._nodename;
			}
			set
			{
				this._nodename = value;
			}
		}

		public string nodevalue
		{
			get
			{
				return this._nodevalue;
			}
			set
			{
				this._nodevalue = value;
			}
		}

		public string isrengong
		{
			get
			{
				return this._isrengong;
			}
			set
			{
				this._isrengong = value;
			}
		}

		public string checkresult
		{
			get
			{
				return this._checkresult;
			}
			set
			{
				this._checkresult = value;
			}
		}

		/// <summary>
		/// Unlike the other five properties, this name starts with a capital letter.
		/// </summary>
		public string WordName
		{
			get
			{
				return this._wordName;
			}
			set
			{
				this._wordName = value;
			}
		}
	}
}
