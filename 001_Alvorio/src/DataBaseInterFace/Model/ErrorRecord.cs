/*
 * Builds a record of one failed check from a Dwgc object, a QingBiaoData row and a
 * ConfigData_QingBiao whose DicEleName map of string keys decides which values are copied. The
 * constructor fills the identifiers, using empty strings when gc or data is null. It then reads
 * the error code, check type, range endpoints and two note values from config keys; several of
 * those values are themselves keys looked up in data.DicData. Order matters:
 * getCheckTypeFromConfig sets propStr as a side effect, and later config keys may overwrite both
 * CheckType and propStr.
 */
using System;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Windows.Forms;
using ProtoBuf;

namespace DataBaseInterFace.Model
{
    public class ErrorRecord : ModelBase
    {
        /// <summary>
        /// gc and data may be null, but config is dereferenced without a check, so it must not be
        /// null.
        /// </summary>
        public ErrorRecord(Dwgc gc, QingBiaoData data, ConfigData_QingBiao config, string summary, string right, string error, decimal subvalue = 0)
        {
            this.GcBh = gc == null ? "" : gc.Bh;
            this.GcMc = gc == null ? "" : gc.Mc;
            this.DataXh = data == null ? "" : data.Xh;
            this.DataBh = data == null ? "" : data.Bh;
            // With no data row, the name falls back to the gc name, so DataMc can differ from
            // DataBh, which stays empty.
            this.DataMc = data == null ? (gc == null ? "" : gc.Mc) : data.Mc;
            this.Summary = summary;
            this.StrRight = right;
            this.StrError = error;
            // A missing "错误代码" key gives an empty ErrorCode rather than null.
            this.ErrorCode = config.DicEleName.ContainsKey("错误代码") ? config.DicEleName["错误代码"] : "";
            this.SubValue = subvalue;
            this.isOK = 0;
            setNumAB(data, config);
            // This call must come before the override checks below, because it assigns both
            // CheckType and a default propStr that those keys may then replace.
            this.CheckType = getCheckTypeFromConfig(config);
            // Containing the key is enough to override, even if its value is empty.
            if (config.DicEleName.ContainsKey("检查类型该类型优先"))
            {
                this.CheckType = config.DicEleName["检查类型该类型优先"];
            }
            if (config.DicEleName.ContainsKey("检查语句中指定使用的属性"))
            {
                propStr = config.DicEleName["检查语句中指定使用的属性"];
            }
            string val = null;
            // TryGetValue resets val to null when the key is absent, so Bz becomes "" instead of
            // reusing a previous value; the same holds for Bz2.
            config.DicEleName.TryGetValue("检查语句中指定使用的属性1××只对动态检查有效", out val);
            this.Bz = getValueStr(data, val);
            config.DicEleName.TryGetValue("检查语句中指定使用的属性2××只对动态检查有效", out val);
            this.Bz2 = getValueStr(data, val);
            // ClRef values fill in the number and name only when they are still empty after the
            // steps above.
            if (data != null && data.ClRef != null)
            {
                if (string.IsNullOrEmpty(DataBh))
                {
                    DataBh = data.ClRef.Bh;
                }
                if (string.IsNullOrEmpty(DataMc))
                {
                    DataMc = data.ClRef.Mc;
                }
            }
        }

        /// <summary>
        /// Ends up null unless a matched check type or the "检查语句中指定使用的属性" key sets it.
        /// </summary>
        public string propStr;

