using System.Collections.Generic;

namespace CalroVo.Bizlogic.QingBiaoHelper
{
    /// <summary>
    /// Each table maps a display key to its stored value, and all callers share the same static
    /// instances, so any change made at run time is seen everywhere. In FontSizeDic, several keys
    /// share a value: 小三 and 三号 both give 16, and 小四 and 12 both give 12. Looking up a key by its
    /// value is therefore ambiguous. AlignmentsDic is keyed by the strings "0" to "3", not by
    /// integers.
    /// </summary>
    public partial class ABCheckPointEnum
    {
        /// <summary>
        /// 复选文字大小
        /// </summary>
        public static Dictionary<string, string> FontSizeDic = new Dictionary<string,string>(){
            {"12","12"},
            {"14","14"},
            {"16","16"},
            {"18","18"},
            {"21","21"},
            {"24","24"},
            {"小四","12"},
            {"四号","14"},
            {"小三","16"},
            {"三号","16"},
            {"小二","18"},
            {"二号","21"},
            {"小一","24"}
        };

        /// <summary>
        /// 字体
        /// </summary>
        public static Dictionary<string,string>  FontNameDic = new Dictionary<string,string>(){
            {"仿宋_GB2312","仿宋_GB2312"},
            {"黑体","黑体"},
            {"楷体_GB2312","楷体_GB2312"},
            {"华文细黑","华文细黑"},
            {"宋体","宋体"},
            {"微软雅黑","微软雅黑"},
            {"新宋体","新宋体"},
            {"幼圆","幼圆"},
            {"Arial","Arial"},
            {"Times New Roman","Times New Roman"}
        };                     

        /// <summary>
        /// 对齐方式
        /// </summary>
        public static Dictionary<string, string> AlignmentsDic = new Dictionary<string, string>() {
              {"0","左对齐"},
              {"1","居中"},
              {"2","右对齐"},
              {"3","两端对齐"}
        };

        /// <summary>
        /// 页面颜色
        /// </summary>
        public static Dictionary<string, string> PageColorDic = new Dictionary<string, string>() {
              {"red","red"},
              {"blue","blue"},
              {"black","black"},
              {"purple","purple"},
              {"orange","orange"},
              {"green","green"}
        };

        /// <summary>
        /// 标题级别
        /// </summary>
        public static Dictionary<string, string> TitleLevelDic = new Dictionary<string, string>() {
              {"一级标题","one"},
              {"二级标题","two"},
              {"三级标题","three"},
              {"四级标题","four"}
        };

    }
}
