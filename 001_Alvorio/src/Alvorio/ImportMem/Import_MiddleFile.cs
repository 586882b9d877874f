/*
 * Reads middle-file XML imports by overriding two hooks of Import: the file path gets ".xml"
 * appended, and element handling switches on a category string. A "单位" element builds a Dwgc from
 * the configured attribute names and, by its numeric Lb, merges into the project's xmdw, becomes a
 * top unit, or becomes a sub-unit of the current top unit. "清单" and "分部" records are read and
 * filed into the current unit's ListFbfx or ListCsxm by their Cslb value, and other categories
 * fall through to the base. The fields curDw, curDx, curQd, curDic and curMemdata carry state
 * between calls, so a unit must be read before the records it owns.
 */
using System.Collections.Generic;
using System.Xml;
using DataBaseInterFace.Model;

namespace Alvorio.ImportMem
{
    public class Import_MiddleFile : Import
    {
        protected override string GetDwgcPath(string path, string name)
        {
            return base.GetDwgcPath(path, name) + ".xml";
        }

        protected override IDicData SetAttrToData_Infinite(System.Xml.XmlReader rdr, ConfigData_Import cfgdata, string Lb = null)
        {
            // A non-empty Lb argument overrides the category from the configuration.
            if (string.IsNullOrEmpty(Lb))
            {
                Lb = cfgdata.Lb;
            }
            if (Lb == "单位")
            {
                Dwgc f = new Dwgc(3);
                f.str2decimal = dataFun.Str2Decimal;
                f.xmParent = xmData;
                f.Level = rdr.Depth;
                foreach (var item in cfgdata.DicEleName)
                {
                    // Each configured key maps to the attribute name whose value is read from the
                    // current element.
                    f.DicData.Add(item.Key, MyGetAttribute(rdr, item.Value));
                }

                string LbK = f.DicData["Lb"];
                // The configuration must yield an "Lb" value; int.Parse throws when it is not an
                // integer.
                f.Lb = int.Parse(LbK);
                switch (f.Lb)
                {
                    case 1://建设单位
                        // Case 1 copies the values onto xmdw, overwriting equal keys; f itself
                        // joins no list but is still returned.
                        f.DicData.Remove("Lb");
                        foreach (var item in f.DicData)
                        {
                            xmData.xmdw.DicData[item.Key] = (item.Value);
                        }
                        curDw = xmData.xmdw;
                        cfgdata.NeedSetRelationship = false;
                        break;
                    case 2: //单位工程
                        f.DicData.Remove("Lb");
                        f.Parent = xmData.xmdw;
                        xmData.gGcList.Add(f);
                        // Becoming curDx lets later level-3 units attach to this one.
                        curDx = f;
                        curDw = f;
                        cfgdata.NeedSetRelationship = false;
                        break;
                    case 3: //子单位
                        xmData.gGcList.Add(f);
                        curDw = f;
                        f.Parent = curDx;
                        // Before any level-2 unit is read, curDx is null, so the sub-unit gets a
                        // null parent and no child link.
                        if (curDx != null)
                        {
                            curDx.Children.Add(f);
                        }
                        cfgdata.NeedSetRelationship = false;
                        break;
                    default:
                        break;
                }
                // curDic follows curDw, which for Lb values outside 1–3 is still the previously
                // read unit.
                curDic = curDw.DicData;
                curMemdata = f;
            }
            else if (Lb == "清单")
            {
                curQd = ReadData(rdr, cfgdata);
                curDic = curQd.DicData;
                this.curQd.DataType = EnumDataType.QingDan;
                // A record with no "Cslb" key is read but added to no list.
                if (curDic.ContainsKey("Cslb"))
                {
                    int cslb_int = 0;
                    // A failed parse leaves 0, so a non-numeric "Cslb" goes to ListFbfx; "2"
                    // instead goes to ListCsxm and sets Cslb to 2.
                    int.TryParse(curDic["Cslb"],out cslb_int);
                    if (cslb_int == 0)
                    {
                        curDw.ListFbfx.Add(curQd);
                    }
                    else
                    {
                        curDw.ListCsxm.Add(curQd);
                        this.curQd.Cslb = cslb_int;
                    }
                }


            }
            else if (Lb == "分部")
            {
                // Unlike the "清单" branch, this leaves curQd and curDic untouched, so later records
                // still see the earlier ones.
                QingBiaoData de = ReadData(rdr, cfgdata);
                de.DataType = EnumDataType.FenBu;
                if (de.DicData.ContainsKey("Cslb"))
                {
                    int cslb_int = 0;
                    int.TryParse(de.DicData["Cslb"], out cslb_int);
                    if (cslb_int == 0)
                    {
                        curDw.ListFbfx.Add(de);
                    }
                    else
                    {
                        curDw.ListCsxm.Add(de);
                    }
                }
               
            }
                       
            else
            {
                return base.SetAttrToData_Infinite(rdr, cfgdata, Lb);
            }
            // Only the "单位" branch sets curMemdata, so list records return the last unit built.
            return curMemdata;
        }



    }
}
