/*
 * Maps one XML element onto the in-memory project model held in xmData. The label Lb, taken from
 * the argument or from cfgdata, picks one branch, and that branch reads the reader's attributes
 * into project info, a new unit (Dwgc) or a row in one of the lists of the current unit or bill
 * item. The branches share the class fields curMemdata, curDic, curDw, curDx, curQd, curDe and the
 * ancestor stack znodes with the rest of the partial class, so calls must come in document order.
 * A unit-creating label has to come before labels that fill curDw's lists, a bill item before its
 * own children, and a quota item (curDe) before its resource rows.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;
using DataBaseInterFace;
using DataBaseInterFace.Model;

namespace Alvorio.ImportMem
{
    public partial class Import : DataBaseInterFace.IXml2Memery, IInit
    {
        /// <summary>
        /// Returns the unit created by the element, or null for every branch that only adds rows or
        /// fills dictionaries. Rows are reachable afterwards through xmData, curDw, curQd and the
        /// other fields this method sets.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual IDicData SetAttrToData_Infinite(XmlReader rdr, ConfigData_Import cfgdata, string Lb = null)
        {
    	// Resetting first means that a null cfgdata, an unresolved redirect or any row-adding
    	// branch returns null instead of an object left over from the previous element.
    	curMemdata=null;
    	if (cfgdata==null)
    	{
    		return curMemdata;
    	}
    	
    	// An explicit Lb takes precedence, and the comma split below relies on that when it
    	// recurses with each single label.
    	if (string.IsNullOrEmpty(Lb))
    	{
    		Lb=cfgdata.Lb;
    	}
    	// A composite label is handled one part at a time against the same reader position. For
    	// example, "A,,B" calls this method for A and then for B, because empty entries are
    	// dropped. It returns A's result even if only B created a unit.
    	if (Lb.Contains(','))
    	{
    		IDicData firstData=null;
    		foreach (var subLb in Lb.Split(new  char[] { ',' },
    		StringSplitOptions.RemoveEmptyEntries))
    		{
    			var subData=SetAttrToData_Infinite(rdr,cfgdata,subLb);
    			if (firstData==null)
    			{
    				firstData=subData;
    			}
    		}
    		// Each recursive call starts by resetting curMemdata, so the first part's result has
    		// to be restored here after all parts have run.
    		curMemdata=firstData;
    	
    		return curMemdata;
    	}
    	
    	
    	///设置当前单位，项目、报表工程和清单可能会使用
    	curDw = GetParentItem(znodes);

    	// Resolves redirect labels. The target Lb is read from the nearest matching ancestor on
    	// znodes, then mapped through ResolveLb, and the loop repeats while the result is still
    	// a redirect label. A redirect chain that loops back on itself never ends.
    	while (true)
    	{
    		// Holds the ancestor's value under the key at index 7154, which then goes through
    		// ResolveLb to give the next label.
    		string redirectValue = null;
    		// This case and the two below differ only in which ancestor on znodes supplies the
    		// redirect value: the nearest QingDan bill, the nearest De item, or the nearest Dwgc.
    		if (Lb == EncodedStrings.Get(6894))
    		{
    			var redirectQd = znodes.ToArray().FirstOrDefault(node => node.Data is QingBiaoData && (node.Data as QingBiaoData).DataType == EnumDataType.QingDan).Data as QingBiaoData;
    			// When the ancestor has no redirect value the element is skipped. curMemdata is
    			// still null from the reset, so null is returned.
    			if (!redirectQd.DicData.TryGetValue(EncodedStrings.Get(7154), out redirectValue))
    			{
    				return curMemdata;
    			}
    		}
    		else if (Lb == EncodedStrings.Get(6910))
    		{
    			var redirectDe = znodes.ToArray().FirstOrDefault(node => node.Data is QingBiaoData && (node.Data as QingBiaoData).DataType == EnumDataType.De).Data as QingBiaoData;
    			if (!redirectDe.DicData.TryGetValue(EncodedStrings.Get(7154), out redirectValue))
    			{
    				return curMemdata;
    			}
    		}
    		else if (Lb == EncodedStrings.Get(6928))
    		{
    			var redirectDwgc = znodes.ToArray().FirstOrDefault(node => node.Data is Dwgc).Data as Dwgc;
    			if (!redirectDwgc.DicData.TryGetValue(EncodedStrings.Get(7154), out redirectValue))
    			{
    				return curMemdata;
    			}
    		}
    		else
    		{
    			break;
    		}
    		// The resolved label replaces Lb and is tested again by the loop, so a redirect can
    		// lead to another redirect label before reaching a real branch.
    		Lb = ResolveLb(redirectValue, cfgdata.DicEleName[EncodedStrings.Get(7172)]);
    	}

    				// Project-level element: every configured attribute goes into the project info
    				// dictionary. The project's own unit then becomes both curDw and the return
    				// value, so later unit rows land in it.
    				if (Lb == EncodedStrings.Get(4996))
    				{
    					foreach (var pair in cfgdata.DicEleName)
    					{
    						xmData.Xmxx.DicData.Add(pair.Key, MyGetAttribute(rdr, pair.Value));
    					}
    					curDic = xmData.Xmxx.DicData;
    
    					curDw = xmData.xmdw;
    					curMemdata=xmData.xmdw;
    				}
    				else if (Lb == EncodedStrings.Get(5008))
    				{
    					// Plain Add, unlike the next two branches. The first of these keeps values
    					// already present and the second overwrites them.
    					foreach (var pair in cfgdata.DicEleName)
    					{
    						xmData.Ztbxx.DicData.Add(pair.Key, MyGetAttribute(rdr, pair.Value));
    					}
    					curDic = xmData.Ztbxx.DicData;
    				}
    				else if (Lb == EncodedStrings.Get(5022))
    				{
    					foreach (var pair in cfgdata.DicEleName)
    					{
    						// Keeps the first value seen for each key, so when the same field
    						// comes from several elements the earliest one wins.
    						if (!xmData.Ztbxx.DicData.ContainsKey(pair.Key))
    						{
    							xmData.Ztbxx.DicData.Add(pair.Key, MyGetAttribute(rdr, pair.Value));
    						}
    					}
    					curDic = xmData.Ztbxx.DicData;
    				}
    				else if (Lb == EncodedStrings.Get(5034))
    				{
    					foreach (var pair in cfgdata.DicEleName)
    					{
    						// Overwrites existing keys, so here the latest element wins.
    						if (xmData.Ztbxx.DicData.ContainsKey(pair.Key))
    						{
    							xmData.Ztbxx.DicData[pair.Key] = MyGetAttribute(rdr, pair.Value);
    						}
    						else
    						{
    							xmData.Ztbxx.DicData.Add(pair.Key, MyGetAttribute(rdr, pair.Value));
    						}
    					}
    					curDic = xmData.Ztbxx.DicData;
    				}
    				else if (Lb == EncodedStrings.Get(5046))
    				{
    					// Rows for the project-level list, not for any unit.
    					AddToList(rdr, cfgdata, xmData.QtxxList);
    				}
    				else if (Lb == EncodedStrings.Get(4976))
    				{
    					// Creates a Dwgc that becomes curDx, the container for the 6946 and 7082
    					// lists below. Level records the reader's nesting depth at this element.
    					Dwgc curgc= new Dwgc(2);
    					curgc.str2decimal=dataFun.Str2Decimal;
    					xmData.gGcList.Add(curgc);
    					curgc.xmParent = xmData;
    					curgc.Level = rdr.Depth;
    					curDx = curgc;
    					foreach (var pair in cfgdata.DicEleName)
    					{
    						curDx.DicData.Add(pair.Key, MyGetAttribute(rdr, pair.Value));
    					}
    
    					curDic = curDx.DicData;
    					curMemdata=curgc;
    				}
    				else if (Lb == EncodedStrings.Get(4792))
    				{
    					// Creates a Dwgc that becomes curDw. Every branch below that writes to
    					// curDw lists depends on this element, or on the project branch, having
    					// run first.
    					var curx1=new Dwgc(3);
    					curx1.str2decimal=dataFun.Str2Decimal;
    					xmData.gGcList.Add(curx1);
    					curx1.xmParent = xmData;
    					curx1.Level = rdr.Depth;
    					curDw = curx1;
    					foreach (var pair in cfgdata.DicEleName)
    					{
    						// A configured value that starts with DwgcMark is stored as literal
    						// text instead of being used as an attribute name to read.
    						if(pair.Value.StartsWithEx(DwgcMark))
    						{
    							curDw.DicData.Add(pair.Key, pair.Value);
    						}
    						else
    						{
    							curDw.DicData.Add(pair.Key, MyGetAttribute(rdr, pair.Value));
    						}
    						
    					}
    					curDic = curDw.DicData;
    					curMemdata=curx1;
    				}
    				else if (Lb == EncodedStrings.Get(6946))
    				{
    					// Adds to the list of the latest curDx unit, so a 4976 element must
    					// precede it.
    					AddToList(rdr, cfgdata, curDx.ListQtxx);
    				}
    				else if (Lb == EncodedStrings.Get(5062))
    				{
    					AddToList(rdr, cfgdata, curDw.ListQtxx);
    				}
    				else if (Lb == EncodedStrings.Get(5078))
    				{
    					var curx2=AddToList(rdr, cfgdata, curDw.ListFbfx);
    					curx2.DataType= EnumDataType.FenBu;
    				}
    				else if (Lb == EncodedStrings.Get(5090))
    				{
    					// The bill item is kept in curQd, because the 6080 and 6116 branches
    					// attach their rows to it.
    					curQd = AddToList(rdr, cfgdata, curDw.ListFbfx);
    					curQd.DataType=EnumDataType.QingDan;
    				}
    				else if (Lb == EncodedStrings.Get(6962))
    				{
    					var curx=AddToList(rdr, cfgdata, curDw.ListCsxm);
    					curx.DataType= EnumDataType.FenBu;
    				}
    				else if (Lb == EncodedStrings.Get(6974))
    				{
    					var xxx=AddToList(rdr, cfgdata, curDw.ListCsxm);
    					// The row may name a function in its own data under key 7210 as two
    					// comma-separated parts. The string that function returns for the row is
    					// parsed as a bool: true gives a Cs row with Cslb 1, false gives a QingDan
    					// row with Cslb 2. Text other than true or false, in any casing, makes
    					// bool.Parse throw.
    					if (xxx.DicData.Any(x=>x.Key==EncodedStrings.Get(7210)))
    					{
    						var dataCommon=new DataCommon();
    						var funParams=xxx.DicData[EncodedStrings.Get(7210)].Split(new  char[] { ',' });
    						if (bool.Parse(dataCommon.GetStrFun(funParams[0],funParams[1])(xxx)))
    						{
    							xxx.DataType=EnumDataType.Cs;
    
    							xxx.Cslb=1;
    						}
    						else
    						{
    							xxx.DataType=EnumDataType.QingDan;
    
    							xxx.Cslb=2;
    						
    						}
    					}
    				}
    				else if (Lb == EncodedStrings.Get(6202))
    				{
    					// Child rows are attached to the parent on znodes here.
    					// NeedSetRelationship is cleared so the link is not set a second time.
    					var parentQd = FindParentNode(znodes).Data as QingBiaoData;
    					// The row hangs under the nearest parent bill found on znodes instead of
    					// under curDw. Clearing NeedSetRelationship records that the parent link
    					// has already been made here.
    					var zcMx = AddToList(rdr, cfgdata, parentQd.OtherChildren);
    					zcMx.Parent = parentQd;
    					zcMx.DataType = EnumDataType.ZhdjZcMx;
    					cfgdata.NeedSetRelationship=false;
    				}
    				else if (Lb == EncodedStrings.Get(6982))
    				{
    					var parentQd = FindParentNode(znodes).Data as QingBiaoData;
    					var quFeiMx = AddToList(rdr, cfgdata, parentQd.OtherChildren);
    					quFeiMx.Parent = parentQd;
    					quFeiMx.DataType = EnumDataType.DeQuFeiMx;
    					cfgdata.NeedSetRelationship=false;
    				}
    				else if (Lb == EncodedStrings.Get(5102))
    				{
    					// This branch and the three below put rows into the same Csxm list and
    					// differ only in the pair they set: FenBu with 2, QingDan with 2, FenBu
    					// with 1 and Cs with 1. Only the QingDan case becomes curQd.
    					var yyy2=AddToList(rdr, cfgdata, curDw.ListCsxm);
    					yyy2.DataType=EnumDataType.FenBu;
    					yyy2.Cslb=2;
    				}
    				else if (Lb == EncodedStrings.Get(5116))
    				{
    					curQd=AddToList(rdr, cfgdata, curDw.ListCsxm);
    					curQd.DataType=EnumDataType.QingDan;
    					curQd.Cslb=2;
    				}
    				else if (Lb == EncodedStrings.Get(5126))
    				{
    					var yyy=AddToList(rdr, cfgdata, curDw.ListCsxm);
    					yyy.DataType=EnumDataType.FenBu;
    					yyy.Cslb=1;
    				}
    				else if (Lb == EncodedStrings.Get(5140))
    				{
    					var xxxxe2=AddToList(rdr, cfgdata, curDw.ListCsxm);
    					xxxxe2.DataType=EnumDataType.Cs;
    					xxxxe2.Cslb=1;
    				}
    				else if (Lb == EncodedStrings.Get(5150))
    				{
    					// Read through ReadData with no target list, so this method only sets the
    					// type and Cslb on the result.
    					var aqwmf=ReadData(rdr, cfgdata);
    					aqwmf.DataType=EnumDataType.Aqwmf;
    					aqwmf.Cslb=1;
    				}
    				else if (Lb == EncodedStrings.Get(5168))
    				{
    					var aqwmfCs=AddToList(rdr, cfgdata, curDw.ListCsxm);
    					aqwmfCs.DataType=EnumDataType.Aqwmf;
    					aqwmfCs.Cslb=1;
    				}
    				else if (Lb == EncodedStrings.Get(5190))
    				{
    					// This branch and the three below mark Cs rows with Sublb 1 to 4. The
    					// first two also become curQd, so later bill children attach to them.
    					curQd=AddToList(rdr, cfgdata, curDw.ListCsxm);
    					curQd.DataType=EnumDataType.Cs;
    					curQd.Sublb=1;
    				}
    				else if (Lb == EncodedStrings.Get(5210))
    				{
    					curQd=AddToList(rdr, cfgdata, curDw.ListCsxm);
    					curQd.DataType=EnumDataType.Cs;
    					curQd.Sublb=2;
    				}
    				else if (Lb == EncodedStrings.Get(5224))
    				{
    					var xxxxe23=AddToList(rdr, cfgdata, curDw.ListCsxm);
    					xxxxe23.DataType=EnumDataType.Cs;
    					xxxxe23.Sublb=3;
    				}
    				else if (Lb == EncodedStrings.Get(5244))
    				{
    					var xxxxee23=AddToList(rdr, cfgdata, curDw.ListCsxm);
    					xxxxee23.DataType=EnumDataType.Cs;
    					xxxxee23.Sublb=4;
    				}
    				else if (Lb == EncodedStrings.Get(5268))
    				{
    					// This run of branches types each new row by its label. Most of them share
    					// the ListQtxmEx list, so DataType is what tells those rows apart
    					// afterwards.
    					AddToList(rdr, cfgdata, curDw.ListDwhz).DataType=EnumDataType.Dwhz;
    				}
    				else if (Lb == EncodedStrings.Get(5280))
    				{
    					AddToList(rdr, cfgdata, curDw.ListGfsj);
    				}
    				else if (Lb == EncodedStrings.Get(5292))
    				{
    					// A dynamic type is applied only when the config maps the key at index
    					// 7240.
    					var yxxx = AddToList(rdr, cfgdata, curDw.ListQtxm);
    					yxxx.DataType = EnumDataType.Qtxm;
    					if (cfgdata.DicEleName.ContainsKey(EncodedStrings.Get(7240)))
    					{
    						SetDynamicType(yxxx, cfgdata);
    					}
    				}
    				else if (Lb == EncodedStrings.Get(5308))
    				{
    					AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType=EnumDataType.Zlje;
    				}
    				else if (Lb == EncodedStrings.Get(5324))
    				{
    					AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType=EnumDataType.Zygczg;
    				}
    				else if (Lb == EncodedStrings.Get(5344))
    				{
    					AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType=EnumDataType.Jrg;
    				}
    				else if (Lb == EncodedStrings.Get(5424))
    				{
    					AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType=EnumDataType.ZcbfwfBt;
    				}
    				else if (Lb == EncodedStrings.Get(5444))
    				{
    					AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType=EnumDataType.ZjxmjdkzffjMx;
    				}
    				else if (Lb == EncodedStrings.Get(5486))
    				{
    					AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType=EnumDataType.Clzg;
    				}
    				else if (Lb == EncodedStrings.Get(5518))
    				{
    					AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType=EnumDataType.FaBaoRenCl;
    				}
    				else if (Lb == EncodedStrings.Get(5576))
    				{
    					AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType=EnumDataType.ChengBaoRenZsCl;
    				}
    				else if (Lb == EncodedStrings.Get(5610))
    				{
    					AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType=EnumDataType.ChengBaoRenCeCl;
    				}
    				else if (Lb == EncodedStrings.Get(5676))
    				{
    					AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType=EnumDataType.PbclMx;
    				}
    				else if (Lb == EncodedStrings.Get(5358))
    				{
    					// Typed as JrgMx but not placed in any list here, whereas the 7004 branch
    					// places its JrgMxEx rows in ListQtxmEx.
    					var jrgMx=ReadData(rdr, cfgdata);
    					jrgMx.DataType=EnumDataType.JrgMx;
    				}
    				else if (Lb == EncodedStrings.Get(7004))
    				{
    					AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType=EnumDataType.JrgMxEx;
    				}
    				else if (Lb == EncodedStrings.Get(5372))
    				{
    					AddToList(rdr, cfgdata, curDw.ListJjcx);
    				}
    				else if (Lb == EncodedStrings.Get(5388))
    				{
    					ReadData(rdr, cfgdata);
    				}
    				else if (Lb == EncodedStrings.Get(5404))
    				{
    					AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.Zcbfwf;
    				}
    				else if (Lb == EncodedStrings.Get(5474))
    				{
    					ReadData(rdr, cfgdata);
    				}
    				else if (Lb == EncodedStrings.Get(5502))
    				{
    					AddToList(rdr, cfgdata, curDw.ListQtxmEx);
    				}
    				else if (Lb == EncodedStrings.Get(5542))
    				{
    					// Fills the current unit's own dictionary and reads each attribute through
    					// rdr.GetAttribute directly, not through MyGetAttribute as the other
    					// branches do.
    					foreach (var pair in cfgdata.DicEleName)
    					{
    						curDw.DicData.Add(pair.Key, rdr.GetAttribute(pair.Value));
    					}
    				}
    				else if (Lb == EncodedStrings.Get(5644))
    				{
    					AddToList(rdr, cfgdata, curDw.ListRcjhzMx);
    				}
    				else if (Lb == EncodedStrings.Get(5662))
    				{
    					// Attaches to the nearest parent bill on znodes, and no Parent reference
    					// is set on the new row.
    					var parentQd = FindParentNode(znodes).Data as QingBiaoData;
    					AddToList(rdr, cfgdata, parentQd.Children);
    					cfgdata.NeedSetRelationship=false;
    				}
    				else if (Lb == EncodedStrings.Get(5692))
    				{
    					var parentQd = FindParentNode(znodes).Data as QingBiaoData;
    					AddToList(rdr, cfgdata, parentQd.ListRcj).Parent = parentQd;
    					cfgdata.NeedSetRelationship=false;
    				}
    				else if (Lb == EncodedStrings.Get(5706))
    				{
    					var parentQd = FindParentNode(znodes).Data as QingBiaoData;
    					// The new quota item becomes curDe, so the 5714 branch can add resource
    					// rows to it.
    					curDe = AddToList(rdr, cfgdata, parentQd.Children);
    					curDe.Parent=parentQd;
    					curDe.DataType=EnumDataType.De;
    					cfgdata.NeedSetRelationship=false;
    				}
    				else if (Lb == EncodedStrings.Get(5714))
    				{
    					var parentData = FindParentNode(znodes).Data as QingBiaoData;
    					// Rows go into curDe's list, while their Parent is the node found on
    					// znodes.
    					AddToList(rdr, cfgdata, curDe.ListRcj).Parent = parentData;
    					cfgdata.NeedSetRelationship=false;
    				}
    				else if (Lb == EncodedStrings.Get(5804))
    				{
    					// A parent bill that has the key at index 7266 sends the bill to Csxm with
    					// Cslb 2. Without that key it goes to Fbfx with Cslb 0.
    					var cslb=0;
    					var curz123=curDw.ListFbfx;
    					if ((FindParentNode(znodes).Data as QingBiaoData).DicData.ContainsKey(EncodedStrings.Get(7266)))
    					{
    						curz123=curDw.ListCsxm;
    						cslb=2;
    					}
    					curQd=AddToList(rdr, cfgdata, curz123);
    					curQd.DataType=EnumDataType.QingDan;
    					curQd.Cslb=cslb;
    				}
    				else if (Lb == EncodedStrings.Get(6048))
    				{
    					var zszb=AddToList(rdr, cfgdata, curDw.ListQtxmEx);
    					// The element's own name is stored under the key at index 4988. Only an
    					// element with content is descended into, because an empty element has no
    					// child nodes to read.
    					zszb.DicData.Add(EncodedStrings.Get(4988),rdr.Name);
    					zszb.Level=rdr.Depth;
    					zszb.DataType=EnumDataType.Zszb;
    					if (!rdr.IsEmptyElement)
    					{
    						ReadQingBiaoNodes(rdr,zszb);
    					}
    				}
    				else if (Lb == EncodedStrings.Get(6080))
    				{
    					// Attaches to curQd, the latest bill item set by one of the bill branches.
    					var qdtz=AddToList(rdr, cfgdata, curQd.OtherChildren);
    					qdtz.DataType=EnumDataType.Qdtz;
    					cfgdata.NeedSetRelationship=false;
    				}
    				else if (Lb == EncodedStrings.Get(6100))
    				{
    					var gfsjEx=AddToList(rdr, cfgdata, curDw.ListGfsj);
    					gfsjEx.DataType=EnumDataType.GfsjEx;
    				}
    				else if (Lb == EncodedStrings.Get(6116))
    				{
    					AddToList(rdr, cfgdata, curQd.OtherChildren).DataType=EnumDataType.Gznr;
    					cfgdata.NeedSetRelationship=false;
    				}
    				else if (Lb == EncodedStrings.Get(7022))
    				{
    					var rcjhz=AddToList(rdr, cfgdata, curDw.ListRcjhzMx);
    					// The flag pair is added only when the row's Rcjlb equals the label at
    					// index 6410 and no Fbfx row in the current unit shares its Lb. If an Fbfx
    					// row with the same Lb exists, nothing is added.
    					if ((rcjhz.Rcjlb == EncodedStrings.Get(6410))&&(!curDw.ListFbfx.Any(fbfx=>fbfx.Lb == rcjhz.Lb)))
    					{
    						rcjhz.DicData.Add(EncodedStrings.Get(7278),EncodedStrings.Get(7296));
    					}
    				}
    				else if (Lb == EncodedStrings.Get(7046))
    				{
    					AddToList(rdr, cfgdata, curDw.ListFbfx).DataType=EnumDataType.FenBu;
    				}
    				else if (Lb == EncodedStrings.Get(7064))
    				{
    					var xmQtxx = AddToList(rdr, cfgdata, xmData.QtxxList);
    					string xmQtxxName = null;
    					// The configured name for the key at index 7302, not an attribute value,
    					// is copied into the row. The key at index 7350 gets its fixed value in
    					// every case.
    					if (cfgdata.DicEleName.TryGetValue(EncodedStrings.Get(7302), out xmQtxxName))
    					{
    						xmQtxx.DicData.Add(EncodedStrings.Get(7330), xmQtxxName);
    
    					}
    					xmQtxx.DicData.Add(EncodedStrings.Get(7350),EncodedStrings.Get(604));
    				}
    				else if (Lb == EncodedStrings.Get(7082))
    				{
    					var dxQtxx = AddToList(rdr, cfgdata, curDx.ListQtxx);
    					string dxQtxxName = null;
    					if (cfgdata.DicEleName.TryGetValue(EncodedStrings.Get(7302), out dxQtxxName))
    					{
    						dxQtxx.DicData.Add(EncodedStrings.Get(7330), dxQtxxName);
    
    					}
    					dxQtxx.DicData.Add(EncodedStrings.Get(7350),EncodedStrings.Get(604));
    				}
    				else if (Lb == EncodedStrings.Get(7100))
    				{
    					QingBiaoData qtxx = null;
    					// With no Dwgc read yet, these rows fall back to the project-level list.
    					if (curDx == null)
    					{
    						qtxx = AddToList(rdr, cfgdata, xmData.QtxxList);
    					}
    					else
    					{
    						qtxx = AddToList(rdr, cfgdata, curDx.ListQtxx);
    					}
    
    					string qtxxName = null;
    					if (cfgdata.DicEleName.TryGetValue(EncodedStrings.Get(7302), out qtxxName))
    					{
    						qtxx.DicData.Add(EncodedStrings.Get(7330), qtxxName);
    
    					}
    					qtxx.DicData.Add(EncodedStrings.Get(7350),EncodedStrings.Get(604));
    				}
    				else if (Lb == EncodedStrings.Get(6032))
    				{
    					ReadData(rdr,cfgdata);
    					cfgdata.NeedSetRelationship=false;
    				}
    				else if (Lb == EncodedStrings.Get(7118))
    				{
    					ReadData(rdr,cfgdata);
    				}
    				else if (Lb == EncodedStrings.Get(7138))
    				{
    					var swvbz = AddToList(rdr, cfgdata, curDw.ListQtxmEx);
    					// The row's type comes from the configuration instead of being fixed by
    					// its label.
    					swvbz.DataType = Get_SJKeyVal(cfgdata);
    					if (cfgdata.DicEleName.ContainsKey(EncodedStrings.Get(7240)))
    					{
    						SetDynamicType(swvbz, cfgdata);
    					}
    				}
    				else
    				{
    					// Unknown labels are only logged. The message uses cfgdata.Lb, so after a
    					// comma split or a redirect it shows the whole configured label.
    					var message = EncodedStrings.Get(6430) + cfgdata.Lb;
    					_log.WriteLog(message);
    				}
                
                // For a QingBiaoData result, a type set in the configuration overrides the type
                // chosen by the branch. The enum's default value means none is configured, and the
                // result is left as it is.
                if (curMemdata is QingBiaoData)
                {
                	var configuredType=Get_SJKeyVal(cfgdata);
                	if (configuredType!=default(EnumDataType))
                	{
                		((curMemdata as QingBiaoData)).DataType=configuredType;
                	}
                }
                
    			
    			return curMemdata;
        }
    }
}
