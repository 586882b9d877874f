/*
 * Adds computed totals to imported data in three steps. Before the base project initialization,
 * tender info keys are copied into the project unit's data, with a "Zt" prefix when the key
 * already exists. After each unit's base initialization, SetRCJHJ sums resource totals for each
 * top-level item of ListFbfx and ListCsxm. DealWJB then walks each item's subtree to record scaled
 * resource quantities, item totals and a CalcParentLb marker on the root. Every Calc key is
 * written only when it is absent, so the first value written is kept.
 */
using System.Collections.Generic;
using System.Linq;
using DataBaseInterFace.Model;
using System.Runtime.CompilerServices;

namespace Alvorio.ImportMem {
	/// <summary>
	/// 湘西招投标
	/// </summary>
	public class Import_sx20 : Import {

		/// <summary>
		/// 将招投标信息复制到项目单位数据中
		/// </summary>
		/// <param name="xm"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void InitDelayData(XmData xm) {
			// Copies run before the base initialization rather than after it.
			SetRCJToDwgc(xm);
			base.InitDelayData(xm);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetRCJToDwgc(XmData f) {
			foreach (string key in f.Ztbxx.DicData.Keys) {
				if (!f.xmdw.DicData.ContainsKey(key)) {
					f.xmdw.DicData.Add(key, f.Ztbxx.DicData[key]);
				}
				else {
					f.xmdw.DicData.Add("Zt" + key, f.Ztbxx.DicData[key]);
				}
			}
		}

		/// <summary>
		/// 初始化Dwgc中的特殊数据
		/// </summary>
		/// <param name="gc"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void InitDelayData(Dwgc gc) {
			base.InitDelayData(gc);
			//计算清单人材机的合计
			SetRCJHJ(gc);
			//处理文件包
			DealWJB(gc);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetRCJHJ(Dwgc f) {
			List<QingBiaoData> List = new List<QingBiaoData>();
			// Only items without a parent are totalled; nested items are reached through
			// GetListQD.
			foreach (QingBiaoData item in f.ListFbfx.Where(o => o.Parent == null).Union(f.ListCsxm.Where(o => o.Parent == null))) {
				decimal zzjzrhj = 0;
				decimal qtfyhj = 0;
				if (item.DataType == EnumDataType.QingDan) {
					if (item.ListRcj.Count == 0) {
						// A QingDan with no resources adds its own Hj, without multiplying by Sl.
						qtfyhj += item.Hj;
					}
					foreach (QingBiaoData crj in item.ListRcj) {
						if (crj.Lb == "1") {
							// Resources with Lb "1" go to one total and all others to the second.
							// For example, Sl 2 with Hj 10 (Lb "1") and Hj 5 gives 20 and 10, and
							// CalcRCJHJ is 30.
							zzjzrhj += crj.Hj * item.Sl;
						}
						else {
							qtfyhj += crj.Hj * item.Sl;
						}
					}
				}
				else {
					List.Clear();
					// The list is reused, so it is cleared for each non-QingDan item.
					GetListQD(item, List);
					foreach (QingBiaoData qd in List) {
						if (qd.ListRcj.Count == 0) {
							qtfyhj += qd.Hj;
						}
						foreach (QingBiaoData crj in qd.ListRcj) {
							if (crj.Lb == "1") {
								zzjzrhj += crj.Hj * qd.Sl;
							}
							else {
								qtfyhj += crj.Hj * qd.Sl;
							}
						}
					}
				}
				if (!item.DicData.ContainsKey("CalcZZJZRHJ")) {
					item.DicData.Add("CalcZZJZRHJ", zzjzrhj.ToString());
				}
				if (!item.DicData.ContainsKey("CalcFZJZRHJ")) {
					item.DicData.Add("CalcFZJZRHJ", qtfyhj.ToString());
				}
				if (!item.DicData.ContainsKey("CalcRCJHJ")) {
					item.DicData.Add("CalcRCJHJ", (zzjzrhj + qtfyhj).ToString());
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void GetListQD(QingBiaoData f, List<QingBiaoData> m) {
			// Collects QingDan descendants at any depth, but does not look inside a QingDan's own
			// children.
			foreach (QingBiaoData clu in f.Children) {
				if (clu.DataType == EnumDataType.QingDan) {
					m.Add(clu);
				}
				else {
					GetListQD(clu, m);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DealWJB(Dwgc f) {
			foreach (QingBiaoData item in f.ListFbfx.Union(f.ListCsxm)) {
				// Each item is passed as both the root that receives CalcParentLb and the node
				// where the walk starts.
				SetRCJParentSL(item, item);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetRCJParentSL(QingBiaoData f, QingBiaoData m) {
			if (m.DataType == EnumDataType.QingDan) {
			    decimal zzjzr = 0;
			    decimal total = 0;
				foreach (QingBiaoData rc in m.ListRcj) {
					if (rc.Lb != "1") {
						// Only non-"1" resources add to total; with Sl 3 and Hj 4 and 6, total is
						// 10 and zzjzr 30.
						total += rc.Hj;
						zzjzr = total * m.Sl;
                    }
                    else
                    {
                        if (!f.DicData.ContainsKey("CalcParentLb"))
                        {
                            // Any Lb "1" resource anywhere in the subtree marks the root "A1".
                            f.DicData.Add("CalcParentLb", "A1");
                        }
                    }

                    if (!rc.DicData.ContainsKey("CalcParentSl")) {
						// Each resource's quantity is scaled by the QingDan's quantity.
						rc.DicData.Add("CalcParentSl", (rc.Sl * m.Sl).ToString());
					}
				}
				if (!m.DicData.ContainsKey("CalcDwgcHj")) {
					// When no non-"1" resources add a value, the item's own Hj and Dj are stored
					// instead.
					m.DicData.Add("CalcDwgcHj", zzjzr == decimal.Zero ? m.Hj.ToString() : zzjzr.ToString());
				}
				if (!m.DicData.ContainsKey("CalcDwgcDj")) {
					m.DicData.Add("CalcDwgcDj", total == decimal.Zero ? m.Dj.ToString() : total.ToString());
				}
			}

			if (m.DataType==EnumDataType.FenBu && m.Children.Count == 0 && !f.DicData.ContainsKey("CalcParentLb")) {
				// "QT" is set only when no earlier node has already marked the root.
				f.DicData.Add("CalcParentLb", "QT");
			}

			foreach (QingBiaoData item in m.Children) {
				// Recursion visits every child, including children of QingDan items.
				SetRCJParentSL(f,item);
			}
		}
	}
}
