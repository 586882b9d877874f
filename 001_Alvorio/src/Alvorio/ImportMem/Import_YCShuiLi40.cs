/*
 * After the base delayed initialization, every QingDan item in ListFbfx and ListCsxm takes the 编号
 * of its first De-type child as its 大工费小工费 value.
 */
using System.Linq;
using System.Data.Common;
using System.Data.OleDb;
using System.Data;
using DataBaseInterFace.Model;
using System.Data.SqlClient;
using System.Windows.Forms;
namespace Alvorio.ImportMem
{
    /// <summary>
    /// 数据优化
    /// </summary>
    public class Import_YCShuiLi40 : Import
    {
        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);

            //预算书上传,大工费、小工费字段优化
            InitRegexCheck(gc);
        }
        //大工费小工费优化
        void InitRegexCheck(Dwgc f)
        {
            foreach (QingBiaoData list in f.ListFbfx.Union(f.ListCsxm).Where(o => o.DataType == EnumDataType.QingDan))
            {
                if (list.Children.Where(s => s.DataType == EnumDataType.De).FirstOrDefault()!=null)
                {
                    // Items with no De child keep whatever 大工费小工费 value they already had.
                    list.DicData["大工费小工费"] = list.Children.Where(s => s.DataType == EnumDataType.De).FirstOrDefault().DicData["编号"];
                }
            }
        }
    }
}
