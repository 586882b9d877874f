/*
 * Holds three string properties, each freely settable, with no validation.
 */
namespace CalroVo.Bizlogic.QingBiaoModel
{
	public class BDInfo
	{
		public string OrderNum
		{
			get;
			set;
		}

		public string BDName
		{
			get;
			set;
		}

		public string BDNo
		{
			get;
			set;
		}
	}
}
