/*
 * Extends the base import's delayed initialization with rules chosen by the project's Lb level.
 * Level 2 only sets 备案编号. Level 3 builds 备案编号 from the project and its parent, and copies
 * normalized quantities into 含税预算编制价 for QingDan items and for the children of Jrg rows. It also
 * replaces empty change fields with "无". When the parent project's 工程性质 is "无", it then fills 单价
 * from labor costs and from the rates of selected TypeB rows. Other Lb values change nothing.
 */
using System;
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
    /// 舟山海域限制,导入备案编码=监管编码
    /// </summary>
    public class Import_zhoushan: Import
    {
        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);

            //处理导入备案编码=监管编码
            InitBizApprove(gc);
        }
        /// <summary>
        /// 处理导入备案编码=监管编码
        /// </summary>
        /// <param name="f"></param>
        void InitBizApprove(Dwgc f)
        {
            if (f.Lb == 2)//清表
            {
                f.DicData["备案编号"] = f.Bh + f.Mc;//第一次导入的 备案编号数据库会删掉清表行，导入后提取数据就没这个信息了，所以第二次选择同一个文件时提取不到这个信息，设置个默认值
            }
            else if (f.Lb == 3)//分部
            {
                // Joins the project's own Bh and Mc, a dot, then the parent's Bh and Mc; for
                // example Bh "01", Mc "A", parent "1" and "B" give "01A.1B". Parent must be
                // non-null here.
                f.DicData["备案编号"] = f.Bh + f.Mc + "." + f.Parent.Bh + f.Parent.Mc;
                //预算书上传,对数量中的科学计数形式导入后回填
                foreach (QingBiaoData d in f.ListFbfx.Union(f.ListCsxm).Where(p => p.DataType == EnumDataType.QingDan))
                {
                    string tmp = TrimE(d.Sl);
                    // Both branches store the same value; the check keeps Add from being called on
                    // a key that is already present.
                    if (!d.DicData.Keys.Contains("含税预算编制价"))
                    {
                        d.DicData.Add("含税预算编制价", tmp);
                    }
                    else
                    {
                        d.DicData["含税预算编制价"] = tmp;
                    }

                    // Only keys that exist and hold an empty string become "无"; missing keys stay
                    // absent.
                    if (d.DicData.Keys.Contains("变更编号") && d.DicData["变更编号"].ToString() == "")
                    {
                        d.DicData["变更编号"] = "无";
                    }
                    if (d.DicData.Keys.Contains("变更名称") && d.DicData["变更名称"].ToString() == "")
                    {
                        d.DicData["变更名称"] = "无";
                    }
                }
                //其他项目
                foreach (QingBiaoData d in f.ListQtxmEx.Where(p => p.DataType == EnumDataType.Jrg))
                {
                    foreach (QingBiaoData tmpdata in d.Children)
                    {
                        string tmp = TrimE(tmpdata.Sl);
                        if (!tmpdata.DicData.Keys.Contains("含税预算编制价"))
                        {
                            tmpdata.DicData.Add("含税预算编制价", tmp);
                        }
                        else
                        {
                            tmpdata.DicData["含税预算编制价"] = tmp;
                        }
                    }
                }
                if(f.xmParent.Xmxx.DicData["工程性质"] == "无")
                {
                    // For TypeA rows, 单价 becomes whatever 人工费 holds.
                    foreach (QingBiaoData d in f.ListQtxmEx.Where(p => p.DataType == EnumDataType.TypeA))
                    {
                        d.DicData["单价"] = d.DicData["人工费"];
                    }
                    var qjyj = f.ListQtxmEx.Where(p => p.DataType == EnumDataType.TypeB && p.Xmlb == "括号").FirstOrDefault();//取出临时设施，措施费实施字段存储的就是此临时设施及安装部分
                    // FirstOrDefault takes the first TypeB row for each Xmlb label; if none
                    // matches, the rows that depend on it below keep their current 单价.
                    var tdyj = f.ListQtxmEx.Where(p => p.DataType == EnumDataType.TypeB && p.Xmlb == "无").FirstOrDefault();
                    var gkyj = f.ListQtxmEx.Where(p => p.DataType == EnumDataType.TypeB && p.Xmlb == "其他工料机").FirstOrDefault();
                    
                    // 安全措施费 rows take the Fl rate of the "无" row, and 临时措施费 rows take the Fl rate
                    // of the "括号" row.
                    foreach (QingBiaoData d in f.ListDwhz.Where(p => p.Fylb == "安全措施费" || p.Fylb == "临时措施费"))
                    {
                        if (d.Fylb=="安全措施费")
                        {
                            if (tdyj != null)
                                d.DicData["单价"] = tdyj.Fl.ToString();
                        }
                        else if (d.Fylb== "临时措施费")
                        {
                            if(qjyj!=null)
                                d.DicData["单价"] = qjyj.Fl.ToString();
                        }
                    }
                    // Cs rows labelled 生产企业管理费 take the Fl rate of the "其他工料机" row.
                    foreach (QingBiaoData d in f.ListCsxm.Where(p => p.DataType == EnumDataType.Cs && p.Xmlb == "生产企业管理费"))
                    {
                        if (gkyj != null)
                            d.DicData["单价"] = gkyj.Fl.ToString();
                    }
                }
            }
        }
        string TrimE(object f)
        {
            // Only strings containing an uppercase E are changed: every dot is removed, then
            // trailing zeros and a trailing dot are trimmed. Any other value comes back as its
            // ToString. A null argument throws on ToString.
            if (f.ToString().IndexOf("E") != -1)//科学形式的数字替换成正常数字字符串
            {
                return f.ToString().Replace(".", "").TrimEnd('0').TrimEnd('.');
            }
            return f.ToString();
        }
    }
}
