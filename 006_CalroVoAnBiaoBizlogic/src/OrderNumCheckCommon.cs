/*
 * Sorts heading-number text into two styles and builds the error point reported when one page span
 * mixes them. Both checks first cut away any text up to “序号结构为--” and trim, so the regexes see
 * only the number itself. The two range lists start empty and nothing here adds to them.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CalroVo.AnBiao.Core.Common;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic
{
    public class OrderNumCheckCommon
    {
        public Dictionary<int, string> LevelNames;

        /// <summary>
        /// 01 类编号（1.1、1.2.3）的检查范围：标题段落序号、起始页、结束页
        /// </summary>
        public List<Tuple<int, int, int>> OrderNumRangeListType01 = new List<Tuple<int, int, int>>();

        /// <summary>
        /// 02 类编号（一、（一）、1)、a)）的检查范围：标题、段落序号、起始页、结束页
        /// </summary>
        public List<Tuple<TitleFormatOC, int, int, int>> OrderNumRangeListType02 = new List<Tuple<TitleFormatOC, int, int, int>>();

        /// <summary>
        /// 编号文字中“序号结构为--”之后的部分（没有时为全部）
        /// </summary>
        private static string OrderPart(string orderNumStr)
        {
            string text = orderNumStr ?? "";
            int index = text.IndexOf("序号结构为--");
            // For example, "标题序号结构为-- 1.2 " becomes "1.2"; null becomes an empty string.
            return (index >= 0 ? text.Substring(index + "序号结构为--".Length) : text).Trim();
        }

        /// <summary>
        /// 是否为 01 类编号：阿拉伯数字以“.”分级，如 1、1.1、1.2.3
        /// </summary>
        public bool Pd1type(string orderNumStr)
        {
            // For example, "1", "1.2.3" and "1.2." match, while "1..2" and "" do not.
            return Regex.IsMatch(OrderPart(orderNumStr), @"^\d+(\.\d+)*\.?$");
        }

        /// <summary>
        /// 是否为 02 类编号：一、（一）、1)、(1)、a)、1、 等
        /// </summary>
        public bool Pd2type(string orderNumStr)
        {
            // For example, "三、", "（2）", "3)" and "a." match, while "1.1" does not.
            return Regex.IsMatch(OrderPart(orderNumStr), @"^([一二三四五六七八九十]+、|[（(][一二三四五六七八九十\d]+[）)]|\d+[)）、]|[a-zA-Z][)）.])$");
        }

        /// <summary>
        /// 01、02 两类编号混用时的错误点
        /// </summary>
        public DocErrorPoint ethErrorMsgLst(TitleFormatOC title, int startPage, int endPage)
        {
            // A null title gives a point with no owning paragraph.
            DocErrorPoint point = new DocErrorPoint(title == null ? null : title.ownerPara);
            point.ErrorTitle = "标题编号";
            point.ErrorMessage = string.Format("第{0}页至第{1}页的标题编号混用了“1.1”与“一、/(1)/a)”两种方式", startPage, endPage);
            point.errorMessage = point.ErrorMessage;
            point.PageNum = startPage;
            point.CheckResult = GlobalContext.CheckResult.ERROR;
            return point;
        }

        public OrderNumCheckCommon() {
        }
    }
}
