/*
 * Imports tender-document data from an XML file into the database for the current section, then
 * hands the same file to three further import steps. When the technical file exists, it runs one
 * command built from m_sBiaoDuanGuid, then turns three groups of XML elements into
 * PingBiao_ZB_TechFile rows. The second and third groups also decode a Base64 attribute and write
 * the bytes under a directory derived from m_sRootDirPath before inserting the row. Progress is
 * reported at 20, 25 and 30 as the stages finish.
 */
using System;
using System.IO;
using System.Xml;
using CalroVo.ZTBIntelligentEvaluation.DataBase.DBEntity;

namespace CalroVo.ZTBIntelligentEvaluation.Evaluation.ZTBImport
{
    public partial class ZTBFileImport
    {
        /// <summary>
        /// 开始导入招标文件中的数据
        /// </summary>
        protected virtual void BeginImportZB(string p_sEco_ZbFilePath, string p_sTech_ZbFilePath)
        {
            // Progress is set to 20 before any file is examined, so it advances even when the
            // technical file is absent.
            UpdateProgressBar(FormControl, ProgressBar, StatusLabel, DetailLabel, 20, ResourceStrings.GetString(6144));

            if (FileExists(p_sTech_ZbFilePath))
            {
                // Runs once per import, before any row is inserted, so it comes ahead of every
                // insert below.
                ExecuteNonQueryCommand(GetDBOptBase(ziEvalHelper),
                    ConcatThreeStrings(ResourceStrings.GetString(6162), m_sBiaoDuanGuid, ResourceStrings.GetString(6272)));

                XmlDocument xdoc = new XmlDocument();
                LoadXmlDocument(xdoc, p_sTech_ZbFilePath);
                // sDirPath is both the prefix for every built file path and the boundary that
                // IsPathInsideDirectory enforces for the extracted files.
                string sDirPath = (string)ConcatTwoStrings(m_sRootDirPath, ResourceStrings.GetString(6278));

                XmlNodeList fileNodes = (XmlNodeList)GetXmlElementsByTag(xdoc, ResourceStrings.GetString(6288));
                // First group: each element only records metadata and a path. No bytes are written
                // here, so these paths are not checked against sDirPath.
                for (int i = 0; i < GetNodeListCount(fileNodes); i++)
                {
                    object node = GetXmlNodeAt(fileNodes, i);
                    PingBiao_ZB_TechFile techEntity = new PingBiao_ZB_TechFile();
                    SetRowGuid(techEntity, NewRowGuid().ToString());
                    SetBiaoDuanGuidTechFile(techEntity, GetBiaoDuanGuid(GetAppContext()));
                    SetNType(techEntity, ResourceStrings.GetString(6304));
                    SetTenderLx(techEntity, GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.GetString(6310))));
                    SetTenderField(techEntity, GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.GetString(6330))));
                    SetFileName(techEntity, GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.GetString(6338))));
                    SetFilePath(techEntity, ConcatThreeStrings(sDirPath, ResourceStrings.GetString(6358),
                        GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.GetString(6372)))));
                    // The application startup path is swapped for a resource string before
                    // storing, so the saved path no longer contains the install location.
                    SetFilePath(techEntity, ReplaceText(GetFilePath(techEntity), GetAppStartupPath(GetAppContext()), ResourceStrings.GetString(6396)));
                    InsertEntity(techEntity, GetDBOptBase(ziEvalHelper));
                }

                // Second group: TenderLx and TenderField are set only when an attribute lookup
                // returns non-null; otherwise they keep the entity's defaults.
                foreach (XmlNode node in (XmlNodeList)GetXmlElementsByTag(xdoc, ResourceStrings.GetString(6402)))
                {
                    PingBiao_ZB_TechFile techEntity = new PingBiao_ZB_TechFile();
                    SetRowGuid(techEntity, NewRowGuid().ToString());
                    SetBiaoDuanGuidTechFile(techEntity, GetBiaoDuanGuid(GetAppContext()));
                    SetNType(techEntity, ResourceStrings.GetString(6422));
                    if (GetAttributeByName(GetAttributes(node), ResourceStrings.GetString(6428)) != null)
                    {
                        SetTenderLx(techEntity, GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.GetString(6454))));
                    }
                    if (GetAttributeByName(GetAttributes(node), ResourceStrings.GetString(6480)) != null)
                    {
                        SetTenderField(techEntity, GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.GetString(6506))));
                    }
                    SetFileName(techEntity, GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.GetString(6532))));
                    SetFilePath(techEntity, ConcatFourStrings(sDirPath, ResourceStrings.GetString(6552),
                        GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.GetString(6566))), ResourceStrings.GetString(6586)));
                    // An entry whose resolved path falls outside sDirPath is skipped entirely. No
                    // file is written and no row is inserted for it.
                    if (!IsPathInsideDirectory(sDirPath, GetFilePath(techEntity)))
                    {
                        continue;
                    }
                    // Any existing file at the target is removed first, so the write below
                    // replaces it rather than mixing with old content.
                    if (FileExists(GetFilePath(techEntity)))
                    {
                        DeleteFile(GetFilePath(techEntity));
                    }
                    // The row is inserted only after the decoded bytes are written. If the write
                    // throws, that entry and every later one are not recorded.
                    byte[] fileBytes = (byte[])DecodeBase64(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.GetString(6598))));
                    WriteAllBytesToFile(GetFilePath(techEntity), fileBytes);
                    SetFilePath(techEntity, ReplaceText(GetFilePath(techEntity), GetAppStartupPath(GetAppContext()), ResourceStrings.GetString(6622)));
                    InsertEntity(techEntity, GetDBOptBase(ziEvalHelper));
                }

                // Third group: TenderLx comes from a fixed resource string rather than the XML,
                // and TenderField is never set.
                foreach (XmlNode node in (XmlNodeList)GetXmlElementsByTag(xdoc, ResourceStrings.GetString(6628)))
                {
                    PingBiao_ZB_TechFile techEntity = new PingBiao_ZB_TechFile();
                    SetRowGuid(techEntity, NewRowGuid().ToString());
                    SetBiaoDuanGuidTechFile(techEntity, GetBiaoDuanGuid(GetAppContext()));
                    SetNType(techEntity, ResourceStrings.GetString(6654));
                    SetTenderLx(techEntity, ResourceStrings.GetString(6660));
                    SetFileName(techEntity, GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.GetString(6668))));
                    SetFilePath(techEntity, ConcatFourStrings(sDirPath, ResourceStrings.GetString(6688),
                        GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.GetString(6702))), ResourceStrings.GetString(6722)));
                    if (!IsPathInsideDirectory(sDirPath, GetFilePath(techEntity)))
                    {
                        continue;
                    }
                    if (FileExists(GetFilePath(techEntity)))
                    {
                        DeleteFile(GetFilePath(techEntity));
                    }
                    byte[] fileBytes = (byte[])DecodeBase64(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.GetString(6734))));
                    WriteAllBytesToFile(GetFilePath(techEntity), fileBytes);
                    SetFilePath(techEntity, ReplaceText(GetFilePath(techEntity), GetAppStartupPath(GetAppContext()), ResourceStrings.GetString(6768)));
                    InsertEntity(techEntity, GetDBOptBase(ziEvalHelper));
                }
            }

            UpdateProgressBar(FormControl, ProgressBar, StatusLabel, DetailLabel, 25, ResourceStrings.GetString(6774));

            // Existence is checked again because the block above may not have run. The three
            // imports read the same file in this order.
            if (FileExists(p_sTech_ZbFilePath))
            {
                ImportSettingFile(this, p_sTech_ZbFilePath);
                ImportReasonFile(this, p_sTech_ZbFilePath);
                ImportZbInfoFile(this, p_sTech_ZbFilePath);
            }

            UpdateProgressBar(FormControl, ProgressBar, StatusLabel, DetailLabel, 30, ResourceStrings.GetString(6792));
        }

        /// <summary>
        /// Returns true when p_oFilePath, once fully resolved, lies under p_sDirPath. An empty or
        /// null directory means the current directory. Example: base "C:\app\docs" becomes
        /// "C:\app\docs\"; "C:\app\docs\..\x.bin" resolves to "C:\app\x.bin" and returns false.
        /// </summary>
        private static bool IsPathInsideDirectory(string p_sDirPath, object p_oFilePath)
        {
            string sBase = Path.GetFullPath(string.IsNullOrEmpty(p_sDirPath) ? "." : p_sDirPath);
            // The trailing separator stops a sibling such as "C:\app\docs2\f" from matching the
            // prefix "C:\app\docs".
            if (!sBase.EndsWith(Path.DirectorySeparatorChar.ToString()) && !sBase.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                sBase += Path.DirectorySeparatorChar;
            }
            // A null path converts to an empty string, and Path.GetFullPath throws for it instead
            // of returning false.
            string sFull = Path.GetFullPath(Convert.ToString(p_oFilePath));
            // The comparison is ordinal and ignores case, so "C:\APP\DOCS\f" counts as inside
            // "c:\app\docs\".
            return sFull.StartsWith(sBase, StringComparison.OrdinalIgnoreCase);
        }
    }
}
