/*
 * Wraps a string-to-string dictionary of configuration entries and exposes typed, read-only views
 * of selected keys. Callers fill DicEleName after construction, and each property reads its key
 * when accessed. Some properties fall back to an empty string or false when the key is absent,
 * while others throw. The two list properties split their entry on commas once and keep the
 * result.
 */
using System;
using System.Collections.Generic;

namespace DataBaseInterFace.Model
{
    public class ConfigData_QingBiao
    {
        public string Lb
        {
            // There is no ContainsKey check here, so a missing "Lb" entry throws
            // KeyNotFoundException.
            get { return DicEleName["Lb"]; }
        }
        public string Summary
        {
            get 
            {
                if (DicEleName.ContainsKey("Summary"))
                    return DicEleName["Summary"];
                else
                    return "";
            }
        }
        public string Filter
        {
            get 
            {
                if (DicEleName.ContainsKey("Filter"))
                    return DicEleName["Filter"];
                else
                    return "";
            }
        }
        public bool UpdateBhByKey
        {
            get
            {
                if (DicEleName.ContainsKey("UpdateBhByKey"))
                {
                    bool IsTrue = false;
                    // Text other than a case-insensitive "true" or "false" (for example "1" or
                    // "yes") leaves IsTrue false, so a malformed value reads as false instead of
                    // throwing.
                    bool.TryParse(DicEleName["UpdateBhByKey"], out IsTrue);
                    return IsTrue;
                }
                else
                    return false;
            }
        }
        
        public bool isCheck
        {
            get
            {
                // Unlike UpdateBhByKey, a missing key or non-boolean text throws here.
                return bool.Parse(DicEleName["isCheck"]); 
            }
        }
        /// <summary>
        /// 取费百分比
        /// </summary>
        EnumQfblb blb;
        public EnumQfblb enumQfbl
        {
            get
            {
                // The parsed value is cached only when it differs from EnumQfblb.Null; if the
                // entry parses to Null, or parsing has not yet succeeded, the dictionary is read
                // and parsed again on every access. A missing key throws KeyNotFoundException.
                if (blb == EnumQfblb.Null)
                    blb = (EnumQfblb)Enum.Parse(typeof(EnumQfblb), DicEleName["enumQfbl"]);
                return blb; 
            }
        }
        //附合数据校验
        List<string>mlisValue;
        public List<string> FhxjcListValue
        {
            get 
            {
                if (mlisValue != null)
                    return mlisValue;
                // The list is built on first access and cached, even when it is empty, so later
                // edits to DicEleName are not seen. Empty pieces are dropped: "a,,b" yields
                // ["a","b"].
                mlisValue = new List<string>();
                if (DicEleName.ContainsKey("FhxjcListValue"))
                {
                    var s = DicEleName["FhxjcListValue"].Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
                    mlisValue.AddRange(s);
                }
                return mlisValue;
            }
        }

        List<string> fhxjcListDecimal;
        public List<string> FhxjcListDecimal
        {
            get
            {
                if (fhxjcListDecimal != null)
                    return fhxjcListDecimal;
                // Built and cached the same way as FhxjcListValue; the entries stay strings and
                // are not parsed as decimals.
                fhxjcListDecimal = new List<string>();
                if (DicEleName.ContainsKey("FhxjcListDecimal"))
                {
                    var s = DicEleName["FhxjcListDecimal"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    fhxjcListDecimal.AddRange(s);
                }
                return fhxjcListDecimal;
            }
        }
        public System.Collections.Generic.Dictionary<string, string> DicEleName;
        public ConfigData_QingBiao()
        {
            // The dictionary starts empty, so Lb, isCheck and enumQfbl throw until their keys are
            // added.
            DicEleName = new Dictionary<string, string>();
        }
    }
}
