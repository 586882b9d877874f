/*
 * Wraps one AnBiaoFormat value behind a plain get/set property with no checks.
 */
using CalroVo.Bizlogic.QingBiaoModel;

namespace CalroVo.AnBiao.Core.Model
{
	public class FormatInfoNew
	{
		private AnBiaoFormat _anbiaoformat;

		public AnBiaoFormat anbiaoformat
		{
			get
			{
				return this._anbiaoformat;
			}
			set
			{
				this._anbiaoformat = value;
			}
		}
	}
}
