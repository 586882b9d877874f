/*
 * Acts only as a detail provider for the application-name check. Check performs no inspection and
 * returns Pass, while GetCheckDetail returns the task's subject id together with the task's
 * APPLICATION_NAME_CHECK item value.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using Newtonsoft.Json;
using CalroVo.AnBiao.Bizlogic;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Doc", "Doc", "事项名称与发文字号检查", GlobalContext.CheckType.NONE, false)]
    public class NameOfApplicationCheckClass : CheckBase
    {
        public override CheckMsg Check(string tplname, Document doc, dynamic allSpec, FormatInfo info, LayoutCollector layoutCollector, int pagesSpaceDel)
        {
            return CheckMsg.Pass;
        }

        public override object GetCheckDetail(FormatInfo info)
        {
            string TaskSubjectId = info.GetTracker().Task.SubjectId;

            return new
            {
                SUBJECT_ID = TaskSubjectId,

                APPLICATION_NAME_CHECK = info.GetGDTaskCheckItemAssertValue(AnbiaoDocFormatEnum.APPLICATION_NAME_CHECK),
            };
        }
    }
}
