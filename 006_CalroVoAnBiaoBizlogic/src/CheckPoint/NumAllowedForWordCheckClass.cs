/*
 * Provides the task's subject id and its NUM_ALLOWED_FOR_WORD_CHECK item value through
 * GetCheckDetail, while Check inspects nothing and returns Pass. A private helper joins an array
 * of strings after removing every occurrence of one value.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using Newtonsoft.Json;
using CalroVo.AnBiao.Bizlogic;
using CalroVo.AnBiao.Core.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Doc", "Doc", "批复数量是否准予替换模板检查", GlobalContext.CheckType.NONE, false)]
    public class NumAllowedForWordCheckClass : CheckBase
    {
        public List<DocErrorPoint> rtnErrorMsgLst;

        public override CheckMsg Check(string tplname, Document doc, dynamic allSpec, FormatInfo info, LayoutCollector layoutCollector, int pagesSpaceDel)
        {
            return CheckMsg.Pass;
        }

        /// <summary>
        /// Drops every element equal to b and joins the rest with "、", so ["a","b","a","c"] with b
        /// "a" gives "b、c". An empty result gives "", and a null element makes s.Equals throw.
        /// </summary>
        private string deleteExtra(string[] arrays, string b)
        {
            List<string> resultList = new List<string>();
            foreach (string s in arrays)
            {
                if (s.Equals(b))
                {
                    continue;
                }
                resultList.Add(s);
            }
            string[] resultArr = resultList.ToArray();
            string returnRes = "";
            foreach(string item in resultArr)
            {
                returnRes += "、" + item;
            }
            // Each item was prefixed with "、", so Substring(1) removes only the leading separator.
            return returnRes.Length > 0 ? returnRes.Substring(1) : returnRes;
        }

        public override object GetCheckDetail(FormatInfo info)
        {
            string TaskSubjectId = info.GetTracker().Task.SubjectId;

            return new
            {
                SUBJECT_ID = TaskSubjectId,

                NUM_ALLOWED_FOR_WORD_CHECK = info.GetGDTaskCheckItemAssertValue(AnbiaoDocFormatEnum.NUM_ALLOWED_FOR_WORD_CHECK),
            };
        }
    }
}
