/*
 * After the base delay init of a unit, fills in missing fields. Each ListGfsj item gets the
 * project name and number. Each ListQtxm item gets a "所属范围" of Xmlb_Mc. Rgf-type ListQtxmEx items
 * get price fields copied from the ListRcjhzMx row with the same "名称".
 */
using DataBaseInterFace.Model;
using System;
using System.Linq;

namespace Alvorio.ImportMem
{
    public class Import_sdfj41 : Import
    {
        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);
            //绑定工程信息到工日汇总
            Action<Dwgc> 初始化工日 = f =>
            {
                foreach (QingBiaoData item in f.ListGfsj)
                {
                    // Existing values are kept, and only absent keys are added.
                    if (!item.DicData.ContainsKey("工程名称"))
                        item.DicData.Add("工程名称", f.DicData["工程名称"]);
                    if (!item.DicData.ContainsKey("工程编号"))
                        item.DicData.Add("工程编号", f.DicData["工程编号"]);
                }
            };
            //绑定类别和名称到其他项目
            Action<Dwgc> 初始化来源 = f =>
            {
                foreach (QingBiaoData item in f.ListQtxm)
                {
                    if (!item.DicData.ContainsKey("所属范围"))
                        item.DicData.Add("所属范围", item.Xmlb+"_"+item.Mc);
                }
            };
           

            //绑定用工数量到人材机
            Action<Dwgc, string, string, string[]> 初始化数量 = (f, t, n, o) =>
            {
                // t is parsed by enum name, and the caller passes Rgf.ToString(), so it maps back
                // to Rgf.
                EnumDataType p = (EnumDataType)Enum.Parse(typeof(EnumDataType), t);
                foreach (var item in f.ListQtxmEx.Where(x => x.DataType == p))
                {
                    foreach (var str in o)
                    {
                        // The fields are pre-created as empty, so items with no matching row still
                        // carry them.
                        if (!item.DicData.ContainsKey(str))
                            item.DicData.Add(str, "");
                    }
                    foreach (var item1 in f.ListRcjhzMx)
                    {
                        if (item.DicData[n] == item1.DicData[n])
                        {
                            foreach (var str in o)
                            {
                                item.DicData[str] = item1.DicData[str];
                            }
                            // Only the first row whose n value matches is copied from.
                            break;
                        }
                    }
                }
            };
            初始化工日(gc);
            初始化来源(gc);
            初始化数量(gc, EnumDataType.Rgf.ToString(), "名称", new string[]{"市场价_单页","采购价_单页"});
        }
    }
}
