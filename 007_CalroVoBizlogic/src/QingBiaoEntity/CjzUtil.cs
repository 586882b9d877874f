/*
 * Reads a version string from an archive file by unzipping it into a new GUID-named folder under
 * the application base directory, loading an XML file from that folder and reading an attribute of
 * one selected node. Any failure while loading or reading is logged, and an empty string is
 * returned.
 */
using System;
using System.IO;
using System.Xml;
using CalroVo.ZTBIntelligentEvaluation.Common;

namespace CalroVo.Bizlogic.QingBiaoEntity
{
    //获取参数值
    public class CjzUtil
    {
        public string GetCjzQDVersion(string cjzPath)
        {
            //1.解压缩文件
            string newCjzUnZipPath = AppDomain.CurrentDomain.BaseDirectory + StringHelper.qZdWvqGMnV(38002) + Guid.NewGuid().ToString() + StringHelper.qZdWvqGMnV(23388);
            if (Directory.Exists(newCjzUnZipPath)) Directory.Delete(newCjzUnZipPath, true);
            ZipFile.UnZipFile(cjzPath, newCjzUnZipPath, "");
            //2.读取mainXML
            string qdVersion = "";
            try
            {
                string newCjzXmlFilePath = newCjzUnZipPath + StringHelper.qZdWvqGMnV(38046);
                XmlDocument doc = new XmlDocument();
                doc.Load(newCjzXmlFilePath);
                XmlNode nodery = doc.SelectSingleNode(StringHelper.qZdWvqGMnV(38066));
                // A missing node or attribute throws here, so control passes to the catch block
                // and the empty default is returned.
                qdVersion = nodery.Attributes[StringHelper.qZdWvqGMnV(38080)].Value.ToString();

            }
            catch (Exception ex)
            {
                Log.Write2LogFiles(StringHelper.qZdWvqGMnV(38090) + ex.Message + Environment.NewLine + ex.StackTrace);
            }
            return qdVersion;
        }
    }
}
