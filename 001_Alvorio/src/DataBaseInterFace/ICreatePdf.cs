/*
 * Declares PDF creation from an XML path and XmData into outPath, with InitialPara taking a report
 * string first.
 */
using DataBaseInterFace.Model;
using System.Windows.Forms;

namespace DataBaseInterFace
{
    public interface ICreatePdf
    {
        void InitialPara(string _report);
        /// <summary>
        /// arrPdfPath defaults to null, so callers may leave it out.
        /// </summary>
        bool StartCreatePdf(string xmlPath, XmData xm, string outPath, string smPdfPath, string coverPdfPath, string ProjectType, string BiaoDuanType, string DQInfo,string FileType, bool needZhdjfx, string[] arrPdfPath = null);
    }
}
