/*
 * Imports a bidder's technical-file XML for the current section (m_sBiaoDuanGuid) and unit
 * (m_sDanWeiGuid) in one forward-only pass. It first writes attribute values from two leading
 * elements onto a single PingBiao_KaiBiaoTouBiao row and saves that row, then runs one
 * concatenated command built from the two guids. After that, it handles every following file
 * element: it collects the element's attributes, writes and unpacks an embedded base64 zip or
 * locates an existing file, optionally parses that file to insert one PingBiao_TB_TechFile row per
 * matching section, and finally inserts one summary row for the element. Because the reader never
 * goes back, the elements must appear in this order in the XML.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Xml;

using CalroVo.ZTBIntelligentEvaluation.Common;
using CalroVo.ZTBIntelligentEvaluation.DataBase.DBEntity;
using CalroVo.ZTBIntelligentEvaluation.Entity;

namespace CalroVo.ZTBIntelligentEvaluation.Evaluation.ZTBImport
{
    //import tech file
    public partial class ZTBFileImport
    {
        /// <summary>
        /// p_sBiaoShuDirPath is the folder that extracted files are written to, and every path
        /// built from XML values is checked against it; m_sBiaoDuanGuid and m_sDanWeiGuid must be
        /// set before the call.
        /// </summary>
        protected virtual void ImportTechFile(string p_sTechFilePath,string p_sBiaoShuDirPath)
        {
            // Every setter below writes to this one row, and UpdateEntity saves it once, before
            // any file element is read.
            PingBiao_KaiBiaoTouBiao tbKBTB = PingBiao_KaiBiaoTouBiao.QueryOne(ziEvalHelper.DBOperate,
                                                " where bZhuanJia='1' and FGuid=@FGuid and FTouBiaoUnitGuid=@FTouBiaoUnitGuid",
                new DBCmdParameter[] {
                new DBCmdParameter() { Key = "FGuid", DbType = System.Data.DbType.String, Value = this.m_sBiaoDuanGuid },
                new DBCmdParameter() { Key = "FTouBiaoUnitGuid", DbType = System.Data.DbType.String, Value = this.m_sDanWeiGuid }
                });

            System.Xml.XmlReaderSettings xmlReaderSettings = new System.Xml.XmlReaderSettings();

            // Fragment conformance lets the reader accept input that has more than one top-level
            // element.
            xmlReaderSettings.ConformanceLevel = ConformanceLevel.Fragment;
            xmlReaderSettings.IgnoreWhitespace = true;
            xmlReaderSettings.IgnoreComments = true;

            using (System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(p_sTechFilePath, xmlReaderSettings))
            {
                // ReadToFollowing positions the reader on the first matching element; if none is
                // found, the reader sits at end of file and the attribute loop does not run.
                xmlReader.ReadToFollowing(ResourceStrings.KsvnwQpG4(10868));
                while (xmlReader.MoveToNextAttribute())
                {
                    if (xmlReader.Name == ResourceStrings.KsvnwQpG4(10894))
                    {
                        SetTenderMakeMacAddress(tbKBTB, xmlReader.Value);

                        // Only the first matching attribute is used; ReadToFollowing on the next
                        // step continues from the current position anyway.
                        break;
                    }
                }

                UpdateProgressBar(FormControl, ProgressBar, StatusLabel, DetailLabel, 55, ResourceStrings.KsvnwQpG4(10918));

                // A NameValueCollection returns null for a missing name, so each setter below can
                // receive null when an attribute is absent.
                NameValueCollection nvcTender = new NameValueCollection();
                xmlReader.ReadToFollowing(ResourceStrings.KsvnwQpG4(10936));
                while (xmlReader.MoveToNextAttribute())
                {
                    nvcTender.Add(xmlReader.Name, xmlReader.Value);
                }

                // When the attribute equals the compared value, a fixed date string is parsed
                // instead of the attribute. Convert.ToDateTime(null) yields DateTime.MinValue, and
                // text it cannot parse throws FormatException.
                if (nvcTender[ResourceStrings.KsvnwQpG4(10954)] == ResourceStrings.KsvnwQpG4(10990))
                {
                    SetTenderCreateDate(tbKBTB, Convert.ToDateTime(ResourceStrings.KsvnwQpG4(11032)));
                }
                else
                {
                    SetTenderCreateDate(tbKBTB, Convert.ToDateTime(nvcTender[ResourceStrings.KsvnwQpG4(11074)]));
                }

                // The end date is chosen the same way as the create date, from its own pair of
                // resource values.
                if (nvcTender[ResourceStrings.KsvnwQpG4(11110)] == ResourceStrings.KsvnwQpG4(11142))
                {
                    SetTenderEndDate(tbKBTB, Convert.ToDateTime(ResourceStrings.KsvnwQpG4(11184)));
                }
                else
                {
                    SetTenderEndDate(tbKBTB, Convert.ToDateTime(nvcTender[ResourceStrings.KsvnwQpG4(11226)]));
                }

                SetTenderLockNumber(tbKBTB, nvcTender[ResourceStrings.KsvnwQpG4(11258)]);
                SetTenderVerifyNumber(tbKBTB, nvcTender[ResourceStrings.KsvnwQpG4(11274)]);
                SetTenderCreateGuid(tbKBTB, nvcTender[ResourceStrings.KsvnwQpG4(11304)]);
                UpdateEntity(tbKBTB, ziEvalHelper.DBOperate);

                UpdateProgressBar(FormControl, ProgressBar, StatusLabel, DetailLabel, 60, ResourceStrings.KsvnwQpG4(11328));

                // Single quotes in both guids are doubled before they are spliced into the command
                // text. This command runs once, before any row from the loop below is inserted.
                ExecuteNonQueryCommand(ziEvalHelper.DBOperate, string.Concat(new string[] {
                                                                    ResourceStrings.KsvnwQpG4(11346),
                                                                    EscapeSqlLiteral(m_sBiaoDuanGuid),
                                                                    ResourceStrings.KsvnwQpG4(11456),
                                                                    EscapeSqlLiteral(m_sDanWeiGuid),
                                                                    ResourceStrings.KsvnwQpG4(11500)
                                                                    }));

                // Each pass handles the next matching element in document order; the loop ends
                // when no further match exists.
                while (xmlReader.ReadToFollowing(ResourceStrings.KsvnwQpG4(12504)))
                {
                    // A fresh dictionary is built for each element, so no values carry over from
                    // the previous element.
                    Dictionary<string, string> dicFileBZip = new Dictionary<string, string>();
                    while (xmlReader.MoveToNextAttribute())
                    {
                        // An empty value for this one attribute is left out of the dictionary
                        // instead of being stored as an empty string.
                        if (xmlReader.Name == ResourceStrings.KsvnwQpG4(11506) && xmlReader.Value.Length == 0)
                        {
                            continue;
                        }

                        dicFileBZip.Add((string)xmlReader.Name, (string)xmlReader.Value);
                    }

                    // The dictionary indexer throws KeyNotFoundException if the attribute is
                    // missing, which aborts the whole import.
                    string sMd5Value = (string)FormatCommonString(dicFileBZip[ResourceStrings.KsvnwQpG4(11524)]);

                    // A blank value is replaced by a new guid, so the zip name and extraction
                    // folder below still get a usable name.
                    if (string.IsNullOrEmpty(sMd5Value.Trim()))
                    {
                        sMd5Value = System.Guid.NewGuid().ToString();
                    }

                    // This stays empty when no file is attached, and the summary row then stores
                    // an empty path.
                    string sTechFilePath = "";

                    if (dicFileBZip[ResourceStrings.KsvnwQpG4(11544)].Contains(ResourceStrings.KsvnwQpG4(11570)))
                    {
                        // Whether this key exists decides between an embedded zip and a file that
                        // is already in the folder.
                        if (dicFileBZip.ContainsKey(ResourceStrings.KsvnwQpG4(11576)))
                        {
                            // The name comes from XML data, so the combined path must resolve
                            // inside p_sBiaoShuDirPath or the import stops with
                            // InvalidDataException.
                            string sZipFilePath = p_sBiaoShuDirPath + ResourceStrings.KsvnwQpG4(11594) + sMd5Value + ResourceStrings.KsvnwQpG4(11600);

                            if (!IsPathInsideFolder(sZipFilePath, p_sBiaoShuDirPath))
                            {
                                throw new InvalidDataException();
                            }

                            if (File.Exists(sZipFilePath))
                            {
                                File.Delete(sZipFilePath);
                            }

                            // Invalid base64 throws FormatException here, which ends the import.
                            byte[] bZipBuffer = Convert.FromBase64String(dicFileBZip[ResourceStrings.KsvnwQpG4(11612)]);

                            File.WriteAllBytes(sZipFilePath, bZipBuffer);

                            // The file named by the attribute is deleted only if it exists and
                            // resolves inside p_sBiaoShuDirPath.
                            if (File.Exists(dicFileBZip[ResourceStrings.KsvnwQpG4(11630)])
                                && IsPathInsideFolder(dicFileBZip[ResourceStrings.KsvnwQpG4(11630)], p_sBiaoShuDirPath))
                            {
                                File.Delete(dicFileBZip[ResourceStrings.KsvnwQpG4(11648)]);
                            }

                            new ZipFile().UnZip(ZipFile.UnzipType.ToNewDirctory, new string[] { sZipFilePath });

                            // The first entry that Directory.GetFiles returns from the folder
                            // named after sMd5Value is taken; its order is not guaranteed, and an
                            // empty folder throws IndexOutOfRangeException.
                            sTechFilePath = Directory.GetFiles(p_sBiaoShuDirPath + ResourceStrings.KsvnwQpG4(11666) + sMd5Value.TrimEnd())[0];

                            // The zip is removed once it has been extracted, so only the unpacked
                            // file remains.
                            File.Delete(sZipFilePath);
                        }
                        else
                        {
                            // Without an embedded zip, the attribute names a file relative to
                            // p_sBiaoShuDirPath, and the combined path must stay inside that
                            // folder.
                            sTechFilePath = p_sBiaoShuDirPath + ResourceStrings.KsvnwQpG4(11672) + dicFileBZip[ResourceStrings.KsvnwQpG4(11678)];

                            if (!IsPathInsideFolder(sTechFilePath, p_sBiaoShuDirPath))
                            {
                                throw new InvalidDataException();
                            }
                        }

                        // The file at sTechFilePath is parsed as XML only when this attribute
                        // equals the compared value.
                        if (dicFileBZip[ResourceStrings.KsvnwQpG4(11702)].ToString() == ResourceStrings.KsvnwQpG4(11722))
                        {
                            XmlDocument xdEncryption = new XmlDocument();
                            // With a null resolver, external entities and DTDs are not fetched
                            // while the document loads.
                            xdEncryption.XmlResolver = null;
                            xdEncryption.Load(sTechFilePath);

                            XmlNode xnodeEncryption = xdEncryption.SelectSingleNode(ResourceStrings.KsvnwQpG4(11728));
                            XmlNode xnodeInfoNodes = xdEncryption.SelectSingleNode(ResourceStrings.KsvnwQpG4(11772));

                            // continue skips the rest of this pass, including the summary row
                            // insert at the end of the loop, so this element adds no rows at all.
                            if (xnodeEncryption == null)
                            {
                                continue;
                            }

                            // Any exception in the per-section inserts is caught here and the rest
                            // of this element's sections are skipped; rows already inserted stay,
                            // and the summary row is still written.
                            try
                            {
                                foreach (XmlNode xnEncrytion in xnodeEncryption.ChildNodes)
                                {
                                    string sFileName = xnEncrytion.Attributes[ResourceStrings.KsvnwQpG4(11816)].Value;

                                    byte[] bKeyEncryption = Convert.FromBase64String(xnEncrytion.FirstChild.InnerXml);

                                    string sNodeName = "";

                                    //查找标书文件节点名称
                                    foreach (XmlNode xnInfoNode in xnodeInfoNodes.ChildNodes)
                                    {
                                        // For each info node, the two-attribute match is tested
                                        // before the single-attribute match, and the first node
                                        // that satisfies either one sets sNodeName.
                                        if (xnInfoNode.Attributes[ResourceStrings.KsvnwQpG4(11832)].Value == ResourceStrings.KsvnwQpG4(11854)
                                            && xnInfoNode.Attributes[ResourceStrings.KsvnwQpG4(11860)].Value == sFileName)
                                        {
                                            sNodeName = xnInfoNode.Attributes[ResourceStrings.KsvnwQpG4(11876)].Value;

                                            break;
                                        }

                                        if (xnInfoNode.Attributes[ResourceStrings.KsvnwQpG4(11896)].Value == sFileName)
                                        {
                                            sNodeName = xnInfoNode.Attributes[ResourceStrings.KsvnwQpG4(11912)].Value;

                                            break;
                                        }
                                    }

                                    //将标书的技术特征信息加入数据库
                                    PingBiao_TB_TechFile techfile = new PingBiao_TB_TechFile();

                                    // GetElementsByTagName searches the whole document, and only
                                    // elements whose attribute equals sFileName are used. The same
                                    // techfile instance is reused for every match, and each pass
                                    // gives it a new RowGuid before Insert.
                                    foreach (XmlNode xnSection in xdEncryption.GetElementsByTagName(ResourceStrings.KsvnwQpG4(11932)))
                                    {
                                        if (xnSection.Attributes[ResourceStrings.KsvnwQpG4(11952)].Value != sFileName)
                                        {
                                            continue;
                                        }

                                        SetRowGuid(techfile, Guid.NewGuid().ToString());
                                        SetTechFileUnitName(techfile, GetTenderUnitName(tbKBTB));

                                        // This attribute decides which catalog suffix and which
                                        // dictionary key supply the catalog and the type.
                                        if (xnSection.Attributes[ResourceStrings.KsvnwQpG4(11968)].Value == ResourceStrings.KsvnwQpG4(11990))
                                        {
                                            SetTechFileCatalog(techfile, dicFileBZip[ResourceStrings.KsvnwQpG4(11996)] + ResourceStrings.KsvnwQpG4(12022));
                                            // Convert.ToInt32 throws on non-numeric text, and the
                                            // catch above absorbs that exception.
                                            SetTechFileType(techfile, Convert.ToInt32(dicFileBZip[ResourceStrings.KsvnwQpG4(12040)].ToString()));
                                        }
                                        else
                                        {
                                            SetTechFileCatalog(techfile, dicFileBZip[ResourceStrings.KsvnwQpG4(12060)] + ResourceStrings.KsvnwQpG4(12086));
                                            SetTechFileType(techfile, Convert.ToInt32(dicFileBZip[ResourceStrings.KsvnwQpG4(12104)].ToString()));
                                        }

                                        SetTechFileSectionGuid(techfile, m_sBiaoDuanGuid);
                                        SetTechFileUnitGuid(techfile, m_sDanWeiGuid);
                                        // TechFileGuid is set equal to the row guid just assigned.
                                        SetTechFileGuid(techfile, GetRowGuid(techfile));
                                        SetTechFileName(techfile, xnSection.Attributes[ResourceStrings.KsvnwQpG4(12124)].Value);
                                        SetTechFilePfcsId(techfile, xnSection.Attributes[ResourceStrings.KsvnwQpG4(12144)].Value);
                                        SetTechFileNodeType(techfile, xnSection.Attributes[ResourceStrings.KsvnwQpG4(12160)].Value);

                                        // When the attribute is absent, an empty string is
                                        // written, so a hash from the previous matching section
                                        // never carries over to the reused instance.
                                        if (xnSection.Attributes[ResourceStrings.KsvnwQpG4(12180)] != null)
                                        {
                                            SetTechFileHash(techfile, xnSection.Attributes[ResourceStrings.KsvnwQpG4(12194)].Value);
                                        }
                                        else
                                        {
                                            SetTechFileHash(techfile, "");
                                        }

                                        // A missing page attribute stores 0, and non-numeric text
                                        // throws into the catch above.
                                        if (xnSection.Attributes[ResourceStrings.KsvnwQpG4(12208)] != null)
                                        {
                                            SetTechFileNodePage(techfile, Convert.ToInt32(xnSection.Attributes[ResourceStrings.KsvnwQpG4(12228)].Value));
                                        }
                                        else
                                        {
                                            SetTechFileNodePage(techfile, 0);
                                        }

                                        techfile.Insert(ziEvalHelper.DBOperate);
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }

                    // Progress is set back to 65 once for each file element.
                    UpdateProgressBar(FormControl, ProgressBar, StatusLabel, DetailLabel, 65, ResourceStrings.KsvnwQpG4(12248));

                    // One summary row is inserted for each file element, whether or not an
                    // attached file was found or parsed.
                    PingBiao_TB_TechFile techfileF = new PingBiao_TB_TechFile();

                    SetRowGuid(techfileF, Guid.NewGuid().ToString());
                    SetTechFileSectionGuid(techfileF, m_sBiaoDuanGuid);
                    SetTechFileUnitGuid(techfileF, m_sDanWeiGuid);
                    SetTechFileUnitName(techfileF, m_sDanWeiName);
                    // This indexer and the ones below throw if their attribute is missing.
                    SetTechFileCatalog(techfileF, dicFileBZip[ResourceStrings.KsvnwQpG4(12266)]);
                    SetTechFileGuid(techfileF, GetRowGuid(techfileF));
                    SetTechFileName(techfileF, sMd5Value);
                    SetTechFileType(techfileF, Convert.ToInt32(dicFileBZip[ResourceStrings.KsvnwQpG4(12292)]));

                    // The signature is set only when its attribute is present; otherwise the
                    // entity keeps whatever default it has.
                    if (dicFileBZip.ContainsKey(ResourceStrings.KsvnwQpG4(12312)))
                    {
                        SetTechFileSignature(techfileF, dicFileBZip[ResourceStrings.KsvnwQpG4(12342)]);
                    }

                    if (dicFileBZip.ContainsKey(ResourceStrings.KsvnwQpG4(12372)))
                    {
                        SetTechFileSignatureKey(techfileF, dicFileBZip[ResourceStrings.KsvnwQpG4(12404)]);
                    }

                    SetTechFileNodeType(techfileF, dicFileBZip[ResourceStrings.KsvnwQpG4(12436)]);

                    // The hash is set only when the attribute is present and non-empty.
                    if (dicFileBZip.ContainsKey(ResourceStrings.KsvnwQpG4(12456)) && !string.IsNullOrEmpty(dicFileBZip[ResourceStrings.KsvnwQpG4(12470)]))
                    {
                        SetTechFileHash(techfileF, dicFileBZip[ResourceStrings.KsvnwQpG4(12484)]);
                    }

                    // The application startup path inside sTechFilePath is replaced by a resource
                    // value before the path is stored.
                    SetTechFilePath(techfileF, sTechFilePath.Replace((string)GetAppStartupPath(GetStartupPathSource()), ResourceStrings.KsvnwQpG4(12498)));

                    techfileF.Insert(ziEvalHelper.DBOperate);
                }
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example
        /// a'b becomes a''b, and null is returned unchanged.
        /// </summary>
        private static string EscapeSqlLiteral(string p_sValue)
        {
            return p_sValue == null ? null : p_sValue.Replace("'", "''");
        }

        /// <summary>
        /// Returns true when p_sPath resolves to a location under p_sDirPath, comparing without
        /// regard to case. An empty p_sDirPath falls back to the root of the current directory's
        /// drive. The trailing separator stops a sibling folder from matching: with a folder of
        /// C:\data, the path C:\database\x fails the check, while C:\data\x passes it.
        /// </summary>
        private static bool IsPathInsideFolder(string p_sPath, string p_sDirPath)
        {
            string sDirFullPath = string.IsNullOrEmpty(p_sDirPath) ? Path.GetPathRoot(Path.GetFullPath(".")) : Path.GetFullPath(p_sDirPath);
            if (!sDirFullPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                sDirFullPath += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(p_sPath).StartsWith(sDirFullPath, StringComparison.OrdinalIgnoreCase);
        }
    }
}
