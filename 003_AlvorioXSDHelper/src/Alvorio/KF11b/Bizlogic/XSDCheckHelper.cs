/*
 * Validates a list XML file against a schema chosen by code: the file xsdNumber + ".xsd" inside
 * xsdCheckPath. The file is read to its end with schema validation on, and every validation event
 * is logged and makes the result false. A missing schema or any exception also returns false with
 * a log line. areaCode, cityCode, qdType and projectType appear only in the missing-schema log
 * message.
 */
using CalroVo.ZTBIntelligentEvaluation.Common;
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace Alvorio.KF11b.Bizlogic
{
    /// <summary>
    /// 清单文件的XSD结构校验
    /// </summary>
    public class XSDCheckHelper
    {
        /// <summary>
        /// 用 xsdCheckPath 下以地区XSD编码命名的 XSD（xsdNumber + ".xsd"）校验清单文件
        /// </summary>
        /// <param name="areaCode">政务编码</param>
        /// <param name="qdFilePath">清单文件路径</param>
        /// <param name="qdType">清单类型</param>
        /// <param name="xsdNumber">地区XSD编码</param>
        /// <param name="cityCode">市编码</param>
        /// <param name="xsdCheckPath">XSD文件所在目录</param>
        /// <param name="projectType">政务类型</param>
        /// <returns>校验通过返回true；XSD不存在、文件读不了或不符合XSD返回false</returns>
        public static bool ChecXSD(string areaCode, string qdFilePath, string qdType, string xsdNumber, string cityCode, string xsdCheckPath, string projectType)
        {
            try
            {
                // A null xsdNumber concatenates as empty, giving ".xsd", so it reaches the check
                // below. A null xsdCheckPath makes Path.Combine throw, which the catch turns into
                // false.
                string xsdFile = Path.Combine(xsdCheckPath, xsdNumber + ".xsd");
                if (string.IsNullOrEmpty(xsdNumber) || !File.Exists(xsdFile))
                {
                    Log.Write2LogFiles("XSD校验:未找到XSD文件" + xsdFile + ",地区" + areaCode + "/" + cityCode + ",清单类型" + qdType + ",政务类型" + projectType);
                    return false;
                }

                XmlReaderSettings settings = new XmlReaderSettings();
                settings.ValidationType = ValidationType.Schema;
                settings.Schemas.Add(null, xsdFile);
                // Because a handler is attached, validation errors go to it instead of being
                // thrown. Reading therefore continues past the first error, and every error gets
                // logged.
                bool isOk = true;
                settings.ValidationEventHandler += (sender, e) =>
                {
                    isOk = false;
                    Log.Write2LogFiles("XSD校验不通过:" + qdFilePath + ",第" + e.Exception.LineNumber + "行:" + e.Message);
                };
                using (XmlReader reader = XmlReader.Create(qdFilePath, settings))
                {
                    // Reading every node is what drives validation; stopping early would leave the
                    // rest of the file unchecked.
                    while (reader.Read())
                    {
                    }
                }
                return isOk;
            }
            catch (Exception ex)
            {
                // Malformed XML and an unreadable schema or list file end up here. Like a failed
                // check, they are logged and return false.
                Log.Write2LogFiles("XSD校验出错:" + qdFilePath + Environment.NewLine + ex.Message);
                return false;
            }
        }
    }
}
