/*
 * Totals resource quantities for a Dwgc into twelve named buckets and appends them as one TypeA
 * record to gc.ListQtxmEx. InitDelayData runs the base step and then BuildSummary. BuildSummary
 * zeroes the decimal fields and walks every QingDan entry of ListFbfx and ListCsxm through
 * CollectItem. CollectItem matches each De child's ListRcj resource, and each child of that match,
 * to a ListRcjhzMx row by RcjId. It then hands the row to AddQuantity or AddChildQuantity, which
 * pick a bucket from the row's Mc, Gg and Dw strings and add the product of the Sl factors.
 */
using DataBaseInterFace.Model;
using System;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Alvorio.ImportMem
{
	public class Import_jiangsuksshuili10 : Import
	{
		/// <summary>
		/// The decimal fields are running totals that only AddQuantity and AddChildQuantity add to.
		/// BuildSummary resets them on each call and writes each one out rounded to two places.
		/// </summary>
		private decimal _01;

		private decimal _02;

		private decimal _03;

		private decimal _04;

		private decimal _07;

		private decimal _08;

		private decimal _09;

		private decimal _010;

		private decimal _011;

		private decimal _012;

		private decimal _013;

		/// <summary>
		/// _06 takes rows whose Mc equals the first name tested. That test comes before all other
		/// buckets, and its total is never divided by 1000.
		/// </summary>
		private decimal _06;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void InitDelayData(Dwgc gc)
		{
			// BuildSummary runs after the base initialisation and reads gc's lists as they stand
			// at that point.
			base.InitDelayData(gc);
			this.BuildSummary(gc);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddQuantity(QingBiaoData summary, QingBiaoData resource, QingBiaoData quota, QingBiaoData item)
		{
			// The product is resource.Sl × quota.Sl × item.Sl. For example, 2 × 3 × 10 = 60. An Mc
			// that equals this exact name goes to _06 and to no other bucket.
			bool flag = summary.Mc == Strings.Get(14148);
			if (flag)
			{
				this._06 += resource.Sl * quota.Sl * item.Sl;
			}
			else
			{
				// This is the first of three Contains-based buckets, each matched on substrings of
				// Mc or Gg. Mc and Gg must be non-null here, because Contains is called on them.
				bool flag2 = summary.Mc.Contains(Strings.Get(14158)) || summary.Mc.Contains(Strings.Get(14170)) || summary.Gg.Contains(Strings.Get(14170)) || summary.Gg.Contains(Strings.Get(14158));
				if (flag2)
				{
					// Rows whose Mc contains one excluded substring, or equals one of three
					// excluded names, are kept out of _01.
					bool flag3 = !summary.Mc.Contains(Strings.Get(14182)) && summary.Mc != Strings.Get(14188) && summary.Mc != Strings.Get(14196) && summary.Mc != Strings.Get(14208);
					if (flag3)
					{
						// The Dw must be one of two units. Otherwise no return is hit, so the row
						// falls through and is tested against the _02 and _03 buckets and then the
						// exact-name chain.
						bool flag4 = summary.Dw == Strings.Get(8306) || summary.Dw == Strings.Get(7958);
						if (flag4)
						{
							// When Dw equals Strings.Get(8306), the product is divided by 1000, so
							// 60 adds 0.06. For the other unit, 60 is added as is.
							this._01 += ((summary.Dw == Strings.Get(8306)) ? (resource.Sl * quota.Sl * item.Sl / 1000m) : (resource.Sl * quota.Sl * item.Sl));
							return;
						}
					}
				}
				bool flag5 = summary.Mc.Contains(Strings.Get(14218)) || summary.Mc.Contains(Strings.Get(14230)) || summary.Gg.Contains(Strings.Get(14230)) || summary.Gg.Contains(Strings.Get(14218));
				if (flag5)
				{
					// This adds one more excluded substring (Strings.Get(14242)) to the exclusions
					// used for _01 and _03.
					bool flag6 = !summary.Mc.Contains(Strings.Get(14242)) && !summary.Mc.Contains(Strings.Get(14182)) && summary.Mc != Strings.Get(14188) && summary.Mc != Strings.Get(14196) && summary.Mc != Strings.Get(14208);
					if (flag6)
					{
						bool flag7 = summary.Dw == Strings.Get(8306) || summary.Dw == Strings.Get(7958);
						if (flag7)
						{
							this._02 += ((summary.Dw == Strings.Get(8306)) ? (resource.Sl * quota.Sl * item.Sl / 1000m) : (resource.Sl * quota.Sl * item.Sl));
							return;
						}
					}
				}
				// Here the Mc substrings and the Gg substrings are not the same pair. Mc is tested
				// for 14260 or 14274, and Gg for 14274 or 14286.
				bool flag8 = summary.Mc.Contains(Strings.Get(14260)) || summary.Mc.Contains(Strings.Get(14274)) || summary.Gg.Contains(Strings.Get(14274)) || summary.Gg.Contains(Strings.Get(14286));
				if (flag8)
				{
					bool flag9 = !summary.Mc.Contains(Strings.Get(14182)) && summary.Mc != Strings.Get(14188) && summary.Mc != Strings.Get(14196) && summary.Mc != Strings.Get(14208);
					if (flag9)
					{
						bool flag10 = summary.Dw == Strings.Get(8306) || summary.Dw == Strings.Get(7958);
						if (flag10)
						{
							this._03 += ((summary.Dw == Strings.Get(8306)) ? (resource.Sl * quota.Sl * item.Sl / 1000m) : (resource.Sl * quota.Sl * item.Sl));
							return;
						}
					}
				}
				// The exact-name chain below is reached only when no Contains bucket returned
				// early. Each name adds to one field. Most divide by 1000 when Dw equals
				// Strings.Get(8306), but they accept any Dw.
				bool flag11 = summary.Mc == Strings.Get(14298);
				if (flag11)
				{
					this._04 += ((summary.Dw == Strings.Get(8306)) ? (resource.Sl * quota.Sl * item.Sl / 1000m) : (resource.Sl * quota.Sl * item.Sl));
				}
				else
				{
					bool flag12 = summary.Mc == Strings.Get(14306);
					if (flag12)
					{
						this._07 += ((summary.Dw == Strings.Get(8306)) ? (resource.Sl * quota.Sl * item.Sl / 1000m) : (resource.Sl * quota.Sl * item.Sl));
					}
					else
					{
						bool flag13 = summary.Mc == Strings.Get(14314);
						if (flag13)
						{
							this._08 += ((summary.Dw == Strings.Get(8306)) ? (resource.Sl * quota.Sl * item.Sl / 1000m) : (resource.Sl * quota.Sl * item.Sl));
						}
						else
						{
							bool flag14 = summary.Mc == Strings.Get(14322);
							if (flag14)
							{
								// _09, _010 and _012 add the raw product with no unit scaling,
								// whatever the Dw.
								this._09 += resource.Sl * quota.Sl * item.Sl;
							}
							else
							{
								bool flag15 = summary.Mc == Strings.Get(14332);
								if (flag15)
								{
									this._010 += resource.Sl * quota.Sl * item.Sl;
								}
								else
								{
									bool flag16 = summary.Mc == Strings.Get(14340);
									if (flag16)
									{
										this._011 += ((summary.Dw == Strings.Get(8306)) ? (resource.Sl * quota.Sl * item.Sl / 1000m) : (resource.Sl * quota.Sl * item.Sl));
									}
									else
									{
										// Any of three names goes to _012. A row whose Mc matches
										// none of the tested names adds nothing.
										bool flag17 = summary.Mc == Strings.Get(8206) || summary.Mc == Strings.Get(8212) || summary.Mc == Strings.Get(14348);
										if (flag17)
										{
											this._012 += resource.Sl * quota.Sl * item.Sl;
										}
										else
										{
											bool flag18 = summary.Mc == Strings.Get(8180) || summary.Mc == Strings.Get(8188) || summary.Mc == Strings.Get(14364);
											if (flag18)
											{
												this._013 += ((summary.Dw == Strings.Get(8306)) ? (resource.Sl * quota.Sl * item.Sl / 1000m) : (resource.Sl * quota.Sl * item.Sl));
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BuildSummary(Dwgc gc)
		{
			// The reset is needed because the fields keep their values between calls. Without it,
			// a second run would add on top of the previous totals.
			this._01 = default(decimal);
			this._02 = default(decimal);
			this._03 = default(decimal);
			this._04 = default(decimal);
			this._07 = default(decimal);
			this._08 = default(decimal);
			this._09 = default(decimal);
			this._010 = default(decimal);
			this._011 = default(decimal);
			this._012 = default(decimal);
			this._013 = default(decimal);
			this._06 = default(decimal);
			// These two totals sum Sl directly over ListRcjhzMx rows filtered by Dw, independent
			// of the item walk. An empty match gives 0.
			decimal sl = gc.ListRcjhzMx.Where(p => p.Dw == Strings.Get(8290)).Sum(p => p.Sl);
			decimal sl2 = gc.ListRcjhzMx.Where(p => p.Dw == Strings.Get(8548)).Sum(p => p.Sl);
			// Only QingDan entries are walked, first from ListFbfx and then from ListCsxm, and
			// both feed the same accumulators.
			foreach (QingBiaoData current in from p in gc.ListFbfx
			where p.DataType == EnumDataType.QingDan
			select p)
			{
				this.CollectItem(current, gc);
			}
			foreach (QingBiaoData current2 in from p in gc.ListCsxm
			where p.DataType == EnumDataType.QingDan
			select p)
			{
				this.CollectItem(current2, gc);
			}
			// The record's DicData keys come from lookup strings, and the first two entries are a
			// fixed value and gc.Mc. Math.Round(decimal, 2) uses banker's rounding, so 1.005
			// becomes 1.00. ToString formats with the current culture.
			QingBiaoData qingBiaoData = new QingBiaoData();
			qingBiaoData.DicData.Add(Strings.Get(6454), Strings.Get(6404));
			qingBiaoData.DicData.Add(Strings.Get(4988), gc.Mc);
			qingBiaoData.DicData.Add(Strings.Get(14382), Math.Round(this._01, 2).ToString());
			qingBiaoData.DicData.Add(Strings.Get(14392), Math.Round(this._02, 2).ToString());
			qingBiaoData.DicData.Add(Strings.Get(14402), Math.Round(this._03, 2).ToString());
			qingBiaoData.DicData.Add(Strings.Get(14412), Math.Round(this._04, 2).ToString());
			qingBiaoData.DicData.Add(Strings.Get(14420), Math.Round(this._07, 2).ToString());
			qingBiaoData.DicData.Add(Strings.Get(14428), Math.Round(this._08, 2).ToString());
			qingBiaoData.DicData.Add(Strings.Get(14436), Math.Round(this._09, 2).ToString());
			qingBiaoData.DicData.Add(Strings.Get(14444), Math.Round(this._010, 2).ToString());
			qingBiaoData.DicData.Add(Strings.Get(14452), Math.Round(this._011, 2).ToString());
			qingBiaoData.DicData.Add(Strings.Get(8354), Math.Round(this._012, 2).ToString());
			qingBiaoData.DicData.Add(Strings.Get(8346), Math.Round(this._013, 2).ToString());
			qingBiaoData.DicData.Add(Strings.Get(14460), Math.Round(this._06, 2).ToString());
			qingBiaoData.DicData.Add(Strings.Get(14470), Math.Round(sl, 2).ToString());
			qingBiaoData.DicData.Add(Strings.Get(14478), Math.Round(sl2, 2).ToString());
			// The record is appended on every BuildSummary call, so running InitDelayData twice
			// adds two summary records.
			qingBiaoData.DataType = EnumDataType.TypeA;
			gc.ListQtxmEx.Add(qingBiaoData);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CollectItem(QingBiaoData item, Dwgc gc)
		{
            // Only De-type children of a QingDan item are visited. Each of their ListRcj resources
            // is scaled by the De's Sl and the item's Sl.
            foreach (QingBiaoData quota in from q in item.Children
            where q.DataType == EnumDataType.De
            select q)
            {
                foreach (QingBiaoData resource in quota.ListRcj)
                {
                    // FirstOrDefault takes the first ListRcjhzMx row with the same RcjId. A
                    // resource with no matching row contributes nothing, and neither do its
                    // sub-resources.
                    QingBiaoData qingBiaoData = gc.ListRcjhzMx.FirstOrDefault(r => r.RcjId == resource.RcjId);
                    if (qingBiaoData != null)
                    {
                        this.AddQuantity(qingBiaoData, resource, quota, item);
                        // The children come from the matched summary row, not from the resource
                        // itself. Each child is looked up again by RcjId, and only one level deep
                        // is followed.
                        foreach (QingBiaoData child in qingBiaoData.Children)
                        {
                            QingBiaoData qingBiaoData2 = gc.ListRcjhzMx.FirstOrDefault(r => r.RcjId == child.RcjId);
                            if (qingBiaoData2 != null)
                            {
                                // child.Sl becomes a fourth factor. For example, with 2 × 3 × 10
                                // and child.Sl 0.5 the product is 30, or 0.03 after the /1000
                                // unit.
                                this.AddChildQuantity(qingBiaoData2, resource, quota, item, child);
                            }
                        }
                    }
                }
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddChildQuantity(QingBiaoData summary, QingBiaoData resource, QingBiaoData quota, QingBiaoData item, QingBiaoData child)
		{
			bool flag = summary.Mc == Strings.Get(14148);
			if (flag)
			{
				// This mirrors AddQuantity bucket for bucket, with child.Sl as the extra
				// multiplier, so a child row is classified by its own Mc, Gg and Dw.
				this._06 += resource.Sl * quota.Sl * item.Sl * child.Sl;
			}
			else
			{
				bool flag2 = summary.Mc.Contains(Strings.Get(14158)) || summary.Mc.Contains(Strings.Get(14170)) || summary.Gg.Contains(Strings.Get(14170)) || summary.Gg.Contains(Strings.Get(14158));
				if (flag2)
				{
					bool flag3 = !summary.Mc.Contains(Strings.Get(14182)) && summary.Mc != Strings.Get(14188) && summary.Mc != Strings.Get(14196) && summary.Mc != Strings.Get(14208);
					if (flag3)
					{
						bool flag4 = summary.Dw == Strings.Get(8306) || summary.Dw == Strings.Get(7958);
						if (flag4)
						{
							this._01 += ((summary.Dw == Strings.Get(8306)) ? (resource.Sl * quota.Sl * item.Sl * child.Sl / 1000m) : (resource.Sl * quota.Sl * item.Sl * child.Sl));
							return;
						}
					}
				}
				// As in AddQuantity, a row that fails the unit test of one Contains bucket drops
				// through to the next bucket instead of stopping.
				bool flag5 = summary.Mc.Contains(Strings.Get(14218)) || summary.Mc.Contains(Strings.Get(14230)) || summary.Gg.Contains(Strings.Get(14230)) || summary.Gg.Contains(Strings.Get(14218));
				if (flag5)
				{
					bool flag6 = !summary.Mc.Contains(Strings.Get(14242)) && !summary.Mc.Contains(Strings.Get(14182)) && summary.Mc != Strings.Get(14188) && summary.Mc != Strings.Get(14196) && summary.Mc != Strings.Get(14208);
					if (flag6)
					{
						bool flag7 = summary.Dw == Strings.Get(8306) || summary.Dw == Strings.Get(7958);
						if (flag7)
						{
							this._02 += ((summary.Dw == Strings.Get(8306)) ? (resource.Sl * quota.Sl * item.Sl * child.Sl / 1000m) : (resource.Sl * quota.Sl * item.Sl * child.Sl));
							return;
						}
					}
				}
				bool flag8 = summary.Mc.Contains(Strings.Get(14260)) || summary.Mc.Contains(Strings.Get(14274)) || summary.Gg.Contains(Strings.Get(14274)) || summary.Gg.Contains(Strings.Get(14286));
				if (flag8)
				{
					bool flag9 = !summary.Mc.Contains(Strings.Get(14182)) && summary.Mc != Strings.Get(14188) && summary.Mc != Strings.Get(14196) && summary.Mc != Strings.Get(14208);
					if (flag9)
					{
						bool flag10 = summary.Dw == Strings.Get(8306) || summary.Dw == Strings.Get(7958);
						if (flag10)
						{
							this._03 += ((summary.Dw == Strings.Get(8306)) ? (resource.Sl * quota.Sl * item.Sl * child.Sl / 1000m) : (resource.Sl * quota.Sl * item.Sl * child.Sl));
							return;
						}
					}
				}
				bool flag11 = summary.Mc == Strings.Get(14298);
				if (flag11)
				{
					this._04 += ((summary.Dw == Strings.Get(8306)) ? (resource.Sl * quota.Sl * item.Sl * child.Sl / 1000m) : (resource.Sl * quota.Sl * item.Sl * child.Sl));
				}
				else
				{
					bool flag12 = summary.Mc == Strings.Get(14306);
					if (flag12)
					{
						this._07 += ((summary.Dw == Strings.Get(8306)) ? (resource.Sl * quota.Sl * item.Sl * child.Sl / 1000m) : (resource.Sl * quota.Sl * item.Sl * child.Sl));
					}
					else
					{
						bool flag13 = summary.Mc == Strings.Get(14314);
						if (flag13)
						{
							this._08 += ((summary.Dw == Strings.Get(8306)) ? (resource.Sl * quota.Sl * item.Sl * child.Sl / 1000m) : (resource.Sl * quota.Sl * item.Sl * child.Sl));
						}
						else
						{
							bool flag14 = summary.Mc == Strings.Get(14322);
							if (flag14)
							{
								// As in AddQuantity, this field and _010 and _012 take the
								// unscaled four-factor product.
								this._09 += resource.Sl * quota.Sl * item.Sl * child.Sl;
							}
							else
							{
								bool flag15 = summary.Mc == Strings.Get(14332);
								if (flag15)
								{
									this._010 += resource.Sl * quota.Sl * item.Sl * child.Sl;
								}
								else
								{
									bool flag16 = summary.Mc == Strings.Get(14340);
									if (flag16)
									{
										this._011 += ((summary.Dw == Strings.Get(8306)) ? (resource.Sl * quota.Sl * item.Sl * child.Sl / 1000m) : (resource.Sl * quota.Sl * item.Sl * child.Sl));
									}
									else
									{
										bool flag17 = summary.Mc == Strings.Get(8206) || summary.Mc == Strings.Get(8212) || summary.Mc == Strings.Get(14348);
										if (flag17)
										{
											this._012 += resource.Sl * quota.Sl * item.Sl * child.Sl;
										}
										else
										{
											// This is the last bucket. Rows matching none of the
											// names leave every total unchanged.
											bool flag18 = summary.Mc == Strings.Get(8180) || summary.Mc == Strings.Get(8188) || summary.Mc == Strings.Get(14364);
											if (flag18)
											{
												this._013 += ((summary.Dw == Strings.Get(8306)) ? (resource.Sl * quota.Sl * item.Sl * child.Sl / 1000m) : (resource.Sl * quota.Sl * item.Sl * child.Sl));
												return;
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The constructor sets nothing. The fields start at zero and are cleared again by each
		/// BuildSummary call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Import_jiangsuksshuili10()
		{
		}
	}
}