        /// <summary>
        /// Reads a two-part format and resolves each part as a key in data.DicData to fill NumA and
        /// NumB.
        /// </summary>
        private void setNumAB(QingBiaoData data, ConfigData_QingBiao conf)
        {
            if (conf.DicEleName.ContainsKey("指标值范围格式"))
            {
                // The split breaks on either '*' or ','. For example, "A*B" yields ["A","B"], so
                // NumA = DicData["A"]. "A,B,C" yields three parts and leaves both values null.
                string[] ss = conf.DicEleName["指标值范围格式"].Split('*', ',');
                if (ss.Length == 2)
                {
                    this.NumA = getValueStr(data, ss[0]);
                    this.NumB = getValueStr(data, ss[1]);
                }
            }
            else if (conf.DicEleName.ContainsKey("输出格式评审值1×输出格式"))
            {
                // This key is consulted only when the first key is absent; a present but malformed
                // first key leaves NumA and NumB null.
                string[] ss = conf.DicEleName["输出格式评审值1×输出格式"].Split('*', ',');
                if (ss.Length == 2)
                {
                    this.NumA = getValueStr(data, ss[0]);
                    this.NumB = getValueStr(data, ss[1]);
                }
            }
        }

        /// <summary>
        /// Returns "" when data is null, when the key is null or empty, or when DicData lacks the
        /// key; otherwise it returns the stored value.
        /// </summary>
        private string getValueStr(QingBiaoData data, string str)
        {
            if (data == null || string.IsNullOrEmpty(str))
            {
                return "";
            }
            string r = "";
            if (data.DicData.ContainsKey(str))
            {
                r = data.DicData[str];
            }
            return r;
        }

        public string GcBh { get; set; }

        public string GcMc { get; set; }

        public string DataXh { get; set; }

        public string DataBh { get; set; }

        public string DataMc { get; set; }

        public string Summary { get; set; }

        public string StrRight { get; set; }

        public string StrError { get; set; }

        public decimal SubValue { get; set; }

        public string ErrorCode { get; set; }

        public string CheckType { get; set; }

        /// <summary>
        /// Starts at 0 for every new record.
        /// </summary>
        public int isOK { get; set; }

        public string NumA { get; set; }

        public string NumB { get; set; }

        public string Bz { get; set; }

        public string Bz2 { get; set; }

