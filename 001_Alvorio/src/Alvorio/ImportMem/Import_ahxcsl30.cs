/*
 * Before the base delayed-data setup runs, totals the material-detail children of each bill item
 * by their item code and stores each total on that item. Both the ListFbfx and ListCsxm lists are
 * handled the same way. Each key is DIC_HEBINGPINMU plus the child's code, and each value is kept
 * as a string.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using DataBaseInterFace;
using DataBaseInterFace.Model;
                      
namespace Alvorio.ImportMem
{
    public class Import_ahxcsl30 : Import
    {
        /// <summary>
        /// The merge runs first, so the merged keys are already in DicData when base.InitDelayData
        /// executes.
        /// </summary>
        protected override void InitDelayData(Dwgc dwgc)
        {
            MergeMaterialDetails(dwgc);
            base.InitDelayData(dwgc);
        }
        private void MergeMaterialDetails(Dwgc f)
        {
            foreach (var x in f.ListFbfx.Where(o => o.DataType == EnumDataType.QingDan))
            {
                foreach (var y in x.OtherChildren.Where(o => o.DataType == EnumDataType.ZhdjZcMx))
                {
                    //有合并的项目   
                    if (x.DicData.ContainsKey(DEFINE.DIC_HEBINGPINMU + y.DicData[DEFINE.PINMUBIANHAO]))
                    {
                        x.DicData[DEFINE.DIC_HEBINGPINMU + y.DicData[DEFINE.PINMUBIANHAO]] = (Convert.ToDouble(x.DicData[DEFINE.DIC_HEBINGPINMU + y.DicData[DEFINE.PINMUBIANHAO]]) + Convert.ToDouble(y.DicData[DEFINE.BENQI])) + "";
                    }
                    else
                    {
                        // First occurrence of a code stores the BENQI text unparsed.
                        x.DicData.Add(DEFINE.DIC_HEBINGPINMU + y.DicData[DEFINE.PINMUBIANHAO], y.DicData[DEFINE.BENQI]);
                    }
                }
            }
            // Same merge for the ListCsxm items, using the same key scheme.
            foreach (var x in f.ListCsxm.Where(o => o.DataType == EnumDataType.QingDan))
            {
                foreach (var y in x.OtherChildren.Where(o => o.DataType == EnumDataType.ZhdjZcMx))
                {
                    //有合并的项目   
                    if (x.DicData.ContainsKey(DEFINE.DIC_HEBINGPINMU + y.DicData[DEFINE.PINMUBIANHAO]))
                    {
                        x.DicData[DEFINE.DIC_HEBINGPINMU + y.DicData[DEFINE.PINMUBIANHAO]] = (Convert.ToDouble(x.DicData[DEFINE.DIC_HEBINGPINMU + y.DicData[DEFINE.PINMUBIANHAO]]) + Convert.ToDouble(y.DicData[DEFINE.BENQI])) + "";
                    }
                    else
                    {
                        x.DicData.Add(DEFINE.DIC_HEBINGPINMU + y.DicData[DEFINE.PINMUBIANHAO], y.DicData[DEFINE.BENQI]);
                    }
                }
            }
        }

    }
}
