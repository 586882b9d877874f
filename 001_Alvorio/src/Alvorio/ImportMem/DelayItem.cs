/*
 * Holds one deferred import entry: a tag name set at construction, plus raw string data, parsed
 * data and import configuration that callers fill in later.
 */
using System.Collections.Generic;
using DataBaseInterFace.Model;

namespace Alvorio.ImportMem
{
    class DelayItem
    {
        public string TagName;

        public Dictionary<string, string> DataDictionary;

        public IDicData Data;

        public ConfigData_Import ConfigItem ;

        public DelayItem(string name)
        {
            TagName = name;
        }
    }
}
