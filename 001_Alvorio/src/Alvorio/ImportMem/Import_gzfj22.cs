/*
 * Extends the base import with two extra passes over units whose Lb is 3. The project-level pass
 * merges each unit's Zyclsb entries into one list on the project unit, summing quantities of
 * matching lines, and copies QingDan items whose Z.KFBZ flag is true into the project unit's
 * ListFbfx. The unit-level pass adds whitespace-free, punctuation-normalized match strings to Clzg
 * and FaBaoRenCl entries. IgnoreBlankSpaceAndWrap builds those strings, and GetDecimal reads
 * stored quantity text back as a number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataBaseInterFace.Model;
using System.Runtime.CompilerServices;

namespace Alvorio.ImportMem {
	/// <summary>
	/// 归州招投标
	/// </summary>
	public class Import_gzfj22 : Import {
		private DataBaseInterFace.DataCommon MyDBCon = new DataBaseInterFace.DataCommon();
		/// <summary>
		/// 初始化数据
		/// </summary>
		/// <param name="xm"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void InitDelayData(XmData xm) {
			base.InitDelayData(xm);
			// Runs after the base initialization, so the units and their lists must already be
			// loaded.
			DealRCJCount(xm);
		}

		/// <summary>
		/// 处理XmHz中的人材机
		/// </summary>
		/// <param name="f"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DealRCJCount(XmData f) {
			Dictionary<string, QingBiaoData> m = new Dictionary<string, QingBiaoData>();
			foreach (Dwgc gc in f.gGcList.FindAll(o
				=> o.Lb == 3)) {
				foreach (QingBiaoData s in gc.ListQtxmEx.Where(s
					=> s.DataType == EnumDataType.Zyclsb)) {
					// Lines count as the same material only when code, name, unit, Z.Json and
					// price concatenate to the same text; there is no separator between the parts.
					string t = s.Bh + s.Mc + s.Dw + s.DicData["Z.Json"] + s.Dj;

					if (!m.ContainsKey(t)) {
						// The first occurrence becomes a new entry that holds its values as
						// strings in DicData, so later matches never modify the source items.
						QingBiaoData ss = new QingBiaoData();
						ss.DataType = EnumDataType.Zyclsb;
						ss.DicData["Z.BH"] = s.Bh;
						ss.DicData["Z.MC"] = s.Mc;
						ss.DicData["Z.DW"] = s.Dw;
						ss.DicData["Z.Json"] = s.DicData["Z.Json"];
						ss.DicData["Z.DJ"] = s.Dj.ToString();
						ss.DicData["Z.SL"] = s.Sl.ToString();
						// The total is rounded to two decimals with halves away from zero, e.g.
						// price 2.345 × quantity 1 gives 2.35.
						ss.DicData["Z.HJ"] = Math.Round(s.Dj * s.Sl, 2, MidpointRounding.AwayFromZero).ToString();
						m.Add(t, ss);
					}
					else {
						// GetDecimal throws if the stored quantity text cannot be parsed back.
						decimal sl = GetDecimal(m[t].DicData["Z.SL"]);
						sl += s.Sl;
						m[t].DicData["Z.SL"] = sl.ToString();
						m[t].DicData["Z.HJ"] = Math.Round(m[t].Dj * m[t].Sl, 2, MidpointRounding.AwayFromZero).ToString();
					}
				}

				foreach (QingBiaoData s in gc.ListFbfx.Union(gc.ListCsxm)
					.Where(s => s.DataType == EnumDataType.QingDan && bool.Parse(s.DicData["Z.KFBZ"]))) {
					f.xmdw.ListFbfx.Add(s);
				}
			}
			// The merged entries are appended only after every Lb 3 unit has been scanned.
			f.xmdw.ListQtxmEx.AddRange(m.Values);
		}

		/// <summary>
		/// 初始化Dwgc中的特殊数据
		/// </summary>
		/// <param name="gc"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void InitDelayData(Dwgc gc) {
			base.InitDelayData(gc);
			InitJSandFZXS(gc);
		}


		/// <summary>
		/// 处理Dwgc其他项中的基数跟费率系数
		/// </summary>
		/// <param name="f"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitJSandFZXS(Dwgc f) {
			// Units with any other Lb are left unchanged.
			if (f.Lb != 3)
				return;
			foreach (QingBiaoData item in f.ListQtxmEx.Where(o => o.DataType == EnumDataType.Clzg || o.DataType == EnumDataType.FaBaoRenCl)) {
				if (!item.DicData.ContainsKey("CalcBackJS")) {
					// Existing keys are kept, so running this twice does not overwrite or
					// duplicate them.
					item.DicData.Add("CalcBackJS", IgnoreBlankSpaceAndWrap(item.Mc + item.DicData["Z.Json"] + item.Dw));
				}
				if (!item.DicData.ContainsKey("CalcBackFZJS")) {
					item.DicData.Add("CalcBackFZJS", IgnoreBlankSpaceAndWrap(item.Mc + item.DicData["Z.Json"]));
				}
			}
		}

		/// <summary>
		/// 忽略字符串中的空格回车符，同时将中文字符和"，。：？（）"转换为英文字符
		/// </summary>
		/// <param name="content"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string IgnoreBlankSpaceAndWrap(string content) {
			if (string.IsNullOrEmpty(content)) return "";
			int contentLength = content.Length;
			// The output can only shrink or keep its length, so a buffer the size of the input
			// always fits.
			char[] newContent = new char[contentLength];
			int indexAndroidNew = 0;
			for (int indexContent = 0; indexContent < contentLength; indexContent++) {
				char Char = content[indexContent];
				switch (Char) {
					case '\r':
					case '\n':
					case '\t':
					case ' ':
					case '　':
						// ASCII space, full-width space, tab and line breaks are dropped, e.g. "钢
						// 筋（Φ12）\r\n" becomes "钢筋(Φ12)".
						continue;
					case '，':
						Char = ',';
						break;
					case '。':
					case '．':
						Char = '.';
						break;
					case '：':
						Char = ':';
						break;
					case '？':
						Char = '?';
						break;
					case '（':
						Char = '(';
						break;
					case '）':
						Char = ')';
						break;
					default:
						break;
				}
				newContent[indexAndroidNew] = Char;
				++indexAndroidNew;
			}
			// Only the filled part of the buffer is returned.
			return new string(newContent, 0, indexAndroidNew);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private decimal GetDecimal(string c) {
			decimal result = 0;
			// TryParse uses the current culture's number format.
			if (!(decimal.TryParse(c, out result)))
				throw new Exception("无法转换为Decimal：" + c);
			return result;
		}
	}
}
