/*
 * For units whose Lb is 3, removes other-item rows with an empty Z.DJ whose Xmlb matches a fixed
 * label, and copies the first child's name into the "Z." key of each Zlje entry.
 */
using System.Collections.Generic;
using System.Linq;
using DataBaseInterFace.Model;
using System.Runtime.CompilerServices;

namespace Alvorio.ImportMem {
	/// <summary>
	/// 交安评价
	/// </summary>
	public class Import_jx32 : Import {

		private DataBaseInterFace.DataCommon MyDBCon = new DataBaseInterFace.DataCommon();

		/// <summary>
		/// 初始化Dwgc中的特殊数据
		/// </summary>
		/// <param name="gc"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void InitDelayData(Dwgc gc) {
			base.InitDelayData(gc);
			//删除其他项目中单价为0的数据
			DelZeroDJ(gc);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DelZeroDJ(Dwgc f) {
			if (f.Lb != 3)
				return;
			List<QingBiaoData> ListQtxm = f.ListQtxm;
			// ToList takes a snapshot, so removing from ListQtxm does not break the running
			// enumeration.
			foreach (QingBiaoData item in ListQtxm.Where(o => o.Xmlb == "管理系统预算软件" && string.IsNullOrEmpty(o.DicData["Z.DJ"])).ToList()) {
				ListQtxm.Remove(item);
			}
			foreach (QingBiaoData item in f.ListQtxmEx.Where(o => o.DataType == EnumDataType.Zlje)) {
				// The key becomes null when the entry has no children.
				item.DicData["Z."] = item.Children.FirstOrDefault()?.DicData["Z.MC"];
			}
		}
	}
}
