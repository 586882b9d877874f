/*
 * Declares three paragraph checks that derive from CheckBase and carry identical CheckMethod
 * attribute arguments. The caller reaches them through Check, Optimize and GetCheckDetail. In all
 * three classes these overrides return null without reading any argument, so neither checking nor
 * optimizing changes the Document. The private helpers in each class are not called by that
 * class's own methods. No state is shared between the classes: each holds its own rtnErrorMsgLst
 * field.
 */
using Aspose.Words.Layout;
using Aspose.Words;
using System.Collections.Generic;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// All three classes pass the same three attribute arguments, so attribute metadata alone
    /// cannot tell them apart; only the class type differs.
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleBoldLevel7CheckClass : CheckBase
    {
        /// <summary>
        /// Starts as null, and no method of this class assigns it, so anything reading it sees null
        /// unless code outside the class sets it.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = null;
        /// <summary>
        /// Returns null for every input; ruleId, doc, checkRule, formatInfo, layoutCollector and
        /// optimizeType are all ignored, and the document is neither read nor modified.
        /// </summary>
        public override CheckMsg Check(string ruleId, Document doc, object checkRule, FormatInfo formatInfo, LayoutCollector layoutCollector, int optimizeType)
        {
            
            return null;
        }

        /// <summary>
        /// Returns null and leaves doc untouched, so an optimize pass with this check makes no
        /// formatting change whatever optimizeType is.
        /// </summary>
        public override CheckMsg Optimize(Document doc, object checkRule, FormatInfo formatInfo, LayoutCollector layoutCollector, int optimizeType)
        {
            
            return null;
        }
        /// <summary>
        /// 检查错误添加
        /// </summary>
        private void AddCheckErrorPoint(string ruleId, Document doc, FormatInfo formatInfo, Paragraph paragraph, int pageIndex, bool bImage)
        {
            
        }
        
        /// <summary>
        /// 添加图片错误
        /// </summary>
        private void AddCheckImageErrorPoint(string ruleId, Paragraph paragraph, Font paraFont, string Message, FormatInfo formatInfo, Document doc, int pageIndex, Run checkRun = null)
        {
            
        }

        /// <summary>
        /// 修改错误内容
        /// </summary>
        private void OptimizeError(Font font, Paragraph paragraph, FormatInfo formatInfo)
        {
            
        }
        /// <summary>
        /// 取需要检查的数据，界面需要
        /// </summary>
        public  override object GetCheckDetail(FormatInfo formatInfo)
        {
            
            // Returns null whatever formatInfo holds, so a caller asking for this check's detail
            // data receives no object and must handle null.
            return null;
        }
    }
    /// <summary>
    /// Has the same members and the same attribute arguments as the level 7 class, and the same
    /// behaviour: its public overrides return null.
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleBoldLevel8CheckClass : CheckBase
    {
        public List<DocErrorPoint> rtnErrorMsgLst = null;
        /// <summary>
        /// Returns null for every argument combination, just as the level 7 Check does, without
        /// inspecting the document or layout.
        /// </summary>
        public override CheckMsg Check(string ruleId, Document doc, object checkRule, FormatInfo formatInfo, LayoutCollector layoutCollector, int optimizeType)
        {
            return null;
        }

        public override CheckMsg Optimize(Document doc, object checkRule, FormatInfo formatInfo, LayoutCollector layoutCollector, int optimizeType)
        {
            
            return null;
        }
        /// <summary>
        /// 检查错误添加
        /// </summary>
        private void AddCheckErrorPoint(string ruleId,Document doc,FormatInfo formatInfo, Paragraph paragraph, int pageIndex, bool bImage)
        {
            
        }
        /// <summary>
        /// 添加图片错误
        /// </summary>
        private void AddCheckImageErrorPoint(string ruleId, Paragraph paragraph, Font paraFont, string Message, FormatInfo formatInfo, Document doc, int pageIndex, Run checkRun = null)
        {
            
        }
        /// <summary>
        /// 修改错误内容
        /// </summary>
        private void OptimizeError(Font font, Paragraph paragraph, FormatInfo formatInfo)
        {
           
        }
        /// <summary>
        /// 取需要检查的数据，界面需要
        /// </summary>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            
            // Returns null regardless of formatInfo, matching the other two GetCheckDetail
            // overrides.
            return null;
        }
    }
    /// <summary>
    /// Third class with identical shape; Check, Optimize and GetCheckDetail each return null and
    /// read no arguments.
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleBoldLevel9CheckClass : CheckBase
    {
        public List<DocErrorPoint> rtnErrorMsgLst = null;
        /// <summary>
        /// Ignores every parameter and returns null, so a run of this check reports nothing for any
        /// paragraph.
        /// </summary>
        public override CheckMsg Check(string ruleId, Document doc, object checkRule, FormatInfo formatInfo, LayoutCollector layoutCollector, int optimizeType)
        {
            
            return null;
        }

        public override CheckMsg Optimize(Document doc, object checkRule, FormatInfo formatInfo, LayoutCollector layoutCollector, int optimizeType)
        {
            
            return null;
        }
        /// <summary>
        /// 检查错误添加
        /// </summary>
        private void AddCheckErrorPoint(string ruleId, Document doc, FormatInfo formatInfo, Paragraph paragraph, int pageIndex, bool bImage)
        {
            
        }
        /// <summary>
        /// 添加图片错误
        /// </summary>
        private void AddCheckImageErrorPoint(string ruleId, Paragraph paragraph, Font paraFont, string Message, FormatInfo formatInfo, Document doc, int pageIndex, Run checkRun = null)
        {
            
        }
        /// <summary>
        /// 修改错误内容
        /// </summary>
        private void OptimizeError(Font font, Paragraph paragraph, FormatInfo formatInfo)
        {

            
        }
        /// <summary>
        /// 取需要检查的数据，界面需要
        /// </summary>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            
            // Returns null for any formatInfo, including null, since the parameter is never
            // dereferenced.
            return null;
        }
    }
}
