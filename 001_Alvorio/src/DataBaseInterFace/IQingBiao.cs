/*
 * Declares a run over two XmData sets plus an optional third, whose ErrorRecord results are then
 * read through GetErrList.
 */
using DataBaseInterFace;
using DataBaseInterFace.Model;
using System.Collections.Generic;

namespace DataBaseInterFace
{
    public interface IQingBiao
    {
        bool StartQingBiao(XmData zbxm, XmData tbxm, XmData kzjxm = null);
        List<ErrorRecord> GetErrList();
        void SetisFormat(bool IsFormat);
    }
}
