/*
 * A document-check class that derives from CheckBase, is registered through the CheckMethod
 * attribute, and overrides Check, Optimize and GetCheckDetail. As shown, every method ignores its
 * arguments and returns a fixed value: null for the object- and string-returning ones, true for
 * each bool method, while the void methods have empty bodies. No method calls another, so there is
 * no required call order. The public fields rtnErrorMsgLst, encode and OrderNumSpitStr are
 * initialized but never read or written by these methods. GetMathcList takes a parameter also
 * named OrderNumSpitStr, which hides the field inside that method.
 */
using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.Layout;
using Aspose.Words.Lists;
using CalroVo.AnBiao.Core.Model;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using CalroVo.Bizlogic.QingBiaoEntity;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Doc", "Doc", "", GlobalContext.CheckType.NONE, false)]
    public class OrderNumberNewCheckClass : CheckBase
    {
        /// <summary>
        /// 错误列表
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();
        /// <summary>
        /// 编码格式
        /// </summary>
        public Encoding encode = null;
        /// <summary>
        /// 序号分隔符
        /// </summary>
        public string OrderNumSpitStr = ".,-";//可以用-进行分割或者用.进行分割或者用,进行分割

        /// <summary>
        /// 检查函数
        /// </summary>
        public override CheckMsg Check(string docPath, Document doc, object jObj, FormatInfo formatInfo, LayoutCollector layoutCollector, int checkType)
        {
            // Returns null for every input, so callers receive no CheckMsg and none of the helpers
            // below runs.
            return null;
        }

        /// <summary>
        /// Returns true without examining the paragraph or tmpCkType.
        /// </summary>
        private bool GetAllErrNumLst(string docPath, Document doc, FormatInfo formatInfo, LayoutCollector layoutCollector, Paragraph item, int tmpCkType)
        {
            return true;
        }

        /// <summary>
        /// 第一种类型序号的文字，如果没有就回去找第二种类型的序号文字
        /// </summary>
        public bool Get01TypeOrderNumText(Paragraph tmpP, string numStyle, FormatInfo formatInfo, LayoutCollector layoutCollector, int tmpCkType)
        {
            return true;
        }


        /// <summary>
        /// 获取 第二种序号的文本内容
        /// </summary>
        public bool Get02TypeOrderNumText(Paragraph tmpP, string numStyle, FormatInfo formatInfo, LayoutCollector layoutCollector, Document cDoc, int tmpCkType)
        {
            return true;
        }

        /// <summary>
        /// Returns null for any strVal, including empty or null input, so callers must not
        /// dereference the result.
        /// </summary>
        private string RemoveBlank(string strVal)
        {
            return null;
        }

        /// <summary>
        /// 返回所有错误的序号列表
        /// </summary>
        public bool GetAllKindsOfLevelErrNumLst(Paragraph tmpP, string numStyle, FormatInfo formatInfo, LayoutCollector layoutCollector, Document cDoc, int tmpCkType)
        {
            return true;
        }

        /// <summary>
        /// Empty body: nothing is added to rtnErrorMsgLst, whatever the arguments are.
        /// </summary>
        public void GetOederNumIsOkLst(string docPath, string item, OutlineLevel outlineLevel, string SaveOederNum, Paragraph paragraph, LayoutCollector layoutCollector, FormatInfo formatInfo)
        {

        }


        private bool IsHeadingStyle(string docPath, string OutlineLevelStyleName)
        {
            return true;
        }

        /// <summary>
        /// Returns null, so enumerating the result with foreach would throw a
        /// NullReferenceException.
        /// </summary>
        private MatchCollection MathcOrdererNum(string text, string docPath)
        {
            return null;
        }

        /// <summary>
        /// 检测序号是否匹配预先设定好的正则表达式
        /// </summary>
        public void GetMathcList(string str2, string docPath, bool isMathc, OutlineLevel outlineLevel, FormatInfo formatInfo, string OrderNumSpitStr)
        {

        }


        #region 序号检测规则
        /// <summary>
        /// 检测序号是否连续
        /// </summary>
        public bool CheckOederNumIsContinuation(string docPath, string item, Paragraph paragraph, LayoutCollector layoutCollector, List<ErrOrderNumResult> errOrderNumLst, Document doc, int dfsType, FormatInfo formatInfo)
        {
            // Returns true, and errOrderNumLst is neither read nor appended to.
            return true;
        }

        /// <summary>
        /// Returns true for any pair of strings, including identical or null ones.
        /// </summary>
        public bool CompareOrderNum(string orderNum1, string orderNum2, string docPath)
        {
            return true;
        }

        /// <summary>
        /// 将全角字符转换半角字符
        /// </summary>
        /// <param name="target">目标全角字符串</param>
        /// <returns>转换后的字符串</returns>
        public String ToDBC(String target)
        {
            // Returns null for every target.
            return null;
        }

        /// <summary>
        /// 传入数值，序号，序号类型来给统计表进行赋值错误的序号
        /// </summary>
        public List<String> AddZero(int numVal, List<String> tmpLst)
        {
            // Returns null and leaves tmpLst unchanged, whatever numVal is.
            return null;
        }
        #endregion

        /// <summary>
        /// Returns null regardless of document or checkType.
        /// </summary>
        public override CheckMsg Optimize(Document doc, object jObj, FormatInfo formatInfo, LayoutCollector layoutCollector, int checkType)
        {
            return null;
        }

        /// <summary>
        /// 获取检查详情
        /// </summary>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            // Returns null for any formatInfo.
            return null;
        }
    }
}
