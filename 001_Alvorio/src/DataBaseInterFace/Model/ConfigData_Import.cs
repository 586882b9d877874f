/*
 * Holds per-element import settings: an XML element name, a Lb value, a string-to-string settings
 * map created empty, and a relationship flag that defaults to true.
 */
using System.Collections.Generic;

namespace DataBaseInterFace.Model
{
    public class ConfigData_Import
    {
        public ConfigData_Import()
        {
            DicEleName = new Dictionary<string, string>();
            NeedSetRelationship = true;
        }

        /// <summary>
        /// xml节点名
        /// </summary>
        public string ElementName;
        public string Lb;

        public Dictionary<string, string> DicEleName;
        public bool NeedSetRelationship;
    }
}
