/*
 * Before the base delayed-data setup runs, copies the sl_s4 amount of each Fyf row in ListQtxmEx
 * onto every gGcList entry whose Bh equals that row's sl_s1. The row's sl_s2 picks the target key.
 */
using System.Linq;
using System.Windows.Forms;
using System.Data;

namespace Alvorio.ImportMem
{
	public class Import_sd32:Import
	{
		DataBaseInterFace.DataCommon dcc;
		
		public Import_sd32()
                {
			dcc = new DataBaseInterFace.DataCommon();
		}
		protected override void InitDelayData(DataBaseInterFace.Model.XmData xm)
		{
			FixGcze12(xm);
			base.InitDelayData(xm);
		}
		private void FixGcze12(DataBaseInterFace.Model.XmData f)
		{
			foreach ( var g in f.xmdw.ListQtxmEx.Where(o => o.DataType== DataBaseInterFace.Model.EnumDataType.Fyf))
			{
				foreach(var n in f.gGcList)
				{
					// An existing sl_s8 or sl_s10 is never overwritten, so the first matching row
					// per category wins; rows with any other sl_s2 change nothing.
					if( g.DicData["sl_s1"] == n.Bh )
					{
                           
						if(g.DicData["sl_s2"] == "建安费")
						{
							if(!n.DicData.ContainsKey("sl_s8"))
							{
								n.DicData.Add("sl_s8",g.DicData["sl_s4"]);
							}
						}
						else if(g.DicData["sl_s2"] == "工程建设其他费用")
						{
							if (!n.DicData.ContainsKey("sl_s10"))
							{
								n.DicData.Add("sl_s10", g.DicData["sl_s4"]);
							}
						}
					}
				}

			}
		}

	}
}