        /// <summary>
        /// Takes the type name from "种类", or from "清单工程量计价" if the first key is missing, and maps
        /// it to display text; most cases also set propStr.
        /// </summary>
        private string getCheckTypeFromConfig(ConfigData_QingBiao config)
        {
            string str = "";
            string d = "";
            EnumDataType t = EnumDataType.Null;
            bool hav = config.DicEleName.TryGetValue("种类", out d);
            if (!hav)
            {
                hav = config.DicEleName.TryGetValue("清单工程量计价", out d);
            }
            if (hav)
            {
                // Only the text before the first comma is used. For example, "QingDan,x" becomes
                // "QingDan", which gives "清单" with propStr "清单已报价".
                d = d.Split(',')[0];
                if (d == "施工组织措施费" || d == "其他项目费" || d == "零星工作项目费")
                {
                    // These three names return null rather than "" and leave propStr untouched.
                    return null;
                }
                // If parsing fails, t holds the enum's default value rather than the Null set
                // above. The parse is case-sensitive.
                Enum.TryParse(d, out t);
            }

            switch (t)
            {
                case EnumDataType.FenBu:
                    str = "分部";
                    break;
                case EnumDataType.QingDan:
                    str = "清单";
                    propStr = "清单已报价";
                    break;
                case EnumDataType.Cs:
                    str = "措施";
                    propStr = "清单已报价";
                    break;
                case EnumDataType.Aqwmf:
                    str = "安全文明费";
                    propStr = "安全生产文明施工费C2";
                    break;
                case EnumDataType.Cs2:
                    str = "单价措施或总价措施";
                    propStr = "清单已报价";
                    break;
                case EnumDataType.De:
                    str = "单位工程";
                    propStr = "清单已报价";
                    break;
                case EnumDataType.DeRcj:
                    str = "单位工程人材机";
                    propStr = "人工费C3";
                    break;
                case EnumDataType.Qtxm:
                    str = "其他项目";
                    propStr = "不含税金额";
                    break;
                case EnumDataType.Zlje:
                    str = "总包服务费";
                    propStr = "计价公式C4";
                    break;
                case EnumDataType.ZyRcjXhMx:
                    str = "主要人材机指标消耗量明细";
                    propStr = "清单已报价";
                    break;
                case EnumDataType.Clzg:
                    str = "主要人材机指标消耗量明细";
                    propStr = "人工费C3";
                    break;
                case EnumDataType.Zygczg:
                    str = "专业工程暂估";
                    propStr = "计价公式C4";
                    break;
                // Some matched types set only the text and keep whatever propStr already held.
                case EnumDataType.Tsxmzg:
                    str = "特殊项目暂";
                    break;
                case EnumDataType.Jrg:
                    str = "计日工";
                    propStr = "计价公式C4";
                    break;
                case EnumDataType.Cgbgf:
                    str = "采购保管费";
                    break;
                case EnumDataType.Qtjysyf:
                    str = "其他技术经济指标";
                    break;
                case EnumDataType.Zcbfwf:
                    str = "暂列金额中包括的服务费";
                    propStr = "计价公式C4";
                    break;
                case EnumDataType.QtxmQtfy:
                    str = "其他项目里的其他费用";
                    break;
                case EnumDataType.FaBaoRenCl:
                    str = "法律政策性文件费中";
                    propStr = "人工费C3";
                    break;
                case EnumDataType.Jgsb:
                    str = "甲供设备";
                    propStr = "人工费C3";
                    break;
                case EnumDataType.Zgsb:
                    str = "暂估设备材料设备部分";
                    propStr = "人工费C3";
                    break;
                case EnumDataType.ChengBaoRenZsCl:
                    str = "甲供设备中：装饰材料部分";
                    propStr = "人工费C3";
                    break;
                case EnumDataType.ChengBaoRenCeCl:
                    str = "暂估设备材料材料部分";
                    propStr = "人工费C3";
                    break;
                case EnumDataType.Dwhz:
                    str = "单位（专业）工程费用分析汇总表";
                    propStr = "含税综合单价";
                    break;
                case EnumDataType.JrgMx:
                    str = "计日工中";
                    propStr = "计日工中人工含税合价";
                    break;
                case EnumDataType.Gfsj:
                    str = "规费税金";
                    propStr = "含税综合单价";
                    break;
                case EnumDataType.Rcjhz:
                    str = "人材机汇总";
                    propStr = "人工费C3";
                    break;
                case EnumDataType.Pbzc:
                    str = "拼包暂存数据";
                    break;
                case EnumDataType.QdRcj:
                    str = "清单计价";
                    propStr = "人工费C3";
                    break;
                // This case and the members listed after it return "" and leave propStr unchanged.
                case EnumDataType.Null:
                    break;
                case EnumDataType.ZcbfwfBt:
                    break;
                case EnumDataType.ZgsbBt:
                    break;
                case EnumDataType.ZgsbHj:
                    break;
                case EnumDataType.Zyzgcl:
                    break;
                case EnumDataType.ZyzgclBt:
                    break;
                case EnumDataType.GclQdBt:
                    break;
                case EnumDataType.GclQd:
                    break;
                case EnumDataType.Lhtxx:
                    break;
                case EnumDataType.LhtxxMx:
                    break;
                case EnumDataType.ZyzgclHj:
                    break;
                case EnumDataType.JgclBt:
                    break;
                case EnumDataType.JgsbBt:
                    break;
                case EnumDataType.JgclHj:
                    break;
                case EnumDataType.JgsbHj:
                    break;
                case EnumDataType.Qdmxbc:
                    break;
                case EnumDataType.DxhzBt:
                    break;
                case EnumDataType.Dxhz:
                    break;
                case EnumDataType.ZjxmjdkzffjMx:
                    break;
                case EnumDataType.ZjfjMx:
                    break;
                case EnumDataType.Jjcx:
                    break;
                case EnumDataType.JjcxMx:
                    break;
                case EnumDataType.Zbgyss:
                    break;
                case EnumDataType.Zbgyjx:
                    break;
                case EnumDataType.Zbgycl:
                    break;
                case EnumDataType.Zszb:
                    break;
                default:
                    break;
            }
            return str;
        }
    }
}
