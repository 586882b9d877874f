/*
 * When the effective label is "QingBiao", the base attribute-to-data step runs first and then
 * cfgdata is flagged so parent relationships get bound.
 */
using DataBaseInterFace;
using DataBaseInterFace.Model;
using Alvorio.ImportMem;
using System;
using System.Xml;

namespace Alvorio.ImportMem
{
    public class Import_gzfj40 :Import
    {
        protected override IDicData SetAttrToData_Infinite(XmlReader rdr, ConfigData_Import cfgdata, string Lb = null)
        {
            // A null or empty Lb falls back to the label from cfgdata.
            if (String.IsNullOrEmpty(Lb)) Lb = cfgdata.Lb;
            if (Lb == "QingBiao")
            {
                var data=base.SetAttrToData_Infinite(rdr, cfgdata, Lb);
                cfgdata.NeedSetRelationship = true;//绑定父
                return data;
            }
            else
                return base.SetAttrToData_Infinite(rdr, cfgdata, Lb);
        }

    }
}
