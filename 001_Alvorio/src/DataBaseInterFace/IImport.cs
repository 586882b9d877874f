/*
 * Declares deleting and writing XmData and ErrorRecord lists through a caller-supplied DBHelper,
 * with every write keyed by a biaoDuanGuid and a danWeiGuid.
 */
using DataBaseInterFace.Model;
using System;
using System.Collections.Generic;

namespace DataBaseInterFace
{
    public interface IImport
    {
        string Version { get; }
        /// <summary>
        /// The danWeiGuid default "ZB001" is shared with ImportEco and ImportEcoDeZc, so calls that
        /// leave it out all target the same key.
        /// </summary>
        void DelInfo(DBHelper db,string biaoDuanGuid, string danWeiGuid = "ZB001");

        /// <summary>
        /// The default danWeiName is also shared with ImportEcoDeZc, while ImportQingBiaoRecord
        /// requires both values.
        /// </summary>
        void ImportEco(DBHelper db, XmData xmData, string biaoDuanGuid, string danWeiGuid = "ZB001",string danWeiName="招标文件", bool issImportDe = false);

        void ImportQingBiaoRecord(DBHelper db,List<ErrorRecord> lstErrorRecord, string biaoDuanGuid, string danWeiGuid,string danWeiName, bool holddata = false);

        void ImportEcoDeZc(DBHelper db, XmData xmData, string biaoDuanGuid, string danWeiGuid = "ZB001", string danWeiName = "招标文件", bool issImportDeZc = false);
        string CheckData(XmData xmData);
    }
}
