/*
 * Overrides the three CheckBase members Check, Optimize and GetCheckDetail. None of them touches
 * its arguments, and each returns null. Each instance also carries its own public, initially empty
 * list of error points.
 */
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using Newtonsoft.Json;
using CalroVo.AnBiao.Core.Model;
namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 表格线型
    /// </summary>
    [CheckMethod("Table", "Table", "", GlobalContext.CheckType.NONE, false)]
    public class TableLineCheckClass: CheckBase
    {
        /// <summary>
        /// The list starts empty for every new instance, and because it is public, outside code can
        /// read or fill it.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();
        /// <summary>
        /// None of the parameters is read, so the outcome is null whatever document is passed.
        /// </summary>
        public override CheckMsg Check(string id, Aspose.Words.Document doc, object filePath, FormatInfo formatinfos, LayoutCollector layoutCollector, int pageCount)
        {
            return null;
        }

        /// <summary>
        /// Leaves doc unchanged and returns a null CheckMsg.
        /// </summary>
        public override CheckMsg Optimize(Document doc, object filepath, FormatInfo formatinfos, LayoutCollector layoutCollector, int pageCount)
        {
            return null;
        }
        /// <summary>
        /// The detail is null independent of formatinfos.
        /// </summary>
        public override object GetCheckDetail(FormatInfo formatinfos)
        {
            return null;
        }
       

    }
}
