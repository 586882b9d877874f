using System;
using System.Collections.Generic;
using System.Linq;
using DataBaseInterFace.Model;

namespace Alvorio.ImportMem
{
    public class Import_xjsl31 : Import
    {
        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);
            暂估价挂接(gc);
        }

        /// <summary>
        /// 暂估价挂接
        /// </summary>
        /// <param name="f"></param>
        private void 暂估价挂接(Dwgc f)
        {
            List<QingBiaoData> listlx = f.ListRcjhzMx;
            foreach (QingBiaoData item in f.ListQtxmEx.Where(o => o.DataType == EnumDataType.Zbgyjx))
            {
                // Only the first summary row matching code, name, unit and the Fbfxhj value is
                // used.
                foreach (QingBiaoData item1 in listlx)
                {
                    if (item.Bh == item1.Bh && item.Mc == item1.Mc && item.Dw == item1.Dw && item.DicData["Fbfxhj"] == item1.DicData["Fbfxhj"])
                    {
                        // Dictionary.Add throws if the key already exists, so an item that already
                        // holds these keys stops the import.
                        item.DicData.Add("htje", item1.DicData["jcdj"]);
                        item.DicData.Add("htgcl", item1.DicData["shuliang"]);
                        // An empty jcdj is read as 0. For example, with jcdj "" and Dj 0.4 the
                        // difference is 0 - 0.4 = -0.4, while htje still stores the empty string.
                        item.DicData.Add("yghhjje", (Convert.ToDecimal(item1.DicData["jcdj"] == "" ? "0" : item1.DicData["jcdj"]) - item1.Dj).ToString());
                        break;
                    }
                }
            }
        }
    }
}
