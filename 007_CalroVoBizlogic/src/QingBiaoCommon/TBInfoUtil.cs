/*
 * Reads fields from a bidder information XML file whose root element is BiddersInfo. It also
 * checks whether that file matches the current project's area code. Every method loads the file
 * afresh and returns an empty string or false when the expected element or attribute is absent.
 * Load and parse errors propagate to the caller.
 */
using CalroVo.Bizlogic.QingBiaoModel;
using System;
using System.Windows;
using System.Xml;


namespace CalroVo.Bizlogic.QingBiaoCommon
{
    public class TBInfoUtil
    {
        /// <summary>
        /// 获得投标单位
        /// </summary>
        public string GetTBDW(string TBInfoPath)
        {

            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external resources that the document references, such as a DTD,
            // are not fetched while loading.
            xmlDoc.XmlResolver = null;
            // 加载XML文件
            xmlDoc.Load(TBInfoPath);

            // The path is relative to the document, so this matches only when BiddersInfo is the
            // root element.
            XmlNode tbrNode = xmlDoc.SelectSingleNode("BiddersInfo");
            if (tbrNode == null)
                return "";
            else if (tbrNode.Attributes["BidderName"] != null)
                return tbrNode.Attributes["BidderName"].Value;
            return "";
        }

        public string GetBDBM(string TBInfoPath)
        {

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            // 加载XML文件
            xmlDoc.Load(TBInfoPath);

            XmlNode tbrNode = xmlDoc.SelectSingleNode("BiddersInfo");
            if (tbrNode == null)
                return "";
            else if (tbrNode.Attributes["BidderCode"] != null)
                return tbrNode.Attributes["BidderCode"].Value;
            return "";
        }

        public string GetTBFileVersion(string TBInfoPath)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            // 加载XML文件
            xmlDoc.Load(TBInfoPath);

            XmlNode fileVersionNode = xmlDoc.SelectSingleNode("BiddersInfo/FileVersion");
            if (fileVersionNode == null)
                return "";
            else if (fileVersionNode.Attributes["Version"] != null)
                return fileVersionNode.Attributes["Version"].Value;
            return "";

        }

        public bool IsValidBFileInfo(string TBInfoPath, string projectType)
        {
            bool isVaild = false;

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(TBInfoPath);

            XmlNode tbfxxNode = xmlDoc.SelectSingleNode("BiddersInfo/QBFileGenerator");
            string fileType = "";
            string projectNumber = "";

            if (tbfxxNode == null)
                return isVaild;
            else
            {
                if (tbfxxNode.Attributes["FileType"] != null)
                    fileType = tbfxxNode.Attributes["FileType"].Value;

                if (tbfxxNode.Attributes["ProjectNumber"] != null)
                    projectNumber = tbfxxNode.Attributes["ProjectNumber"].Value;

                // Worked case: with XsdAreaCode "370683", projectType "施工", FileType "EPO" and a
                // non-empty ProjectNumber, this is true. The same file with FileType "QBT" gives
                // false, because QBT is accepted only for "370612". A missing attribute leaves its
                // value empty, which fails both checks.
                bool isValidFileType1 = GlobalQingBiao.gPro.XsdAreaCode == "370683" && projectType == "施工" &&  fileType == "EPO" && projectNumber != "";

                bool isValidFileType2 = GlobalQingBiao.gPro.XsdAreaCode == "370612" && projectType == "施工" && fileType == "QBT" && projectNumber != "";

                return isValidFileType1 || isValidFileType2;
            }
        }
    }
}
