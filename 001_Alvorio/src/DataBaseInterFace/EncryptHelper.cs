/*
 * Turns an encrypted XML file into a readable XML stream by decrypting the whole file text with
 * AesCipher and parsing the result. It also picks the single XML file in a folder whose name
 * starts with a given prefix.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;
using Alvorio.ImportMem;
namespace DataBaseInterFace
{
    /// <summary>
    /// 加密解密辅助类
    /// </summary>
    public class EncryptHelper
    {

        /// <summary>
        /// 解密指定路径的xml并返回Xml流
        /// </summary>
        /// <param name="spath">xml文件路径</param>
        /// <returns>Xml流</returns>
        public static MemoryStream GetXmlStream(string spath)
        {

            MemoryStream output = new MemoryStream();
            XmlDocument doc = new XmlDocument();
            try
            {
                StreamReader sr = new StreamReader(spath);
                string str_file = sr.ReadToEnd();
                string strheadDecripet = new DataBaseInterFace.Encryption.AesCipher().Decrypt(str_file);
                sr.Close();
                doc.LoadXml(strheadDecripet);
                doc.Save(output);
                // Save leaves the position at the end; rewinding lets the caller read the document
                // from its start.
                output.Position = 0;
                return output;
            }
            catch (System.Exception)
            {
                // Any failure above ends here as null, for example a missing file, bad Base64, or
                // decrypted text that is not XML.
                return null;
            }
        }

        public static string GetFileName(string folder, string filename)
        {
            var fis = Directory.GetFiles(folder, "*.xml").Where(s => new System.IO.FileInfo(s).Name.StartsWithEx(filename)).ToList();

            // Zero matches and several matches both give null.
            if (fis.Count == 1)
            {
                return fis[0];
            }
            return null;
        }
    }
}
