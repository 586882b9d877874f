/*
 * Splits an imported bid-section file and passes its economic part on to be imported. ImportBDFile
 * checks that the input exists and recreates a working directory under m_sRootDirPath. It resolves
 * a companion file that must exist, then streams the input XML, passing each matching node and a
 * fixed target path under the root directory to InvokeRestoreTechFile. SeparateBDFile then splits
 * the file at that target path into economic and technical XML, and the economic part, when
 * present, goes to ImportEchoFile. RestoreFileFromXtr decodes a node's Base64 text into a file
 * chunk by chunk. m_sRootDirPath and m_sBiaoDuanGuid are read here but never set.
 */
using System;
using System.Text;
using System.Xml;
using CalroVo.ZTBIntelligentEvaluation.Common;
using System.IO;
using CalroVo.ZTBIntelligentEvaluation.DataBase;
using CalroVo.ZTBIntelligentEvaluation.Entity;
using Alvorio.PingBiao.QingBiao;
using System.Collections.Specialized;
using CalroVo.ZTBIntelligentEvaluation.DataBase.DBEntity;

namespace CalroVo.ZTBIntelligentEvaluation.Evaluation.ZTBImport
{
    public partial class ZTBFileImport
    {
        public virtual void ImportBDFile(string p_sTBFilePath)
        {
            string rt;
            if (false == File.Exists(p_sTBFilePath))
            {
                throw new Exception("文件未找到:" + p_sTBFilePath);
            }
            else
            {
                XmlTextReader reader = null;
                // The working directory is deleted recursively and then recreated, so nothing from
                // an earlier import is left in it; ResolveZBFile receives it as its output
                // location.
                rt = m_sRootDirPath + ResourceStrings.KsvnwQpG4(12544);
                if (true == Directory.Exists(rt))
                {
                    Directory.Delete(rt, true);
                }
                Directory.CreateDirectory(rt);
                string sZBFilePath = ResolveZBFile(p_sTBFilePath, rt);
                // Import stops if the resolved file is absent, and the message carries the path
                // that was expected.
                if (false == File.Exists(sZBFilePath))
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(12554) + sZBFilePath);
                }
                string sTbFilePath = m_sRootDirPath + ResourceStrings.KsvnwQpG4(12588);
                // The reader is closed in the finally block even when InvokeRestoreTechFile
                // throws.
                reader = new XmlTextReader(p_sTBFilePath);
                try
                {
                    while (true == reader.Read())
                    {
                        // The test is on the name alone, not the node type, and the reader is
                        // passed on while positioned at the matching node, so the callee can read
                        // that node's content from the same stream.
                        if (reader.Name == ResourceStrings.KsvnwQpG4(12612))
                        {
                            InvokeRestoreTechFile(this, sTbFilePath, reader);
                        }
                    }
                }
                finally
                {
                    if (null != reader)
                    {
                        reader.Close();
                    }
                }
                // Only the economic path is used here; SeparateBDFile does not guarantee that its
                // outputs exist, hence the existence check before importing.
                SeparateBDFile(sTbFilePath, out var Eco_TbFilePath, out var Tech_TbFilePath, out var BiaoShuFilePath);
                if (true == File.Exists(Eco_TbFilePath))
                {
                    ImportEchoFile(ResourceStrings.KsvnwQpG4(12654), m_sBiaoDuanGuid, ResourceStrings.KsvnwQpG4(12662), ResourceStrings.KsvnwQpG4(12676), Eco_TbFilePath, ResourceStrings.KsvnwQpG4(12642), ResourceStrings.KsvnwQpG4(12648));
                }
            }
        }
        /// <summary>
        /// 处理文件附件
        /// </summary>
        /// <param name="AttachFilePath">附件存储路径</param>
        /// <param name="xtr">XML数据流读取器</param>
        /// <returns>一共读取文件字符</returns>
        protected virtual int RestoreFileFromXtr(string AttachFilePath, XmlTextReader xtr)
        {
            // 2048 is a multiple of four, so each full chunk holds whole Base64 groups and decodes
            // on its own: 2048 characters become 1536 bytes.
            const int iBufferLen = 2048;
            FileStream fs = null;
            BinaryWriter bw = null;
            char[] cBuffer;
            int iReaderLen;
            int iAllReaderLen;
            // The starting node name is kept so the loop can tell when ReadChars has moved the
            // reader onto a different node.
            string sFileGuidIsEqul = xtr.Name;
            try
            {
                iAllReaderLen = 0;
                cBuffer = new char[iBufferLen];
                fs = new FileStream(AttachFilePath, FileMode.Create, FileAccess.Write);
                bw = new BinaryWriter(fs);
                // ReadChars returns 0 once the current element's text content is exhausted, which
                // ends the loop.
                while ((iReaderLen = xtr.ReadChars(cBuffer, 0, iBufferLen)) > 0)
                {
                    // The returned total counts Base64 characters, not bytes; one full chunk adds
                    // 2048 to it while writing 1536 bytes.
                    iAllReaderLen += iReaderLen;
                    byte[] bytes = Convert.FromBase64CharArray(cBuffer, 0, iReaderLen);
                    bw.Write(bytes);
                    bw.Flush();
                    // Nodes with an empty name, such as text, let the copy continue, while a node
                    // with any other non-empty name ends it.
                    if (xtr.Name != sFileGuidIsEqul && xtr.Name != "")
                    {
                        break;
                    }
                }
                return iAllReaderLen;
            }
            catch
            {

                // Any failure, whether I/O or invalid Base64, is replaced by this single message,
                // and whatever was already written stays in the file created above.
                throw new Exception("读取数据流附件错误！");
            }
            finally
            {
                // The writer is closed before the stream it wraps.
                if (null != bw)
                {
                    bw.Close();
                }
                if (null != fs)
                {
                    fs.Close();
                }
            }
        }
        /// <summary>
        /// 把标书文件分成两个文件，一个是技术标文件，一个是经济标文件(特殊处理：当函数出来时，有可能没有确保两个文件生成)
        /// </summary>
        /// <param name="p_sBDFilePath">标段文件路径</param>
        /// <param name="Eco_TbFilePath">经济标文件路径</param>
        /// <param name="Tech_TbFilePath">技术标文件路径</param>
        /// <param name="BiaoShuFilePath">标书文件路径</param>
        protected virtual void SeparateBDFile(string p_sBDFilePath, out string Eco_TbFilePath, out string Tech_TbFilePath, out string BiaoShuFilePath)
        {
            // Both the zip branch and the XML branch put their outputs in this directory under the
            // root.
            string sTempDirPath = Path.Combine(m_sRootDirPath, "BDTempDir");
            FileStream FS_BDFilePath = null;
            byte[] RZB_FileFlag = null;
            XmlReaderSettings Common_XRSettings = null;
            XmlReader xr_BDFile = null;
            XmlTextWriter xtw_Eco_Tb = null;
            XmlTextWriter xtw_Tech_Tb = null;
            Eco_TbFilePath = "";
            Tech_TbFilePath = "";
            BiaoShuFilePath = "";
            FS_BDFilePath = File.OpenRead(p_sBDFilePath);
            RZB_FileFlag = new byte[2];
            // Only the first two bytes are read to choose the format; 80 and 75 are the ASCII
            // letters P and K that begin a zip archive.
            FS_BDFilePath.Read(RZB_FileFlag, 0, 2);
            FS_BDFilePath.Close();
            if (true == (RZB_FileFlag[0] == 80 && RZB_FileFlag[1] == 75))
            {
                // The zip branch returns fixed entry paths without checking that they were
                // extracted, so callers must test that each file exists.
                ZipFile.UnZipFile(p_sBDFilePath, sTempDirPath, "");
                Tech_TbFilePath = Path.Combine(sTempDirPath, "Tech_Tb");
                BiaoShuFilePath = Path.Combine(sTempDirPath, "BiaoShu");
                Eco_TbFilePath = Path.Combine(sTempDirPath, "Eco_Tb");
                return;
            }
            // Output files left by an earlier split are deleted before the writers create new
            // ones.
            Eco_TbFilePath = sTempDirPath + ResourceStrings.KsvnwQpG4(12824);
            if (true == File.Exists(Eco_TbFilePath))
            {
                File.Delete(Eco_TbFilePath);
            }
            Tech_TbFilePath = sTempDirPath + ResourceStrings.KsvnwQpG4(12850);
            if (true == File.Exists(Tech_TbFilePath))
            {
                File.Delete(Tech_TbFilePath);
            }
            Common_XRSettings = new XmlReaderSettings();
            // Fragment conformance lets the reader accept input with several top-level elements,
            // and skipping whitespace and comments means only meaningful nodes reach the loop.
            Common_XRSettings.ConformanceLevel = ConformanceLevel.Fragment;
            Common_XRSettings.IgnoreWhitespace = true;
            Common_XRSettings.IgnoreComments = true;
            xr_BDFile = XmlReader.Create(p_sBDFilePath, Common_XRSettings);
            xtw_Eco_Tb = new XmlTextWriter(Eco_TbFilePath, Encoding.UTF8);
            xtw_Tech_Tb = new XmlTextWriter(Tech_TbFilePath, Encoding.UTF8);
            try
            {
                try
                {
                    while (true == xr_BDFile.Read())
                    {
                        if (XmlNodeType.Element != xr_BDFile.NodeType)
                        {
                            continue;
                        }
                        if (xr_BDFile.Name == ResourceStrings.KsvnwQpG4(12878))
                        {
                            // Attributes are collected first because MoveToNextAttribute moves the
                            // reader off the element. Both outputs then get the same raw prefix
                            // and a start element with identical attributes, which the later
                            // branches close.
                            string sNodeName = xr_BDFile.Name;
                            NameValueCollection nvFileInfo = new NameValueCollection();
                            while (true == xr_BDFile.MoveToNextAttribute())
                            {
                                string pro = xr_BDFile.Name;
                                string value = xr_BDFile.Value;
                                nvFileInfo.Add(pro, value);
                            }
                            xtw_Eco_Tb.WriteRaw(ResourceStrings.KsvnwQpG4(12904));
                            xtw_Tech_Tb.WriteRaw(ResourceStrings.KsvnwQpG4(12984));
                            xtw_Eco_Tb.WriteStartElement(sNodeName);
                            xtw_Tech_Tb.WriteStartElement(sNodeName);
                            foreach (string pro in nvFileInfo.AllKeys)
                            {
                                xtw_Tech_Tb.WriteAttributeString(pro, nvFileInfo[pro]);
                                xtw_Eco_Tb.WriteAttributeString(pro, nvFileInfo[pro]);
                            }
                        }
                        else if (xr_BDFile.Name == ResourceStrings.KsvnwQpG4(13064))
                        {
                            //技术标文件
                            xtw_Tech_Tb.WriteNode(xr_BDFile.ReadSubtree(), true);
                            // A second reader scans the file from the beginning, so elements with
                            // either of the two names below are appended inside the technical
                            // output's open element wherever they occur in the file. This reader
                            // is closed in its own finally block.
                            XmlReader xrOverTest = XmlReader.Create(p_sBDFilePath, Common_XRSettings);
                            try
                            {
                                while (true == xrOverTest.Read())
                                {
                                    if (xrOverTest.Name == ResourceStrings.KsvnwQpG4(13082))
                                    {
                                        xtw_Tech_Tb.WriteNode(xrOverTest.ReadSubtree(), true);
                                    }
                                    if (xrOverTest.Name == ResourceStrings.KsvnwQpG4(13098))
                                    {
                                        xtw_Tech_Tb.WriteNode(xrOverTest.ReadSubtree(), true);
                                    }
                                }
                            }
                            finally
                            {
                                if (null != xrOverTest)
                                {
                                    xrOverTest.Close();
                                }
                            }
                            // Closes the element opened in the header branch, so the technical
                            // output ends after the appended subtrees.
                            xtw_Tech_Tb.WriteEndElement();
                        }
                        else if (xr_BDFile.Name == ResourceStrings.KsvnwQpG4(13120))
                        {
                            //经济标文件
                            xtw_Eco_Tb.WriteNode(xr_BDFile.ReadSubtree(), true);
                            // The economic output is closed the same way, right after its single
                            // copied subtree.
                            xtw_Eco_Tb.WriteEndElement();
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            finally
            {
                // The main reader and both writers are closed on every path, so the output files
                // are flushed even when the split fails.
                xr_BDFile.Close();
                xtw_Eco_Tb.Close();
                xtw_Tech_Tb.Close();
            }
        }
    }
}
