/*
 * After the base delayed-data setup, gives each child of every QingDan item in ListFbfx and
 * ListCsxm (joined with Union, so duplicates count once) a 设置编号 value.
 */
using System.Linq;
using System.Windows.Forms;
using System.Data;

namespace Alvorio.ImportMem
{
	public class Import_gzsl31:Import
	{
		DataBaseInterFace.DataCommon dcc;

		public Import_gzsl31()
		{
			dcc = new DataBaseInterFace.DataCommon();
		}
		protected override void InitDelayData(DataBaseInterFace.Model.Dwgc gc)
		{
			base.InitDelayData(gc);
			FixHb14(gc);
		}
		private void FixHb14( DataBaseInterFace.Model.Dwgc f)
		{
			int i = 1;
			foreach (var g in f.ListFbfx.Union(f.ListCsxm).Where(s=> s.DataType == DataBaseInterFace.Model.EnumDataType.QingDan))
			{
                // The counter restarts for each item, so its children get sl1_, sl2_ and so on in
                // order; a child that already has 设置编号 keeps it and uses no number.
                i = 1;
				foreach (var h in  g.Children)
				{
					if (!h.DicData.ContainsKey("设置编号"))
					{
						h.DicData.Add("设置编号", "sl" + i++ + "_");
					}
				}
			}
		}

	}
}
