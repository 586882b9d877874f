/*
 * Routes one XML element, by its configured label, into the in-memory project tree that Import
 * builds while reading: project and section dictionaries, single and unit works, and the per-unit
 * lists of items, measures, fees and materials. Most cases call AddToList with the reader, the
 * configuration and a target list, then set the returned QingBiaoData's DataType, Cslb or Sublb
 * and link it under a parent. Shared fields carry context from earlier elements to later ones, so
 * elements must arrive in document order: a unit work before its rows, an item before its quotas.
 * These fields are curDx, curDw, curQd, curDe, curCs, headData, baseLevel and the string flags.
 * Rows chosen as headTarget also receive the current header's fields after the switch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using DataBaseInterFace;
using DataBaseInterFace.Model;
using System.Xml;
using ProtoBuf;

namespace Alvorio.ImportMem
{
    /// <summary>
    /// 项目信息导入
    /// </summary>
    public partial class Import : IXml2Memery, IInit
    {

        /// <summary>
        /// 按照标识导入数据
        /// </summary>
        /// <param name="rdr">数据源</param>
        /// <param name="cfgdata">导入标识</param>
        /// <param name="Lb">标签名</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void SetAttrToData(XmlReader rdr, ConfigData_Import cfgdata, string Lb = null)
        {
            // With no configuration nothing is read and no shared state changes.
            if (cfgdata == null)
            {
                return;
            }
            // An explicit Lb overrides the configured label; the recursive call below passes each
            // split label this way.
            if (string.IsNullOrEmpty(Lb))
            {
                Lb = cfgdata.Lb;
            }
            // A comma-separated label imports the same element once per label, in order. For
            // example, "Qd,Gznr" runs the Qd case and then the Gznr case at the same reader
            // position. Empty pieces are dropped, so "Xmxx,," runs only Xmxx.
            if (Lb.Contains(','))
            {
                string[] Lbs = Lb.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var item in Lbs)
                {
                    this.SetAttrToData(rdr, cfgdata, item);
                }
                // Returning here skips the header merge at the end, because each recursive call
                // has already done its own.
                return;
            }
            // Set only by cases whose new row should also get the current header's fields; used
            // after the switch.
            QingBiaoData headTarget = null;
            switch (Lb)
            {
                case "Xmxx":
                    //项目信息
                    foreach (var item in cfgdata.DicEleName)
                    {
                        // An existing Bh entry is overwritten. Every other key goes through Add,
                        // which throws if the key is already present.
                        if (item.Key == "Bh" && xmData.Xmxx.DicData.ContainsKey(item.Key))
                        {
                            xmData.Xmxx.DicData[item.Key] = MyGetAttribute(rdr, item.Key);
                        }
                        else
                        {
                            xmData.Xmxx.DicData.Add(item.Key, MyGetAttribute(rdr, item.Value));
                        }
                    }
                    // Makes sure a Bh entry exists, using a new GUID when none was configured. The
                    // next line replaces it with a GUID when the Bh property is null or empty.
                    if (!xmData.Xmxx.DicData.ContainsKey("Bh")) xmData.Xmxx.DicData.Add("Bh", Guid.NewGuid().ToString());
                    if (string.IsNullOrEmpty(xmData.Xmxx.Bh)) xmData.Xmxx.DicData["Bh"] = Guid.NewGuid().ToString();
                    // Later elements write into the project dictionary through curDic. curDw is
                    // pointed at xmData.xmdw, so unit-scoped cases have a target before any Dxgc
                    // or Danwgc is read.
                    curDic = xmData.Xmxx.DicData;
                    curDw = xmData.xmdw;
                    break;
                case "Ztbxx":
                    //标段信息
                    foreach (var item in cfgdata.DicEleName)
                    {
                        // Add throws on a key already present, so a section key added earlier by
                        // ImportQtxx or ZtbExtend would make this element fail.
                        xmData.Ztbxx.DicData.Add(item.Key, MyGetAttribute(rdr, item.Value));
                    }
                    curDic = xmData.Ztbxx.DicData;
                    break;
                case "ImportQtxx":
                    //项目专用信息
                    foreach (var item in cfgdata.DicEleName)
                    {
                        // Existing section keys win: a key that is already present keeps its
                        // value, and only new keys are added.
                        if (!xmData.Ztbxx.DicData.ContainsKey(item.Key))
                            xmData.Ztbxx.DicData.Add(item.Key, MyGetAttribute(rdr, item.Value));
                    }
                    curDic = xmData.Ztbxx.DicData;
                    break;
                case "ZtbExtend":
                    //标段附加信息
                    foreach (var item in cfgdata.DicEleName)
                    {
                        // Unlike ImportQtxx, values from this element replace existing ones.
                        if (xmData.Ztbxx.DicData.ContainsKey(item.Key))
                            xmData.Ztbxx.DicData[item.Key] = MyGetAttribute(rdr, item.Value);
                        else
                            xmData.Ztbxx.DicData.Add(item.Key, MyGetAttribute(rdr, item.Value));
                    }
                    curDic = xmData.Ztbxx.DicData;
                    break;
                case "Qtxx":
                    //单项工程其他信息
                    AddToList(rdr, cfgdata,xmData.QtxxList);
                    break;
                case "Dxgc":
                    //单项工程
                    Dwgc dx = new Dwgc(2);
                    // Each new work gets the shared string-to-decimal converter, is registered in
                    // gGcList and is linked back to the project.
                    dx.str2decimal = dataFun.Str2Decimal;
                    xmData.gGcList.Add(dx);
                    dx.xmParent = xmData;
                    // The reader depth becomes Level, which later cases compare to decide nesting.
                    dx.Level = rdr.Depth;
                    // The single work becomes both curDx and curDw. Unit-scoped elements that
                    // appear before its first Danwgc therefore land on the single work itself.
                    curDx = dx;
                    curDw = dx;
                    foreach (var item in cfgdata.DicEleName)
                    {
                        curDx.DicData.Add(item.Key, MyGetAttribute(rdr, item.Value));
                    }
                    // Same Bh rule as for the project: it is added when missing and regenerated
                    // when empty.
                    if (!curDx.DicData.ContainsKey("Bh"))
                        curDx.DicData.Add("Bh",Guid.NewGuid().ToString());
                    if(string.IsNullOrEmpty(curDx.Bh))curDx.DicData["Bh"] = Guid.NewGuid().ToString();
                    curDic = curDx.DicData;
                    break;
                case "Danwgc":
                    //单位工程
                    Dwgc dw = new Dwgc(3);
                    dw.str2decimal = dataFun.Str2Decimal;
                    xmData.gGcList.Add(dw);
                    dw.xmParent = xmData;
                    dw.Level = rdr.Depth;
                    curDw = dw;
                    // Parent is curDx even when that is null. A unit work read before any Dxgc has
                    // no parent and is not put in any Children list.
                    dw.Parent = curDx;
                    if (curDx != null)
                    {
                        curDx.Children.Add(dw);
                    }
                    foreach (var item in cfgdata.DicEleName)
                    {
                        // Configured values that start with DwgcMark are stored verbatim as data
                        // instead of being used as attribute names.
                        if (item.Value.StartsWithEx(DwgcMark))
                        {
                            curDw.DicData.Add(item.Key, item.Value);
                        }
                        else
                        {
                            curDw.DicData.Add(item.Key, MyGetAttribute(rdr, item.Value));
                        }
                    }
                    if (!curDw.DicData.ContainsKey("Bh"))
                        curDw.DicData.Add("Bh", Guid.NewGuid().ToString());
                    if (string.IsNullOrEmpty(curDw.Bh)) curDw.DicData["Bh"] = Guid.NewGuid().ToString();
                    curDic = curDw.DicData;
                    break;
                case "Qtsx":
                    //单位工程工程专用属性
                    AddToList(rdr, cfgdata,curDw.ListQtxx);
                    break;
                case "Fbfx":
                    //单位工程分部(分项)
                    AddToList(rdr, cfgdata,curDw.ListFbfx).DataType = EnumDataType.FenBu;
                    break;
                case "Qd":
                    //单位工程清单
                    curQd = AddToList(rdr, cfgdata,curDw.ListFbfx);
                    curQd.DataType = EnumDataType.QingDan;
                    //为了挂子节点，直接在这里查找
                    QingBiaoData lvData = curDw.ListFbfx.LastOrDefault(item => item.DataType == EnumDataType.FenBu);
                    if (lvData != null && curQd.Level > lvData.Level)
                    {
                        lvData.Children.Add(curQd);
                        curQd.Parent = lvData;
                    }
                    break;
                case "Csxm":
                    //单位工程措施项目
                    QingBiaoData tempcs = AddToList(rdr, cfgdata,curDw.ListCsxm);
                    tempcs.DataType = EnumDataType.FenBu;
                    // Measure rows from Csxm and csxmqd use Cslb 2, while the JCsxm, CsQd, JAqwmf
                    // and AddJAqwmf rows use Cslb 1.
                    tempcs.Cslb = 2;
                    headTarget = tempcs;
                    break;
                case "csxmqd"://措施项目清单
                    curQd = AddToList(rdr, cfgdata, curDw.ListCsxm);
                    curQd.DataType = EnumDataType.QingDan;
                    curQd.Cslb = 2;
                    headTarget = curQd;
                    break;
                case "JCsxm":
                    //单位工程技术措施项目
                    QingBiaoData tempycs = AddToList(rdr, cfgdata,curDw.ListCsxm);
                    tempycs.DataType = EnumDataType.FenBu;
                    tempycs.Cslb = 1;
                    headTarget = tempycs;
                    break;
                case "CsQd"://技术措施清单
                    QingBiaoData tempjs = AddToList(rdr, cfgdata,curDw.ListCsxm);
                    tempjs.DataType = EnumDataType.Cs;
                    tempjs.Cslb = 1;
                    // This nests like Qd, but only Children is updated; Parent is not assigned
                    // here.
                    QingBiaoData lastjs = curDw.ListCsxm.LastOrDefault(item => item.DataType == EnumDataType.FenBu);
                    if (lastjs != null && tempjs.Level > lastjs.Level)
                    {
                        lastjs.Children.Add(tempjs);
                    }
                    headTarget = tempjs;
                    break;
                case "JAqwmf":
                    // The last ListCsxm row is the parent, so a measure row must have been read
                    // first. On an empty list the indexer throws ArgumentOutOfRangeException.
                    QingBiaoData tempParentX = curDw.ListCsxm[curDw.ListCsxm.Count - 1];
                    QingBiaoData temp1x = AddToList(rdr, cfgdata, tempParentX.Children);
                    temp1x.DataType = EnumDataType.Aqwmf;
                    temp1x.Cslb = 1;
                    break;
                case "AddJAqwmf":
                    // Unlike JAqwmf, this row stays at the top level of ListCsxm.
                    QingBiaoData temp1sx = AddToList(rdr, cfgdata, curDw.ListCsxm);
                    temp1sx.DataType = EnumDataType.Aqwmf;
                    temp1sx.Cslb = 1;
                    break;
                case "GcQd":
                    curQd = AddToList(rdr, cfgdata,curDw.ListCsxm);
                    curQd.DataType = EnumDataType.Cs;
                    // Sublb values 1 to 4 tell apart the GcQd, DeQd, ZcQd and JTyt rows, which are
                    // all typed Cs. Only GcQd and DeQd become curQd.
                    curQd.Sublb = 1;
                    break;
                case "DeQd":
                    curQd = AddToList(rdr, cfgdata, curDw.ListCsxm);
                    curQd.DataType = EnumDataType.Cs;
                    curQd.Sublb = 2;
                    break;
                case "ZcQd":
                    QingBiaoData tempzc = AddToList(rdr, cfgdata, curDw.ListCsxm);
                    tempzc.DataType = EnumDataType.Cs;
                    tempzc.Sublb = 3;
                    break;
                case "JTyt":
                    QingBiaoData tempyt = AddToList(rdr, cfgdata, curDw.ListCsxm);
                    tempyt.DataType = EnumDataType.Cs;
                    tempyt.Sublb = 4;
                    break;
                case "Dwhzb":
                    //单位汇总表
                    headTarget = AddToList(rdr, cfgdata, curDw.ListDwhz);
                    break;
                case "GfsjFb":
                    //规费 
                    AddToList(rdr, cfgdata,curDw.ListGfsj);
                    break;
                case "Qtxm":
                    //暂估价,计日工暂估价计入其他项目费
                    QingBiaoData tempqt = AddToList(rdr, cfgdata,curDw.ListQtxm);
                    tempqt.DataType = EnumDataType.Qtxm;
                    headTarget = tempqt;
                    break;
                case "Zlje":
                    //专利金额
                    AddToList(rdr, cfgdata,curDw.ListQtxmEx).DataType = EnumDataType.Zlje;
                    break;
                case "Zygczg":
                    AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.Zygczg;
                    break;
                case "Jrg":
                    AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.Jrg;
                    break;
                case "JrgMx":
                    // The parent is the last ListQtxmEx row of any type, so the matching Jrg row
                    // must be the one read just before. An empty list throws.
                    QingBiaoData tempjrPar = curDw.ListQtxmEx[curDw.ListQtxmEx.Count-1];
                    QingBiaoData tempjr=AddToList(rdr, cfgdata, tempjrPar.Children);
                    tempjr.DataType = EnumDataType.JrgMx;
                    tempjr.Parent = tempjrPar;
                    headTarget = tempjr;
                    break;
                case "Jjcx":
                    //计价程序
                    AddToList(rdr, cfgdata, curDw.ListJjcx);
                    break;
                case "Jjxs":
                    // Rates go under the last ListJjcx row, which must exist.
                    QingBiaoData jjxs = curDw.ListJjcx[curDw.ListJjcx.Count - 1];
                    AddToList(rdr, cfgdata, jjxs.Children);
                    break;
                case "Zcb":
                    // The parent is looked up before the new row is added. The new row stays in
                    // ListQtxmEx and, when a Qz row exists, is also put under the latest one.
                    QingBiaoData zcb = curDw.ListQtxmEx.LastOrDefault(item => item.DataType == EnumDataType.Spqz);
                    QingBiaoData zcb1 = AddToList(rdr, cfgdata, curDw.ListQtxmEx);
                    zcb1.DataType = EnumDataType.Zcbfwf;
                    if (zcb != null)
                    {
                        zcb.Children.Add(zcb1);
                    }
                    break;
                case "ZcbBT":
                    AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.ZcbfwfBt;
                    break;
                case "Zjxmjdk":
                    AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.ZjxmjdkzffjMx;
                    break;
                case "ZjxmjdkMx":
                    // Details go under the last Zjxmjdk row (type ZjxmjdkzffjMx); without one
                    // they are dropped.
                    QingBiaoData zjxmjdkPar = curDw.ListQtxmEx.LastOrDefault(item => item.DataType == EnumDataType.ZjxmjdkzffjMx);
                    if (zjxmjdkPar != null)
                    {
                        AddToList(rdr, cfgdata, zjxmjdkPar.Children);
                    }
                    break;
                case "Zhtzj":
                    AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.Clzg;
                    break;
                case "Clzg":
                    // Material rows are imported only after a header whose 选中 value is 暂估. With no
                    // header, a missing key (flg becomes null) or any other value, the element is
                    // skipped.
                    if (headData != null)
                    {
                        string flg = "";
                        headData.DicData.TryGetValue("选中", out flg);
                        if (flg == "暂估")
                        {
                            AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.Clzg;
                        }
                    }
                    break;
                case "Fcrzj":
                    AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.FaBaoRenCl;
                    break;
                case "FcrX":
                    // Attributes go straight into the unit's own dictionary through
                    // rdr.GetAttribute rather than MyGetAttribute. A key already present makes Add
                    // throw.
                    foreach (var item in cfgdata.DicEleName)
                    {
                        curDw.DicData.Add(item.Key, rdr.GetAttribute(item.Value));
                    }
                    break;
                case "Zbrzj":
                    AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.ChengBaoRenZsCl;
                    break;
                case "Cbrzj":
                    AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.ChengBaoRenCeCl;
                    break;
                case "Rcj":
                    AddToList(rdr, cfgdata, curDw.ListRcjhzMx);
                    break;
                case "RcjMx":
                    // Details go under the last ListRcjhzMx row, so an Rcj row must precede them.
                    QingBiaoData rcjZMx  = curDw.ListRcjhzMx[curDw.ListRcjhzMx.Count-1];
                    AddToList(rdr, cfgdata, rcjZMx.Children);
                    break;
                case "Pcb":
                    AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.PbclMx;
                    break;
                case "PcbMx":
                    // PcbMx rows go to the current item's ListRcj, not under the Pcb row.
                    AddToList(rdr, cfgdata, curQd.ListRcj);
                    break;
                case "De":
                    //单位
                    curDe = AddToList(rdr, cfgdata, curQd.Children);
                    curDe.DataType = EnumDataType.De;
                    curDe.Parent = curQd;
                    break;
                case "DeX":
                    //单位子内容
                    AddToList(rdr, cfgdata, curDe.ListRcj).Parent = curDe;
                    break;
                case "Zbgyss":
                    AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.Zbgyss;
                    break;
                case "Zbgyjx":
                    AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.Zbgyjx;
                    break;
                case "Zbgycl":
                    AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.Zbgycl;
                    break;
                case "Pscl":
                    AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.Pscl;
                    break;
                case "Zhbw":
                    // Once any header has been read, Zhbw items go to ListCsxm with Cslb 2.
                    // Otherwise they go to ListFbfx with Cslb 0. Nesting then follows the Qd rule
                    // within the chosen list.
                    int flagwz = 0;
                    List<QingBiaoData> lsParentwz = curDw.ListFbfx;
                    if (headData != null)
                    {
                        lsParentwz = curDw.ListCsxm;
                        flagwz = 2;
                    }
                    curQd = AddToList(rdr, cfgdata, lsParentwz);
                    curQd.DataType = EnumDataType.QingDan;
                    curQd.Cslb = flagwz;
                    //为了挂子节点，直接在这里查找
                    QingBiaoData lvDatawz = lsParentwz.LastOrDefault(item => item.DataType == EnumDataType.FenBu);
                    if (lvDatawz != null && curQd.Level > lvDatawz.Level)
                    {
                        lvDatawz.Children.Add(curQd);
                        curQd.Parent = lvDatawz;
                    }
                    break;
                case "UNREADABLE_1":
                    // These two cases swap which of fbfxFlag and csxmFlag holds the value the
                    // following cases test. That decides whether rows go to ListFbfx or ListCsxm.
                    fbfxFlag = "UNREADABLE_ON";
                    csxmFlag = "UNREADABLE_OFF";
                    break;
                case "UNREADABLE_2":
                    csxmFlag = "UNREADABLE_ON";
                    fbfxFlag = "UNREADABLE_OFF";
                    break;
                case "UNREADABLE_3":
                    // Each flag is checked on its own. Before either switching case has run,
                    // neither matches and the row is dropped. qdFlag and fbFlag record that this
                    // case, not the next one, ran last.
                    if (fbfxFlag == "UNREADABLE_ON")
                    {
                        AddToList(rdr, cfgdata, curDw.ListFbfx).DataType = EnumDataType.FenBu;
                    }
                    if (csxmFlag == "UNREADABLE_ON")
                    {
                        AddToList(rdr, cfgdata, curDw.ListCsxm).DataType = EnumDataType.FenBu;
                    }
                    qdFlag = "UNREADABLE_OFF";
                    fbFlag = "UNREADABLE_ON";
                    break;
                case "UNREADABLE_4":
                    if (fbfxFlag == "UNREADABLE_ON")
                    {
                        // Items are nested under the latest FenBu row by the same depth rule as
                        // Qd, but without setting Parent.
                        curQd = AddToList(rdr, cfgdata, curDw.ListFbfx);
                        curQd.DataType = EnumDataType.QingDan;
                        QingBiaoData fbData = curDw.ListFbfx.LastOrDefault(item => item.DataType == EnumDataType.FenBu);
                        if (fbData != null && curQd.Level > fbData.Level)
                        {
                            fbData.Children.Add(curQd);
                        }
                    }
                    if (csxmFlag == "UNREADABLE_ON")
                    {
                        QingBiaoData csData = AddToList(rdr, cfgdata, curDw.ListCsxm);
                        // Indexing DicData throws KeyNotFoundException when the configuration does
                        // not map this key. Rows matching neither value stay in ListCsxm untyped
                        // here and do not become curCs.
                        if (csData.DicData["UNREADABLE_KEY_1"] == "UNREADABLE_VAL_1")
                        {
                            csData.DataType = EnumDataType.Cs;
                            csData.Cslb = 1;
                            QingBiaoData lastCs = curDw.ListCsxm.LastOrDefault(item => item.DataType == EnumDataType.FenBu);
                            if (lastCs != null && csData.Level > lastCs.Level)
                            {
                                lastCs.Children.Add(csData);
                            }
                            curCs = csData;
                        }
                        else if (csData.DicData["UNREADABLE_KEY_1"] == "0" || csData.DicData["UNREADABLE_KEY_1"] == "UNREADABLE_VAL_2")
                        {
                            csData.DataType = EnumDataType.QingDan;
                            csData.Cslb = 2;
                            curCs = csData;
                        }
                    }
                    qdFlag = "UNREADABLE_ON";
                    fbFlag = "UNREADABLE_OFF";
                    break;
                case "UNREADABLE_5":
                    // Fields are merged only right after an item case, when qdFlag is set and
                    // fbFlag is cleared. ReadData is given no target list. The element must sit
                    // deeper than curQd, and Add throws on a key the item already has.
                    if (fbfxFlag == "UNREADABLE_ON" && fbFlag == "UNREADABLE_OFF" && qdFlag == "UNREADABLE_ON")
                    {
                        QingBiaoData qdZcData = ReadData(rdr, cfgdata);
                        if (curQd != null && qdZcData.Level > curQd.Level)
                        {
                            foreach (var kv in qdZcData.DicData)
                            {
                                curQd.DicData.Add(kv.Key, kv.Value);
                            }
                        }
                    }
                    if (csxmFlag == "UNREADABLE_ON" && fbFlag == "UNREADABLE_OFF" && qdFlag == "UNREADABLE_ON")
                    {
                        QingBiaoData csZcData = ReadData(rdr, cfgdata);
                        // Only a current measure row with Cslb 2 takes the merged fields.
                        if (curCs != null && curCs.Cslb == 2 && csZcData.Level > curCs.Level)
                        {
                            foreach (var kv in csZcData.DicData)
                            {
                                curCs.DicData.Add(kv.Key, kv.Value);
                            }
                        }
                    }
                    break;
                case "UNREADABLE_6":
                    // Quotas are read only while fbfxFlag has the tested value. curQd must already
                    // be set, or accessing Children throws.
                    if (fbfxFlag == "UNREADABLE_ON")
                    {
                        curDe = AddToList(rdr, cfgdata, curQd.Children);
                        curDe.DataType = EnumDataType.De;
                        curDe.Parent = curQd;
                    }
                    break;
                case "UNREADABLE_7":
                    QingBiaoData csxmData = AddToList(rdr, cfgdata, curDw.ListCsxm);
                    // The configuration must map this key, or the lookup throws. Either branch
                    // makes the row curQd, so later quotas and components attach to it.
                    if (csxmData.DicData["UNREADABLE_KEY_2"] == "0")
                    {
                        csxmData.DataType = EnumDataType.Cs;
                        csxmData.Cslb = 1;
                        QingBiaoData lastCsxm = curDw.ListCsxm.LastOrDefault(item => item.DataType == EnumDataType.FenBu);
                        if (lastCsxm != null && csxmData.Level > lastCsxm.Level)
                        {
                            lastCsxm.Children.Add(csxmData);
                        }
                        curQd = csxmData;
                    }
                    else if (csxmData.DicData["UNREADABLE_KEY_2"] == "UNREADABLE_VAL_1")
                    {
                        csxmData.DataType = EnumDataType.QingDan;
                        csxmData.Cslb = 2;
                        curQd = csxmData;
                    }
                    break;
                case "ZhdjZc":
                    // The component's values are joined with commas in the dictionary's
                    // enumeration order. They are appended to curQd's ZhdjZc entry with no
                    // separator between elements. For example, "a,b" from one element followed by
                    // "c" from the next gives "a,bc".
                    QingBiaoData zcData = ReadData(rdr, cfgdata);
                    if (!curQd.DicData.ContainsKey("ZhdjZc"))
                        curQd.DicData.Add("ZhdjZc","");
                    string ctt = string.Join(",", zcData.DicData.Values.ToArray());
                    curQd.DicData["ZhdjZc"] += ctt;
                    break;
                case "YhdjZc":
                    //优化项目扉页
                    headData = AddToList(rdr, cfgdata, curDw.ListQtxmEx);
                    headData.DataType = EnumDataType.Jrg;
                    break;
                case "YhdjZcExCs":
                    QingBiaoData data1 = AddToList(rdr, cfgdata, curDw.ListCsxm);//措施项目
                    data1.DataType = EnumDataType.FenBu;
                    data1.Cslb = 2;
                    // This measure row is stored both as a new row and as the header.
                    headData = data1;
                    break;
                case "YhdjZcNohead":
                    // Reads a header without creating a row.
                    headData = ReadData(rdr, cfgdata);
                    break;
                case "YhdjZcNoCheckhead":
                    headData = ReadData(rdr, cfgdata);
                    // Only the 选中 key is kept, so later headTarget rows get nothing merged while
                    // Clzg still sees the selection. Keys are copied to a list first, because
                    // removing entries while enumerating the live key collection would throw.
                    foreach (var item in headData.DicData.Keys.ToList())
                    {
                        if (item != "选中")
                        {
                            headData.DicData.Remove(item);
                        }
                    }
                    break;
                case "DwZs":
                    QingBiaoData data12 = AddToList(rdr, cfgdata, curDw.ListQtxmEx);
                    // The tag name and depth are recorded so ReadQingBiaoNodes can rebuild the
                    // nested certificate content. Empty elements have no children to read.
                    data12.DicData.Add("标签名", rdr.Name);
                    data12.Level = rdr.Depth;
                    data12.DataType = EnumDataType.Zszb;
                    if (!rdr.IsEmptyElement)
                    {
                        ReadQingBiaoNodes(rdr, data12);
                    }
                    break;
                case "Zsxx":
                    QingBiaoData zsxxdata = ReadData(rdr, cfgdata);
                    // GetCurrentZsxx chooses the row to fill; when it returns null the fields are
                    // discarded. Add throws on a duplicate key.
                    var targetDic = GetCurrentZsxx();
                    if (targetDic == null) { break; }
                    foreach (var item in zsxxdata.DicData)
                    {
                        targetDic.DicData.Add(item.Key, item.Value);
                    }
                    break;
                case "Qdtz":
                    // Features and, below, work contents go to curQd.OtherChildren, not to
                    // Children.
                    AddToList(rdr, cfgdata, curQd.OtherChildren).DataType = EnumDataType.Qdtz;
                    break;
                case "GfsjFbEx":
                    AddToList(rdr, cfgdata, curDw.ListGfsj).DataType = EnumDataType.GfsjEx;
                    break;
                case "Gznr":
                    AddToList(rdr, cfgdata, curQd.OtherChildren).DataType = EnumDataType.Gznr;
                    break;
                case "Qz":
                    AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.Spqz;
                    break;
                case "Qtlx":
                    AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.Qtlx;
                    break;
                case "TbjcdjMx":
                    AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.TbjcdjMx;
                    break;
                case "TbhntclMx":
                    AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.TbhntclMx;
                    break;
                case "zhdj":
                    // Components apply only to an item that has no quota yet. A quota read for an
                    // earlier item does not block components of the current item.
                    if (curDe == null || curDe.Parent != curQd)
                    {
                        AddToList(rdr, cfgdata, curQd.OtherChildren).DataType = EnumDataType.ZhdjZcMx;
                    }
                    break;
                case "DFL_SY":
                    // The previous last row is fetched before adding, so it is the row read just
                    // before this one. The first row fixes baseLevel and gets Level "0"; later
                    // rows store their depth relative to it. For example, baseLevel 4 and depth 6
                    // give "2".
                    QingBiaoData lvdataDFL_SY = curDw.ListFbfx.LastOrDefault();
                    QingBiaoData dflData = AddToList(rdr, cfgdata, curDw.ListFbfx);
                    dflData.DataType = EnumDataType.FenBu;
                    if (lvdataDFL_SY != null)
                    {
                        dflData.DicData.Add("Level", (dflData.Level - baseLevel).ToString());
                        // A deeper row nests under the previous row. Otherwise it goes under the
                        // latest row exactly one level shallower, and with no such row it stays
                        // top-level.
                        if (lvdataDFL_SY.Level < dflData.Level)
                        {
                            lvdataDFL_SY.Children.Add(dflData);
                            dflData.Parent = lvdataDFL_SY;
                            break;
                        }
                        QingBiaoData tempDFLSY1 = curDw.ListFbfx.LastOrDefault((item) => item.Level == dflData.Level - 1);
                        if (tempDFLSY1 != null)
                        {
                            tempDFLSY1.Children.Add(dflData);
                            dflData.Parent = tempDFLSY1;
                            break;
                        }
                    }
                    else
                    {
                        baseLevel = dflData.Level;
                        dflData.DicData.Add("Level", "0");
                    }
                    break;
                case "QingD_SY":
                    QingBiaoData lvData_QingD_SY = curDw.ListFbfx.LastOrDefault();
                    QingBiaoData qdSyData = AddToList(rdr, cfgdata, curDw.ListFbfx);
                    qdSyData.DataType = EnumDataType.QingDan;
                    // Relative level is stored even for the first row, using whatever baseLevel
                    // currently holds.
                    qdSyData.DicData.Add("Level", (qdSyData.Level - baseLevel).ToString());
                    if (lvData_QingD_SY != null)
                    {
                        // When the new item is not deeper than the previous row, its parent is the
                        // latest row exactly one level shallower.
                        if (lvData_QingD_SY.Level < qdSyData.Level)
                        {
                            lvData_QingD_SY.Children.Add(qdSyData);
                            qdSyData.Parent = lvData_QingD_SY;
                        }
                        else
                        {
                            QingBiaoData tempQingD_SY1 = curDw.ListFbfx.LastOrDefault((item) => item.Level == qdSyData.Level - 1);
                            tempQingD_SY1.Children.Add(qdSyData);
                            qdSyData.Parent = tempQingD_SY1;
                        }
                    }
                    // The item becomes curQd whether or not it was nested.
                    curQd = qdSyData;
                    break;
                case "TypeA":
                    AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.TypeA;
                    break;
                case "TypeB":
                    AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.TypeB;
                    break;
                case "TypeC":
                    AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.TypeC;
                    break;
                case "TypeD":
                    AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.TypeD;
                    break;
                case "TypeE":
                    AddToList(rdr, cfgdata, curDw.ListQtxmEx).DataType = EnumDataType.TypeE;
                    break;
                // Unknown labels are only logged, and no state changes.
                default:
                    string e = "没有配置EBS二次加载信息：" + Lb;
                    _log.WriteLog(e);
                    break;
            }
            // Header fields except 选中 are added to the row chosen above. Add throws if that row
            // already has one of these keys. Cases that leave headTarget null, or run before any
            // header exists, skip this step.
            if (headTarget != null && headData != null)
            {
                foreach (var item in headData.DicData)
                {
                    if (item.Key != "选中")
                        headTarget.DicData.Add(item.Key, item.Value);
                }
            }
        }
    }
}
