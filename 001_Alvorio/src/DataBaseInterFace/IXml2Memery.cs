/*
 * Declares loading XmData from XML, either directly or after the file type is detected, along with
 * several string lookups.
 */
using DataBaseInterFace.Model;

namespace DataBaseInterFace
{
    public interface IXml2Memery
    {
        /// <summary>
        /// Each read comes as a pair of overloads, one taking a path and one taking an open Stream.
        /// </summary>
        XmData ReadDataFromXml(string path);
        XmData ReadDataFromXml(System.IO.Stream fstram);

        /// <summary>
        /// 根据类型获取对应文件xsd名
        /// </summary>
        string GetXsdName(string type);

        /// <summary>
        /// 自动判断文件类型
        /// </summary>
        XmData ReadDataFromXsd(string path);

        /// <summary>
        /// 自动判断文件类型
        /// </summary>
        XmData ReadDataFromXsd(System.IO.Stream fstram);

        /// <summary>
        /// These five getters take no arguments and return strings.
        /// </summary>
        string GetIsInitTemplateFl();
        string GetIsInitDwgcTemplateFl();
        string GetCsFl();
        string GetGfFl();
        string GetBhAndMc();
    }
}
