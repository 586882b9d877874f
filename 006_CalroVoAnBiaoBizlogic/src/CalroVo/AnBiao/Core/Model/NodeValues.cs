/*
 * Groups three strings, keyname, kvalue and kvunit, into one record; each property stores and
 * returns its value unchanged, so an unset one reads null.
 */
namespace CalroVo.AnBiao.Core.Model
{
	public class NodeValues
	{
		private string _keyname;

		private string _kvalue;

		private string _kvunit;

		public string keyname
		{
			get
			{
				return this._keyname;
			}
			set
			{
				this._keyname = value;
			}
		}

		public string kvalue
		{
			get
			{
				return this._kvalue;
			}
			set
			{
				this._kvalue = value;
			}
		}

		public string kvunit
		{
			get
			{
				return this._kvunit;
			}
			set
			{
				this._kvunit = value;
			}
		}
	}
}
