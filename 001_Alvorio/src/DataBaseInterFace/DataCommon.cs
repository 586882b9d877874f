/*
 * Turns text into decimals, links flat lists of QingBiaoData or Dwgc rows into parent/child trees
 * by Level, selects rows of a Dwgc by EnumDataType, and reads numeric or string values from rows
 * by property name, DicData key or expression. Expression strings are parsed with
 * System.Linq.Dynamic into compiled delegates and cached per instance, keyed on the expression
 * text joined to its parameter text, so repeated evaluations reuse one delegate. The numeric
 * readers GetPropValue and GetXmValue report a missing or unparsable value as int.MinValue instead
 * of throwing, and the summing methods skip that value. Errors are written to Log when it is set.
 * Several selections walk Parent, Children and OtherChildren links, such as those SetRelation
 * builds, so those links must be in place before they run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DataBaseInterFace;
using DataBaseInterFace.Model;
using System.Linq;
using Alvorio.ImportMem;
using System.Linq.Expressions;
using System.Linq.Dynamic;
using System.Reflection;
namespace DataBaseInterFace
{
    /// <summary>
    /// Every cache dictionary below belongs to the instance, so compiled expressions are reused
    /// only through the same DataCommon object; the dictionaries are plain Dictionary objects
    /// filled on first use.
    /// </summary>
    public class DataCommon
    {
        /// <summary>
        /// Log
        /// </summary>
        public ClassLog Log;
        /// <summary>
        /// 将字符转为decimal类型
        /// </summary>
        /// <param name="strData"></param>
        /// <returns></returns>
        public decimal Str2Decimal(string strData)
        {
            // A null strData throws before any parsing is tried, because Contains is called on it
            // directly.
            decimal outValue = 0.0M;            
                bool canParse = false;
                // Text containing 'D' or 'd' is parsed with NumberStyles.Float and the current
                // culture (null provider); Float allows an exponent and a leading sign but no
                // thousands separators. All other text uses decimal.TryParse's default Number
                // style.
                if (strData.Contains('D') || strData.Contains('d'))
                    canParse = Decimal.TryParse(strData, System.Globalization.NumberStyles.Float, null, out outValue);
                else
                    canParse = decimal.TryParse(strData, out outValue);
                // A failed parse is logged when Log is set and then raised as an Exception
                // carrying the text; GetPropValue catches it and returns int.MinValue instead.
                if (!canParse)
                {
                    if (Log !=null)
                        Log.WriteLog("数据格式错误" + strData);
                    throw new Exception("数据格式错误" + strData);
                }
                return outValue;
        }
        /// <summary>
        /// 将字符转为decimal类型
        /// </summary>
        /// <param name="strData"></param>
        /// <returns></returns>
        public decimal Str2Decimal_true(string strData,bool throwex = true)
        {
            // Uses the same parsing rules as Str2Decimal; only the failure handling differs, and
            // it is controlled by throwex.
            decimal outValue = 0.0M;
            bool canParse = false;
            if (strData.Contains('D') || strData.Contains('d'))
                canParse = Decimal.TryParse(strData, System.Globalization.NumberStyles.Float, null, out outValue);
            else
                canParse = decimal.TryParse(strData, out outValue);
            if (!canParse)
            {
                if (Log != null)
                    Log.WriteLog("数据格式错误" + strData);
                // With throwex false, a failed parse is only logged and the method returns 0,
                // because TryParse sets its out value to zero when it fails.
                if(throwex)
                throw new Exception("数据格式错误" + strData);
            }
            return outValue;
        }

        /// <summary>
        /// 设置两个数据间的父子关系
        /// </summary>
        /// <param name="listdata"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static int SetRelation(List<QingBiaoData> listdata, int index = 0)
        {
            // Rows are read in list order and linked by Level: a deeper row becomes a child of the
            // row before it, and an equal row becomes that row's sibling. The return value is the
            // index of the last row in the subtree that starts at index, so a recursive caller can
            // continue after it. Any index outside the list, including any call on an empty list,
            // returns -1.
            if (index < 0 || index > listdata.Count - 1)
                return -1;
            // Only the outermost call (index 0) resets links, and only on FenBu rows. Rows of
            // other types keep whatever Parent and Children they already had before new links are
            // added.
            if (index == 0)
            {
                foreach (var item in listdata)
                {
                    if (item.DataType == EnumDataType.FenBu)
                    {
                        item.Parent = null;
                        item.Children.Clear();
                    }
                }
            }
            // pdata is the latest row seen at this call's level. Each later row is compared with
            // it.
            QingBiaoData pdata = listdata[index];
            for(int i = index +1; i < listdata.Count; i++)
            {
                // Trace for Levels [1,2,2,1]: row1 becomes a child of row0, and the recursion from
                // row1 makes row2 a sibling (Parent row0). Row3 is shallower, so the recursion
                // returns 2. The outer loop moves to row3, which matches row0's level, so row3
                // gets row0's Parent, which is null.
                if(pdata.Level == listdata[i].Level)
                {
                    listdata[i].Parent = pdata.Parent;
                    if (pdata.Parent != null)
                        pdata.Parent.Children.Add(listdata[i]);
                    pdata = listdata[i];
                }
                else if(pdata.Level < listdata[i].Level)
                {
                    pdata.Children.Add(listdata[i]);
                    listdata[i].Parent = pdata;
                    // The recursive call returns the last index it consumed, and the loop's i++
                    // then moves to the first row outside that run. pdata is not advanced, so the
                    // next row is compared with the row that opened the deeper run.
                    i = SetRelation(listdata, i);
                }
                else
                {
                    // A shallower row ends this subtree. Returning i-1 makes the caller look at
                    // row i again at its own level; if the row is shallower than the caller's
                    // level as well, the caller returns in turn, so several levels can close at
                    // once.
                    return i-1;
                }
            }
            return listdata.Count - 1;
        }

        /// <summary>
        /// Uses the same Level-driven algorithm and return convention as the QingBiaoData overload.
        /// The one difference is that the index-0 reset here clears Parent and Children on every
        /// item, whatever its type.
        /// </summary>
        public static int SetRelation(List<Dwgc> listdwgc, int index = 0)
        {
            if (index < 0 || index > listdwgc.Count - 1)
                return -1;
            if (index == 0)
            {
                foreach (var item in listdwgc)
                {
                    item.Parent = null;
                    item.Children.Clear();
                }
            }
            Dwgc pdata = listdwgc[index];
            for (int i = index + 1; i < listdwgc.Count; i++)
            {
                if (pdata.Level == listdwgc[i].Level)
                {
                    listdwgc[i].Parent = pdata.Parent;
                    if (pdata.Parent != null)
                        pdata.Parent.Children.Add(listdwgc[i]);
                    pdata = listdwgc[i];
                }
                else if (pdata.Level < listdwgc[i].Level)
                {
                    pdata.Children.Add(listdwgc[i]);
                    listdwgc[i].Parent = pdata;
                    i = SetRelation(listdwgc, i);
                }
                else
                {
                    return i - 1;
                }
            }
            return listdwgc.Count - 1;
        }

        #region 根据数据类型字符串获取数据列表
        /// <summary>
        /// datetp must be an EnumDataType member name or numeric text; otherwise Enum.Parse throws.
        /// filterProp is a filter expression, and value is passed unchanged as that expression's
        /// parameter text.
        /// </summary>
        public List<QingBiaoData> GetDataList(Dwgc gc, string datetp, string filterProp, string value)
        {
            EnumDataType dataType = (EnumDataType)Enum.Parse(typeof(EnumDataType), datetp);
            //常用数据
            return GetDataList_Lambda(gc, dataType, filterProp, value);
        }
        /// <summary>
        /// 根据数据类型枚举及过滤属性获取数据列表
        /// </summary>
        /// <param name="gc"></param>
        /// <param name="dt"></param>
        /// <param name="filterProp"></param>
        /// <param name="filterValues"></param>
        /// <returns></returns>
        public List<QingBiaoData> GetDataList(Dwgc gc, EnumDataType dt, string filterProp, List<string> filterValues)
        {
            // The values are joined with commas, and GetFilterFun splits parameter text only on
            // '|' and ':'. A list such as ["A","B"] therefore reaches the expression as the single
            // parameter @0 = "A,B". A null list gives an empty parameter text.
            string value = "";
            if (filterValues != null)
                value = String.Join(",", filterValues);
            //常用数据
            return GetDataList_Lambda(gc, dt, filterProp, value);
        }

        /// <summary>
        /// 根据数据类型枚举及过滤属性从传入的子节点列表中获取数据列表
        /// </summary>
        /// <param name="children"></param>
        /// <param name="dt"></param>
        /// <param name="filterProp"></param>
        /// <param name="filterValues"></param>
        /// <returns></returns>
        public List<QingBiaoData> GetDataList(List<QingBiaoData> children, EnumDataType dt, string filterProp, List<string> filterValues)
        {
            // Only direct members of children are examined, first narrowed to DataType == dt. When
            // filterProp is non-empty, filterValues must be non-null, because String.Join throws
            // on null.
            List<QingBiaoData> result = null;
            var query = children.Where(s => s.DataType == dt);
            if (string.IsNullOrEmpty(filterProp))
                result = query.ToList();
            else
            {
                string value = String.Join(",", filterValues);
                Func<QingBiaoData, bool> filterFun = GetFilterFun(filterProp, value);
                result = query.Where(s => filterFun(s)).ToList();
            }
            return result;
        }
        #endregion

        /// <summary>
        /// 获取项目数据值
        /// </summary>
        /// <param name="xm"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public decimal GetXmValue(XmData xm, string filter)
        {
            // filter is split on commas. Part [0] picks the source, [1] is a filter expression
            // used only by "String", [2] is a ':'-separated value list, and [3] is the property or
            // expression to read. Any exception, including too few parts, ends in the catch below.
            try
            {
                //filter格式 Xmxx,Dj,分部分项:建筑物F1:D6 //Xmxx项目信息 //Ztbxx总统表信息
                string[] filterStrArr = filter.Split(',');
                //参数类型
                EnumDataType datatype = EnumDataType.Null;
                // Split on ':' here, then joined again with commas by GetDataList, so for example
                // "a:b" becomes the single filter parameter "a,b".
                List<string> value = filterStrArr[2].Split(':').ToList();
                decimal sum = 0.0M;
                switch (filterStrArr[0])
                {
                    case "Xmxx":
                        // Xmxx and Ztbxx are read as single QingBiaoData rows through
                        // GetPropValue, so a missing value comes back as int.MinValue and is
                        // returned as it is.
                        sum = GetPropValue(xm.Xmxx, filterStrArr[3]);
                        break;
                    case "Ztbxx":
                        sum = GetPropValue(xm.Ztbxx, filterStrArr[3]);
                        break;
                    case "String":
                        // datatype is still EnumDataType.Null at this point, so only rows of
                        // xm.QtxxList whose DataType is Null are candidates before the expression
                        // in part [1] filters them.
                        List<QingBiaoData> qtxxList = GetDataList(xm.QtxxList, datatype, filterStrArr[1], value);
                        foreach (var item in qtxxList)
                        {
                            decimal itemValue = GetPropValue(item, filterStrArr[3]);
                            // Rows whose value is missing or unparsable give int.MinValue and are
                            // left out of the sum.
                            if (itemValue != int.MinValue) sum += itemValue;
                        }
                        break;
                    case "Gc":
                        // Each Lb is compared by its ToString() with the whole part [2], so a
                        // value such as "a:b" matches only an Lb whose text is exactly "a:b".
                        var gclist = xm.gGcList.Where(s => s.Lb.ToString() == filterStrArr[2]);
                        foreach (var item in gclist)
                        {
                            // GetGcValue throws instead of returning int.MinValue, so a bad entry
                            // on any matched Gc sends the whole call to the catch below.
                            sum += GetGcValue(item, filterStrArr[3]);
                        }
                        break;
                    // An unrecognised source name yields 0.
                    default:
                        break;
                }
                return sum;
            }
            catch (Exception ex)
            {
                if (Log != null)
                {
                    Log.MethodLog(filter);
                    Log.WriteLog(ex);
                }
                //如果是替换异常则直接抛出异常
                if (ex.Message.Contains("Format_InvalidString"))
                    throw ex;
                if (ex.Message.Contains("Format_InvalidString"))
                    throw ex;
                if (ex.Message.Contains("Format_InvalidString"))
                    throw ex;
                // int.MinValue, widened to the decimal -2147483648, is the failure value that
                // callers test with != int.MinValue.
                return int.MinValue;
            }

        }


        /// <summary>
        /// A missing key is only logged here. The lookup and Str2Decimal still run, so failures
        /// come out as exceptions rather than as the int.MinValue result that GetPropValue gives.
        /// </summary>
        public decimal GetGcValue(Dwgc gc, string prop)
        {
            if (!gc.DicData.ContainsKey(prop) && Log != null)
                Log.MethodLog(prop);
            return Str2Decimal(gc.DicData[prop]);
        }
        /// <summary>
        /// 获取属性值
        /// </summary>
        /// <param name="data"></param>
        /// <param name="prop"></param>
        /// <returns></returns>
        public decimal GetPropValue(QingBiaoData data, string prop)
        {
            // The value is resolved in this order: text with an arithmetic sign is compiled as an
            // expression; a public property of QingBiaoData is read through the same
            // compiled-expression path; one of the fixed names in the switch is read from a field
            // or from ClRef; otherwise DicData text is parsed. If all of these fail, the result is
            // int.MinValue.
            try
            {
                // Any '*', '+', '-' or '/' sends the text to Dynamic LINQ as a decimal expression
                // over the row. A parse error is thrown there and turned into int.MinValue by the
                // catch.
                if (prop.Any(s => s == '*' || s == '+' || s == '-' || s == '/'))
                {
                    return GetPropFun(prop).Invoke(data);
                }
                // This check runs before the switch, so a switch label takes effect only when
                // QingBiaoData has no public property with exactly that name.
                if (typeof(QingBiaoData).GetProperty(prop) != null)
                {
                    return GetPropFun(prop).Invoke(data);
                }
                decimal value = 0.0M;
                switch (prop)
                {
                    // Dj, Dej and Xxj are taken from ClRef, while Dj1 is the row's own Dj. If
                    // ClRef is null, the catch returns int.MinValue.
                    case "Dj": value = data.ClRef.Dj; break;
                    case "Dej": value = data.ClRef.Dej; break;
                    case "Xxj": value = data.ClRef.Xxj; break;
                    case "Dj1": value = data.Dj; break;
                    case "Sl": value = data.Sl; break;
                    case "Js": value = data.Js; break;
                    case "Fl": value = data.Fl; break;
                    case "Hj": value = data.Hj; break;
                    case "Dehj": value = data.Dehj; break;
                    case "FysZb": value = data.ZbFl; break;
                    default:
                        if (data.DicData.ContainsKey(prop))
                            value = Str2Decimal(data.DicData[prop]);
                        else
                        {
                            // A name found nowhere gives int.MinValue, so summing callers skip the
                            // row instead of failing.
                            value = int.MinValue;
                            if (Log != null)
                            {
                                Log.MethodLog(prop);
                                Log.WriteLog("未找到此属性" + prop);
                            }
                        }
                        break;
                }
                return value;
            }
            catch (Exception ex)
            {
                if (Log != null)
                {
                    Log.MethodLog(prop);
                    Log.WriteLog(ex);
                }
                //如果是替换异常则直接抛出异常
                if (ex.Message.Contains("Format_InvalidString"))
                    throw ex;
                return int.MinValue;
            }

        }
        /// <summary>
        /// Behaves like the two-argument overload except when the name is missing from DicData as
        /// well; then currentConfig supplies a fallback value.
        /// </summary>
        public decimal GetPropValue(QingBiaoData data, string prop, ConfigData_QingBiao currentConfig)
        {
            try
            {
                if (prop.Any(s => s == '*' || s == '+' || s == '-' || s == '/'))
                {
                    return GetPropFun(prop).Invoke(data);
                }
                if (typeof(QingBiaoData).GetProperty(prop) != null)
                {
                    return GetPropFun(prop).Invoke(data);
                }
                decimal value = 0.0M;
                switch (prop)
                {
                    case "Dj": value = data.ClRef.Dj; break;
                    case "Dej": value = data.ClRef.Dej; break;
                    case "Xxj": value = data.ClRef.Xxj; break;
                    case "Dj1": value = data.Dj; break;
                    case "Sl": value = data.Sl; break;
                    case "Js": value = data.Js; break;
                    case "Fl": value = data.Fl; break;
                    case "Hj": value = data.Hj; break;
                    case "Dehj": value = data.Dehj; break;
                    case "FysZb": value = data.ZbFl; break;
                    default:
                        if (data.DicData.ContainsKey(prop))
                            value = Str2Decimal(data.DicData[prop]);
                        else
                        {
                            // A name found nowhere falls back to the SJFL entry of
                            // currentConfig.DicEleName. If that text fails TryParse, value stays
                            // 0. Without an SJFL entry, the result is int.MinValue. The miss is
                            // logged in both cases. A null currentConfig ends in the catch and
                            // returns int.MinValue.
                            if (currentConfig.DicEleName.ContainsKey("SJFL"))
                                decimal.TryParse(currentConfig.DicEleName["SJFL"], out  value);
                            else
                                value = int.MinValue;
                            if (Log != null)
                            {
                                Log.MethodLog(prop);
                                Log.WriteLog("未找到此属性" + prop);
                            }
                        }
                        break;
                }
                return value;
            }
            catch (Exception ex)
            {
                if (Log != null)
                {
                    Log.MethodLog(prop);
                    Log.WriteLog(ex);
                }
                //如果是替换异常则直接抛出异常
                if (ex.Message.Contains("Format_InvalidString"))
                    throw ex;
                return int.MinValue;
            }
        }

        /// <summary>
        /// 获取单位工程下的分部分项和措施项目的数据
        /// </summary>
        /// <param name="gc"></param>
        /// <param name="para">fbfxAndCs:MergeCode:100</param>
        /// <returns></returns>
        public decimal GetDwgcSum(Dwgc gc, string para, List<QingBiaoData> curDataList = null, string filter = null)
        {
            //para 格式: GCTYPE,MergeCode,100,Fl
            string[] arr = para.Split(',');
            // para has four comma-separated parts: [0] an EnumDataType name, [1] a filter
            // expression, [2] a ':'-separated value list and [3] the property to sum, for example
            // "GCTYPE,MergeCode,100,Fl".
            EnumDataType dt = (EnumDataType)Enum.Parse(typeof(EnumDataType), arr[0]);
            // For Gc, part [1] is evaluated as a string expression on gc itself, with part [2] as
            // its parameter text. Text that does not parse, or a null result, makes TryParse leave
            // d at 0.
            if (dt == EnumDataType.Gc)
            {
                string value = GetKeyString(gc, arr[1], arr[2]);
                decimal d = 0.0M;
                Decimal.TryParse(value, out d);
                return d;
            }
            List<string> filterValues = arr[2].Split(':').ToList();
            List<QingBiaoData> datalist = GetDataList(gc, dt, arr[1], filterValues);
            // The optional filter is compiled with no parameter text and narrows the list that
            // GetDataList already filtered.
            if (filter != null)
            {
                Func<QingBiaoData, bool> filterMethod = GetFilterFun(filter, null);
                datalist = datalist.Where(s => filterMethod(s)).ToList();
            }
            decimal sum = 0.0M;
            foreach (QingBiaoData data in datalist)
            {
                // An item whose value is missing or does not parse (GetPropValue's int.MinValue,
                // already logged) adds nothing to the sum.
                decimal value = GetPropValue(data, arr[3]);
                if (value != int.MinValue) sum += value;
            }
            // The caller's list receives the same row objects that were summed, including rows
            // whose value was skipped.
            if (curDataList != null)
            {
                curDataList.AddRange(datalist);
            }
            return sum;
        }

        /// <summary>
        /// Uses the same para format as GetDwgcSum but looks only at qbdata's direct Children and
        /// has no Gc special case. Rows with missing values are skipped in the same way.
        /// </summary>
        public decimal GetChildrenSum(QingBiaoData qbdata, string para)
        {
            //para 格式: GCTYPE,MergeCode,100,Fl
            string[] arr = para.Split(',');
            EnumDataType dt = (EnumDataType)Enum.Parse(typeof(EnumDataType), arr[0]);
            List<string> filterValues = arr[2].Split(':').ToList();
            List<QingBiaoData> datalist = GetDataList(qbdata.Children, dt, arr[1], filterValues);
            decimal sum = 0.0M;
            foreach (QingBiaoData data in datalist)
            {
                decimal value = GetPropValue(data, arr[3]);
                if (value != int.MinValue) sum += value;
            }
            return sum;
        }

        #region 过滤器拉姆达表达式字典
        /// <summary>
        /// 过滤器委托
        /// </summary>
        private Dictionary<string, Func<DataBaseInterFace.Model.QingBiaoData, bool>> filterLambdaDic = new Dictionary<string, Func<DataBaseInterFace.Model.QingBiaoData, bool>>();
        /// <summary>
        /// Holds compiled Dwgc filters, keyed on the expression text followed by the parameter
        /// text.
        /// </summary>
        private Dictionary<string, Func<DataBaseInterFace.Model.Dwgc, bool>> filterLambdaDic_Dwgc = new Dictionary<string, Func<DataBaseInterFace.Model.Dwgc, bool>>();
        public Func<DataBaseInterFace.Model.Dwgc, bool> GetDwgcFilterFun(string filterStr, string paraStr)
        {
            string key = filterStr + paraStr;
            if (!filterLambdaDic_Dwgc.ContainsKey(key))
            {
                string[] arr = null;
                if (!String.IsNullOrEmpty(paraStr))
                    arr = paraStr.Split('|', ':');
                Func<DataBaseInterFace.Model.Dwgc, bool> filterFun
                    = System.Linq.Dynamic.DynamicExpression.ParseLambda<DataBaseInterFace.Model.Dwgc, bool>(filterStr, arr).Compile();
                filterLambdaDic_Dwgc.Add(key, filterFun);
            }
            return filterLambdaDic_Dwgc[key];
        }

        /// <summary>
        /// Works like GetDwgcFilterFun for QingBiaoData rows. It is the shared filter source for
        /// GetDataList, GetDataList_Lambda, GetChildList_Lambda and GetDataList_ListName, so all of
        /// them share one cache.
        /// </summary>
        public Func<DataBaseInterFace.Model.QingBiaoData, bool> GetFilterFun(string filterStr, string paraStr)
        {
            string key = filterStr + paraStr;
            if (!filterLambdaDic.ContainsKey(key))
            {
                string[] arr = null;
                if (!String.IsNullOrEmpty(paraStr))
                    arr = paraStr.Split('|', ':');
                Func<DataBaseInterFace.Model.QingBiaoData, bool> filterFun
                    = System.Linq.Dynamic.DynamicExpression.ParseLambda<DataBaseInterFace.Model.QingBiaoData, bool>(filterStr, arr).Compile();
                filterLambdaDic.Add(key, filterFun);
            }
            return filterLambdaDic[key];
        }
        #endregion

        #region 获取属性值字典


        /// <summary>
        /// 获取属性值委托
        /// </summary>
        private Dictionary<string, Func<DataBaseInterFace.Model.QingBiaoData, decimal>> PropLamdaDic = new Dictionary<string, Func<DataBaseInterFace.Model.QingBiaoData, decimal>>();

        /// <summary>
        /// Compiles a decimal expression over a Dwgc, with the same parameter splitting and caching
        /// as the filter helpers. GetKeyDecimal_Lambda is its caller.
        /// </summary>
        private Func<DataBaseInterFace.Model.Dwgc, decimal> GetPropFun_Dwgc(string condition, string paraStr = null)
        {
            string filterStr = condition;
            string key = filterStr + paraStr;
            if (!PropDwgcDic.ContainsKey(key))
            {
                string[] arr = null;
                if (!String.IsNullOrEmpty(paraStr))
                    arr = paraStr.Split('|', ':');
                Func<DataBaseInterFace.Model.Dwgc, decimal> propFun
                    = System.Linq.Dynamic.DynamicExpression.ParseLambda<DataBaseInterFace.Model.Dwgc, decimal>(filterStr, arr).Compile();
                PropDwgcDic.Add(key, propFun);
            }
            return PropDwgcDic[key];
        }
        /// <summary>
        /// Cache for GetPropFun_Dwgc. Field initializers run before any method can be called, so
        /// declaring it after the method makes no difference.
        /// </summary>
        private Dictionary<string, Func<DataBaseInterFace.Model.Dwgc, decimal>> PropDwgcDic = new Dictionary<string, Func<DataBaseInterFace.Model.Dwgc, decimal>>();

        /// <summary>
        /// Compiles a decimal expression over a QingBiaoData. GetPropValue calls it with no
        /// parameter text, so a bare property name or arithmetic text is cached under its own text.
        /// </summary>
        private Func<DataBaseInterFace.Model.QingBiaoData, decimal> GetPropFun(string condition, string paraStr = null)
        {
            string filterStr = condition;
            string key = filterStr + paraStr;
            if (!PropLamdaDic.ContainsKey(key))
            {
                string[] arr = null;
                if (!String.IsNullOrEmpty(paraStr))
                    arr = paraStr.Split('|', ':');
                Func<DataBaseInterFace.Model.QingBiaoData, decimal> propFun
                    = System.Linq.Dynamic.DynamicExpression.ParseLambda<DataBaseInterFace.Model.QingBiaoData, decimal>(filterStr, arr).Compile();
                PropLamdaDic.Add(key, propFun);
            }
            return PropLamdaDic[key];
        }

        #endregion


        #region 获取项目字符字典

        /// <summary>
        /// Cache for string expressions evaluated on XmData, used by the XmData overload of
        /// GetKeyString.
        /// </summary>
        private Dictionary<string, Func<DataBaseInterFace.Model.XmData, string>> StrDicLambdaXm = new Dictionary<string, Func<DataBaseInterFace.Model.XmData, string>>();
        /// <summary>
        /// Splits the parameter text on '|' and ':' and caches the compiled delegate under the key
        /// text plus the parameter text.
        /// </summary>
        private Func<DataBaseInterFace.Model.XmData, string> GetStrFun_Xm(string keyStr, string paraStr)
        {
            string key = keyStr + paraStr;
            if (!StrDicLambdaXm.ContainsKey(key))
            {
                string[] arr = null;
                if (!String.IsNullOrEmpty(paraStr))
                {
                    arr = paraStr.Split('|', ':');
                }
                var stringFun
                    = System.Linq.Dynamic.DynamicExpression.ParseLambda<DataBaseInterFace.Model.XmData, string>(keyStr, arr).Compile();
                StrDicLambdaXm.Add(key, stringFun);
            }
            return StrDicLambdaXm[key];
        }
        #endregion

        #region 获取单位工程字符字典
        /// <summary>
        /// Cache for string expressions evaluated on a Dwgc, used by the Dwgc overload of
        /// GetKeyString and by GetDwgcSum's Gc case.
        /// </summary>
        private Dictionary<string, Func<DataBaseInterFace.Model.Dwgc, string>> StrDicLambda_Dwgc = new Dictionary<string, Func<DataBaseInterFace.Model.Dwgc, string>>();
        public Func<DataBaseInterFace.Model.Dwgc, string> GetStrFun_Dwgc(string propStr, string paraStr)
        {
            string key = propStr + paraStr;
            if (!StrDicLambda_Dwgc.ContainsKey(key))
            {
                string[] arr = null;
                if (!String.IsNullOrEmpty(paraStr))
                {
                    arr = paraStr.Split('|', ':');
                }
                var stringFun
                    = System.Linq.Dynamic.DynamicExpression.ParseLambda<DataBaseInterFace.Model.Dwgc, string>(propStr, arr).Compile();
                StrDicLambda_Dwgc.Add(key, stringFun);
            }
            return StrDicLambda_Dwgc[key];
        }
        /// <summary>
        /// 获取分部分项和措施项目的字符值字典
        /// </summary>
        private Dictionary<string, Func<DataBaseInterFace.Model.QingBiaoData, string>> StrDicLambda = new Dictionary<string, Func<DataBaseInterFace.Model.QingBiaoData, string>>();

        /// <summary>
        /// Compiles a string expression over a QingBiaoData row. GetKeyString uses it for '+' keys,
        /// for keys given parameter text and for each part of a ':' key.
        /// </summary>
        public Func<DataBaseInterFace.Model.QingBiaoData, string> GetStrFun(string propStr, string paraStr)
        {
            string key = propStr + paraStr;
            if (!StrDicLambda.ContainsKey(key))
            {
                string[] arr = null;
                if (!String.IsNullOrEmpty(paraStr))
                {
                    arr = paraStr.Split('|', ':');
                }
                var stringFun
                    = System.Linq.Dynamic.DynamicExpression.ParseLambda<DataBaseInterFace.Model.QingBiaoData, string>(propStr, arr).Compile();
                StrDicLambda.Add(key, stringFun);
            }
            return StrDicLambda[key];
        }

        /// <summary>
        /// 获取分部分项和措施项目的子项
        /// </summary>
        private Dictionary<string, Func<DataBaseInterFace.Model.QingBiaoData, List<DataBaseInterFace.Model.QingBiaoData>>> ChildsDicLambda = new Dictionary<string, Func<DataBaseInterFace.Model.QingBiaoData, List<DataBaseInterFace.Model.QingBiaoData>>>();
        /// <summary>
        /// Takes no parameter text, so the cache key is the expression alone. The delegate returns
        /// whatever list the expression yields; GetChildList_Lambda and GetOtherChildList_Lambda
        /// copy or filter that list into a new one.
        /// </summary>
        public Func<DataBaseInterFace.Model.QingBiaoData, List<DataBaseInterFace.Model.QingBiaoData>> GetChildFun(string propStr)
        {
            string key = propStr;
            if (!ChildsDicLambda.ContainsKey(key))
            {

                var stringFun
                    = System.Linq.Dynamic.DynamicExpression.ParseLambda<DataBaseInterFace.Model.QingBiaoData, List<DataBaseInterFace.Model.QingBiaoData>>(propStr).Compile();
                ChildsDicLambda.Add(key, stringFun);
            }
            return ChildsDicLambda[key];
        }

        private Dictionary<string, Func<DataBaseInterFace.Model.Dwgc, object>> ListDicLambda = new Dictionary<string, Func<DataBaseInterFace.Model.Dwgc, object>>();
        /// <summary>
        /// The expression's result is returned as object. GetDataList_ListName casts it with 'as',
        /// so anything other than a List&lt;QingBiaoData&gt; becomes null there.
        /// </summary>
        public Func<DataBaseInterFace.Model.Dwgc, object> GetDwgcObject(string propStr, string paraStr = null)
        {
            string key = propStr + paraStr;
            if (!ListDicLambda.ContainsKey(key))
            {

                string[] arr = null;
                if (!String.IsNullOrEmpty(paraStr))
                {
                    arr = paraStr.Split('|', ':');
                }
                var stringFun
                    = System.Linq.Dynamic.DynamicExpression.ParseLambda<DataBaseInterFace.Model.Dwgc, object>(propStr, arr).Compile();
                ListDicLambda.Add(key, stringFun);
            }
            return ListDicLambda[key];
        }


        #endregion

        #region 增加拉姆达方式获取其他Key值
        /// <summary>
        /// 获取key的值
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <param name="parastr">Lamda表达式参数</param>
        /// <returns></returns>
        public string GetKeyString(QingBiaoData data, string key, string parastr = null)
        {
            // For keys passed to StartsWithEx("FBFXSCLH_"), the text after the 9-character prefix
            // is split at the next '_'. "FBFXSCLH_P_K" gives healthKey "P" and oriKey "K". If
            // there is no further '_', IndexOf returns -1 and Substring throws.
            if (key.StartsWithEx("FBFXSCLH_"))
            {
                string healthKey = key.Substring(9, key.IndexOf("_", 9) - 9);
                string oriKey = key.Substring(key.IndexOf("_", 9) + 1);
                if (!data.DicData.ContainsKey(oriKey))
                    return null;
                else
                {
                    // The row's own oriKey value comes last in the result. GetAllParentKey
                    // prepends each ancestor's healthKey value with '+', so own "c", parent "b"
                    // and grandparent "a" give "a+b+c".
                    string result = data.DicData[oriKey];
                    GetAllParentKey(data, healthKey, ref result);
                    return result;
                }
            }
            else if (key.StartsWithEx("QDJTSCLH_"))
            {
                string healthKey = key.Substring(9, key.IndexOf("_", 9) - 9);
                string oriKey = key.Substring(key.IndexOf("_", 9) + 1);
                if (!data.DicData.ContainsKey(oriKey))
                    return null;
                else
                {
                    // Builds the same '+'-joined chain, but GetJTAllParentKey also stops at the
                    // first ancestor whose DataType is not QingDan.
                    string result = data.DicData[oriKey];
                    GetJTAllParentKey(data, healthKey, ref result);
                    return result;
                }
            }
            else if (key.Contains('+') || parastr != null)
            {
                Func<QingBiaoData, string> func = this.GetStrFun(key, parastr);
                return func(data);
            }

            //因为分部分项和措施项目的包括个别进度中分部分项和措施项目的含量清单Key值是'分部分项代码:含量清单行号'的形式。所以当出现分部分项分类关系表的时候可以按照这种格式去获取对应的字符值
            else if (key.Contains(':'))
            {
                // parastr is always null here, because a non-null parastr took the branch above.
                // For example, "A:B" evaluates A and then B on the row and joins the two strings
                // with no separator.
                string result = "";
                string[] arr = key.Split(':');
                foreach (var item in arr)
                {
                    Func<QingBiaoData, string> func = this.GetStrFun(item, parastr);
                    result += func(data);
                }
                return result;
            }
            else if (!data.DicData.ContainsKey(key))
                return null;
            else
                return data.DicData[key];
        }

        /// <summary>
        /// Walks up Parent links and stops at the root or at the first ancestor that lacks key, so
        /// a gap in the chain hides every ancestor above it.
        /// </summary>
        public void GetAllParentKey(QingBiaoData data, string key, ref string result)
        {
            if (data.Parent == null)
                return;
            if (!data.Parent.DicData.ContainsKey(key))
                return;
            else
            {
                result = data.Parent.DicData[key] + "+" + result;
                GetAllParentKey(data.Parent, key, ref result);
            }
        }

        /// <summary>
        /// Stops at the same points as GetAllParentKey and also at the first ancestor that is not a
        /// QingDan row.
        /// </summary>
        public void GetJTAllParentKey(QingBiaoData data, string key, ref string result)
        {
            if (data.Parent == null)
                return;
            if (!data.Parent.DicData.ContainsKey(key))
                return;
            else if (data.Parent.DataType != EnumDataType.QingDan)
                return;
            else
            {
                result = data.Parent.DicData[key] + "+" + result;
                GetJTAllParentKey(data.Parent, key, ref result);
            }
        }

        /// <summary>
        /// For a Dwgc the whole key is always a compiled string expression, with no DicData
        /// fallback.
        /// </summary>
        public string GetKeyString(Dwgc data, string key, string parastr = null)
        {
            Func<Dwgc, string> func = this.GetStrFun_Dwgc(key, parastr);
            return func(data);

        }

        /// <summary>
        /// For XmData the whole key is likewise a compiled string expression, cached in
        /// StrDicLambdaXm.
        /// </summary>
        public string GetKeyString(XmData data, string key, string parastr = null)
        {
            Func<XmData, string> func = this.GetStrFun_Xm(key, parastr);
            return func(data);
        }



        #endregion

        #region 根据数据类型字符串获取数据列表 增加LAMDA表达式，修改PARA参数方式

        /// <summary>
        /// Picks the rows for dt from gc's lists, then applies the optional filter expression with
        /// paraStr. Several cases add FenBu header rows in front of their items, which relies on
        /// Parent links already being set.
        /// </summary>
        public List<QingBiaoData> GetDataList_Lambda(Dwgc gc, EnumDataType dt, string filterStr = null, string paraStr = null)
        {
            List<QingBiaoData> result = new List<QingBiaoData>();

            switch (dt)
            {
                case EnumDataType.FenBu:
                    // FenBu and QingDan rows both come from ListFbfx and are matched by their own
                    // DataType.
                    result = gc.ListFbfx.Where(s => s.DataType == dt).ToList();
                    break;
                case EnumDataType.QingDan:
                    result = gc.ListFbfx.Where(s => s.DataType == dt).ToList();
                    break;
                case EnumDataType.Cs:
                    result = gc.ListCsxm.Where(s => s.DataType == dt).ToList();
                    break;
                case EnumDataType.CsBt:
                    // CsBt and Cs2 map to the FenBu and QingDan rows of ListCsxm.
                    result = gc.ListCsxm.Where(s => s.DataType == EnumDataType.FenBu).ToList();
                    break;
                case EnumDataType.Cs2:
                    result = gc.ListCsxm.Where(s => s.DataType == EnumDataType.QingDan).ToList();
                    break;
                case EnumDataType.FenBuFenX:
                    // The result lists QingDan rows in order, with each FenBu header placed once
                    // before the first row under it. When the parent FenBu itself has a FenBu
                    // parent, only that grandparent is added. For example, q1 and q2 under f2,
                    // which sits under f1, give [f1, q1, q2], and f2 is not included.
                    List<QingBiaoData> outlist = new List<QingBiaoData>();
                    result = gc.ListFbfx.Where(s => s.DataType == EnumDataType.QingDan).ToList();
                    foreach (var item in result)
                    {
                        if (item.Parent != null && item.Parent.DataType == EnumDataType.FenBu)
                        {
                            if (item.Parent.Parent != null&& item.Parent.Parent.DataType == EnumDataType.FenBu)
                            {
                                if (!outlist.Contains(item.Parent.Parent))
                                    outlist.Add(item.Parent.Parent);
                            }
                            else if (!outlist.Contains(item.Parent))
                                outlist.Add(item.Parent);
                        }
                        outlist.Add(item);
                    }
                    result = outlist.ToList();
                    break;
                case EnumDataType.SecondQdBt:
                    // Headers are added as in FenBuFenX, but a QingDan whose parent is FenBu is
                    // not listed itself. Each QingDan is instead appended to OtherChildren of the
                    // latest FenBu in the list. For example, q1 and q3 under f1 give [f1], and
                    // f1.OtherChildren gains q1 and q3.
                    List<QingBiaoData> outlist2 = new List<QingBiaoData>();
                    result = gc.ListFbfx.Where(s => s.DataType == EnumDataType.QingDan).ToList();
                    foreach (var item in result)
                    {
                        if (item.Parent != null && item.Parent.DataType == EnumDataType.FenBu)
                        {
                            if (item.Parent.Parent != null && item.Parent.Parent.DataType == EnumDataType.FenBu)
                            {
                                if (!outlist2.Contains(item.Parent.Parent))
                                    outlist2.Add(item.Parent.Parent);
                            }
                            else if (!outlist2.Contains(item.Parent))
                                outlist2.Add(item.Parent);
                        }
                        if (item.Parent == null || (item.Parent != null && item.Parent.DataType != EnumDataType.FenBu))
                            outlist2.Add(item);
                        // This writes into existing rows' OtherChildren on every call, and nothing
                        // in this method clears those lists first.
                        if (outlist2.LastOrDefault(s => s.DataType == EnumDataType.FenBu) != null)
                            outlist2.LastOrDefault(s => s.DataType == EnumDataType.FenBu).OtherChildren.Add(item);
                    }
                    result = outlist2.ToList();
                    break;
                case EnumDataType.SecondCsBt:
                    // Builds the same header and OtherChildren layout as SecondQdBt, but from the
                    // QingDan rows of ListCsxm.
                    List<QingBiaoData> outlist3 = new List<QingBiaoData>();
                    result = gc.ListCsxm.Where(s => s.DataType == EnumDataType.QingDan).ToList();
                    foreach (var item in result)
                    {
                        if (item.Parent != null && item.Parent.DataType == EnumDataType.FenBu)
                        {
                            if (item.Parent.Parent != null && item.Parent.Parent.DataType == EnumDataType.FenBu)
                            {
                                if (!outlist3.Contains(item.Parent.Parent))
                                    outlist3.Add(item.Parent.Parent);
                            }
                            else if (!outlist3.Contains(item.Parent))
                                outlist3.Add(item.Parent);
                        }
                        if (item.Parent == null || (item.Parent != null && item.Parent.DataType != EnumDataType.FenBu))
                            outlist3.Add(item);
                        if (outlist3.LastOrDefault(s => s.DataType == EnumDataType.FenBu) != null)
                            outlist3.LastOrDefault(s => s.DataType == EnumDataType.FenBu).OtherChildren.Add(item);
                    }
                    result = outlist3.ToList();
                    break;
                case EnumDataType.ZjCs:
                    // Lists the Cs rows of ListCsxm, each preceded by its FenBu header or
                    // grandparent header, added once.
                    List<QingBiaoData> outlist4 = new List<QingBiaoData>();
                    result = gc.ListCsxm.Where(s => s.DataType == EnumDataType.Cs).ToList();
                    foreach (var item in result)
                    {
                        if (item.Parent != null && item.Parent.DataType == EnumDataType.FenBu)
                        {
                            if (item.Parent.Parent != null && item.Parent.Parent.DataType == EnumDataType.FenBu)
                            {
                                if (!outlist4.Contains(item.Parent.Parent))
                                    outlist4.Add(item.Parent.Parent);
                            }
                            else if (!outlist4.Contains(item.Parent) && item.Parent.DataType == EnumDataType.FenBu)
                                outlist4.Add(item.Parent);
                        }
                        outlist4.Add(item);
                    }
                    result = outlist4.ToList();
                    break;
                case EnumDataType.DjCs:
                    // Uses the FenBuFenX layout for the QingDan rows of ListCsxm.
                    List<QingBiaoData> outlist5 = new List<QingBiaoData>();
                    result = gc.ListCsxm.Where(s => s.DataType == EnumDataType.QingDan).ToList();
                    foreach (var item in result)
                    {
                        if (item.Parent != null && item.Parent.DataType == EnumDataType.FenBu)
                        {
                            if (item.Parent.Parent != null && item.Parent.Parent.DataType == EnumDataType.FenBu)
                            {
                                if (!outlist5.Contains(item.Parent.Parent))
                                    outlist5.Add(item.Parent.Parent);
                            }
                            else if (!outlist5.Contains(item.Parent))
                                outlist5.Add(item.Parent);
                        }
                        outlist5.Add(item);
                    }
                    result = outlist5.ToList();
                    break;
                case EnumDataType.Aqwmf:
                    // Gathers every ListCsxm row with Cslb == 1 together with its direct Children,
                    // then keeps only those of type Aqwmf.
                    List<QingBiaoData> listTemp = new List<QingBiaoData>();
                    foreach (var item in gc.ListCsxm.Where(s => s.Cslb == 1))
                    {
                        listTemp.Add(item);
                        listTemp.AddRange(item.Children);
                    }
                    result = listTemp.Where(s => s.DataType == EnumDataType.Aqwmf).ToList();
                    break;
                case EnumDataType.De:
                    // Takes De children of the QingDan rows in ListFbfx, followed by De children
                    // of the ListCsxm QingDan rows that have Cslb == 2.
                    List<QingBiaoData> listde = gc.ListFbfx.Where(s => s.DataType == EnumDataType.QingDan).ToList();
                    var list = gc.ListCsxm.Where(s => s.Cslb == 2 && s.DataType == EnumDataType.QingDan);
                    listde.AddRange(list);
                    result = new List<QingBiaoData>();
                    foreach (var item in listde)
                    {
                        result.AddRange(item.Children.Where(s => s.DataType == EnumDataType.De));
                    }
                    break;
                case EnumDataType.DeQtxmEx:
                    // Only the De rows of ListQtxmEx are taken, with no child expansion.
                    List<QingBiaoData> listdeqt = gc.ListQtxmEx.Where(s => s.DataType == EnumDataType.De).ToList();
                    result = new List<QingBiaoData>();
                    foreach (var item in listdeqt)
                        result.Add(item);
                    break;
                case EnumDataType.DeRcj:
                    result = new List<QingBiaoData>();
                    // Collects ListRcj from every child, of any type, of each QingDan row in
                    // ListFbfx and ListCsxm. Union drops repeated rows using the type's equality.
                    foreach (var item in gc.ListFbfx.Union(gc.ListCsxm).Where(s => s.DataType == EnumDataType.QingDan))
                    {
                        foreach (var item2 in item.Children)
                        {
                            result.AddRange(item2.ListRcj);
                        }
                    }
                    break;
                case EnumDataType.DeQuFeiMx:
                    result = new List<QingBiaoData>();
                    // Takes only DeQuFeiMx entries from each QingDan child's OtherChildren.
                    foreach (var item in gc.ListFbfx.Union(gc.ListCsxm).Where(s => s.DataType == EnumDataType.QingDan))
                    {
                        foreach (var item2 in item.Children)
                        {
                            result.AddRange(item2.OtherChildren.Where(s => s.DataType == EnumDataType.DeQuFeiMx));
                        }
                    }
                    break;
                case EnumDataType.Rcjhz:
                    result = new List<QingBiaoData>();
                    // The whole ListRcjhzMx list is copied without a type check.
                    result.AddRange(gc.ListRcjhzMx);
                    break;
                case EnumDataType.Pbzc:
                    result = new List<QingBiaoData>();
                    // Pbzc rows are the direct Children of each ListRcjhzMx row.
                    foreach (var item in gc.ListRcjhzMx)
                    {
                        result.AddRange(item.Children);
                    }
                    break;
                case EnumDataType.Qtxm:
                    result = gc.ListQtxm.Where(s => s.DataType == dt).ToList();
                    break;
                case EnumDataType.Zlje:
                case EnumDataType.Clzg:
                case EnumDataType.Zygczg:
                case EnumDataType.Tsxmzg:
                case EnumDataType.Jrg:
                case EnumDataType.Cgbgf:
                case EnumDataType.Qtjysyf:
                case EnumDataType.Zcbfwf:
                case EnumDataType.QtxmQtfy:
                case EnumDataType.FaBaoRenCl:
                case EnumDataType.Jgsb:
                case EnumDataType.ZgsbBt:
                case EnumDataType.ZgsbHj:
                case EnumDataType.Zyzgcl:
                case EnumDataType.ZyzgclBt:
                case EnumDataType.GclQdBt:
                case EnumDataType.GclQd:
                case EnumDataType.Lhtxx:
                case EnumDataType.LhtxxMx:
                case EnumDataType.ZyzgclHj:
                case EnumDataType.Zgsb:
                case EnumDataType.JgclBt:
                case EnumDataType.JgsbBt:
                case EnumDataType.JgclHj:
                case EnumDataType.JgsbHj:
                case EnumDataType.Qdmxbc:
                case EnumDataType.ChengBaoRenZsCl:
                case EnumDataType.ChengBaoRenCeCl:
                case EnumDataType.ZjxmjdkzffjMx:
                case EnumDataType.Zbgyjx:
                case EnumDataType.Zbgycl:
                case EnumDataType.Pscl:
                case EnumDataType.Spqz:
                case EnumDataType.Fxbjhlx:
                case EnumDataType.Csxm:
                case EnumDataType.DlfyMx:
                case EnumDataType.TypeA:
                case EnumDataType.TypeB:
                case EnumDataType.TypeC:
                case EnumDataType.TypeD:
                case EnumDataType.TypeE:
                case EnumDataType.Fyf:
                case EnumDataType.GclQddjfxb:
                case EnumDataType.ZyRcjXhMx:
                case EnumDataType.JrgMxEx:
                    // Each of these types is read from ListQtxmEx by exact DataType match.
                    result = gc.ListQtxmEx.Where(s => s.DataType == dt).ToList();
                    break;
                case EnumDataType.Dwhz:
                    // Dwhz copies ListDwhz without a type check, while Gfsj below copies ListGfsj
                    // whole and GfsjEx keeps only GfsjEx rows.
                    result = gc.ListDwhz.ToList();
                    break;
                case EnumDataType.JrgMx:
                    // JrgMx rows are the JrgMx children of the Jrg rows in ListQtxmEx.
                    var listJrgMx = gc.ListQtxmEx.Where(s => s.DataType == EnumDataType.Jrg);
                    result = new List<QingBiaoData>();
                    foreach (var item in listJrgMx)
                    {
                        result.AddRange(item.Children.Where(s => s.DataType == EnumDataType.JrgMx));
                    }
                    break;
                case EnumDataType.Gfsj:
                    result = gc.ListGfsj.ToList();
                    break;
                case EnumDataType.GfsjEx:
                    result = gc.ListGfsj.Where(s => s.DataType == dt).ToList();
                    break;
                case EnumDataType.Jjcx:
                    result = gc.ListJjcx.ToList();
                    break;

                case EnumDataType.JjcxMx:
                    // JjcxMx is the direct Children of every ListJjcx row, in list order.
                    List<QingBiaoData> listMx = gc.ListJjcx.ToList();
                    result = new List<QingBiaoData>();
                    foreach (var item in listMx)
                    {
                        result.AddRange(item.Children);
                    }
                    break;
                case EnumDataType.QdRcj:
                    // QdRcj reads ListRcj from the QingDan rows themselves, whereas DeRcj reads it
                    // from their children.
                    var listQD = gc.ListFbfx.Union(gc.ListCsxm).Where(s => s.DataType == EnumDataType.QingDan);
                    result = new List<QingBiaoData>();
                    foreach (var item in listQD)
                    {
                        foreach (var item2 in item.ListRcj)
                        {
                            result.Add(item2);
                        }
                    }
                    break;
                case EnumDataType.Null:
                // Null and unlisted types give an empty list, not null.
                default:
                    break;
            }
            if (result != null)
            {
                Func<QingBiaoData, bool> filterFun = null;
                // With no filter, the result is still copied into a new list, so callers never
                // receive gc's own list object.
                if (String.IsNullOrEmpty(filterStr))
                    result = result.ToList();
                else
                {
                    filterFun = this.GetFilterFun(filterStr, paraStr);
                    result = result.Where(s => filterFun(s)).ToList();
                }
            }
            return result;
        }

        /// <summary>
        /// childrenName selects the source. "AllChildren" gives every descendant in depth-first
        /// order, "AllDeChild" gives ListRcj from the De descendants, and "OtherChildren" follows
        /// OtherChildren links recursively. Any other name is compiled as an expression that must
        /// return a List&lt;QingBiaoData&gt; for pData. The optional filter is applied afterwards.
        /// </summary>
        public List<QingBiaoData> GetChildList_Lambda(QingBiaoData pData, string childrenName, string filterStr, string paraStr = null)
        {
            List<QingBiaoData> result = null;
            List<QingBiaoData> listTemp = new List<QingBiaoData>();
            if (childrenName == "AllChildren")
                this.GetAllChildren(pData, ref listTemp);
            else if (childrenName == "AllDeChild")
                GetAllDeListRcj(pData, ref listTemp);
            else if (childrenName == "OtherChildren")
                GetOtherChildren(pData, ref listTemp);
            else
                listTemp = GetChildFun(childrenName).Invoke(pData);

            if (String.IsNullOrEmpty(filterStr))
                result = listTemp.ToList();
            else
            {
                Func<QingBiaoData, bool> filterFun = this.GetFilterFun(filterStr, paraStr);
                result = listTemp.Where(s => filterFun(s)).ToList();
            }
            return result;
        }
        /// <summary>
        /// Pre-order traversal: p with children [a, b], where a has child c, yields [a, c, b].
        /// Results are appended to the list passed in, so anything already in it is kept.
        /// </summary>
        public void GetAllChildren(QingBiaoData qbdata, ref List<QingBiaoData> AllChildren)
        {
            foreach (var item in qbdata.Children)
            {
                AllChildren.Add(item);
                if (item.Children != null && item.Children.Count != 0)
                    this.GetAllChildren(item, ref AllChildren);
            }
        }
        /// <summary>
        /// Same as GetChildList_Lambda, but the only built-in source name is "OtherChildren"; every
        /// other name is compiled as a child-list expression.
        /// </summary>
        public List<QingBiaoData> GetOtherChildList_Lambda(QingBiaoData pData, string childrenName, string filterStr, string paraStr = null)
        {
            List<QingBiaoData> result = null;
            List<QingBiaoData> listTemp = new List<QingBiaoData>();
            if (childrenName == "OtherChildren")
                this.GetOtherChildren(pData, ref listTemp);
            else
                listTemp = GetChildFun(childrenName).Invoke(pData);
            if (String.IsNullOrEmpty(filterStr))
                result = listTemp.ToList();
            else
            {
                Func<QingBiaoData, bool> filterFun = this.GetFilterFun(filterStr, paraStr);
                result = listTemp.Where(s => filterFun(s)).ToList();
            }
            return result;
        }
        /// <summary>
        /// Appends OtherChildren in pre-order, going into each entry's own OtherChildren before
        /// moving to the next sibling.
        /// </summary>
        public void GetOtherChildren(QingBiaoData qbdata, ref List<QingBiaoData> OtherChildren)
        {
            foreach (var item in qbdata.OtherChildren)
            {
                OtherChildren.Add(item);
                if (item.OtherChildren != null && item.OtherChildren.Count != 0)
                    this.GetOtherChildren(item, ref OtherChildren);
            }
        }

		/// <summary>
		/// Appends ancestors nearest first: parent, then grandparent, up to the root.
		/// </summary>
		public void GetAllParent(QingBiaoData qbdata, ref List<QingBiaoData> AllParent)
        {
            if (qbdata.Parent != null)
            {
                AllParent.Add(qbdata.Parent);
                this.GetAllParent(qbdata.Parent, ref AllParent);
            }
        }

        /// <summary>
        /// Descends only through De children. For each De child, its ListRcj is added before its
        /// own De children are visited, so rows under non-De children are never reached.
        /// </summary>
        public void GetAllDeListRcj(QingBiaoData qbdata, ref List<QingBiaoData> AllChildren)
        {
            foreach (var item in qbdata.Children.Where(s => s.DataType == EnumDataType.De))
            {
                AllChildren.AddRange(item.ListRcj);
                if (item.Children != null)
                    if (item.Children.Where(s => s.DataType == EnumDataType.De).Count() > 0)
                        GetAllDeListRcj(item, ref AllChildren);
            }
        }

        #endregion

        #region 根据数据类型字符串获取数据列表 增加LAMDA表达式，修改PARA参数方式
        /// <summary>
        /// When ListName is not a name passed to StartsWithEx("LIST_") and it parses as an
        /// EnumDataType, the call goes to GetDataList with paraStr as the parameter text. Otherwise
        /// ListName is evaluated on gc as an expression that must yield a List&lt;QingBiaoData&gt;.
        /// </summary>
        public List<QingBiaoData> GetDataList_ListName(Dwgc gc, string ListName, string filterStr, string paraStr = null, string secpara = null)
        {
            List<QingBiaoData> result = null;
            if (!ListName.StartsWithEx("LIST_"))
            {
                EnumDataType dt = EnumDataType.Null;
                if (Enum.TryParse<EnumDataType>(ListName, out dt))
                    return this.GetDataList(gc, ListName, filterStr, paraStr);
            }
            result = null;
            string[] paraArr = null;
            var tempObj = GetDwgcObject(ListName).Invoke(gc) as List<QingBiaoData>;
            // An empty list skips compiling the filter.
            if (String.IsNullOrEmpty(filterStr) || tempObj.Count == 0)
                result = tempObj.ToList();
            else
            {
                Func<QingBiaoData, bool> filterFun = null;
                if (!String.IsNullOrEmpty(paraStr))
                {
                    // Each '|' part that starts with "X" is replaced by the value of the Dwgc
                    // expression named by the rest of the part, evaluated with secpara. For
                    // example, "XName|5" becomes [value of Name, "5"]. The parts are then joined
                    // with commas, and GetFilterFun, which splits only on '|' and ':', receives
                    // that joined text.
                    paraArr = paraStr.Split('|');
                    for (int index = 0; index < paraArr.Length; index++)
                    {
                        if (paraArr[index].StartsWithEx("X"))
                        {
                            string valueName = paraArr[index].Substring(1);
                            var valueFun = GetDwgcObject(valueName, secpara);
                            paraArr[index] = valueFun(gc).ToString();
                        }
                    }
                    paraStr=String.Join(",",paraArr);
                }
                filterFun = this.GetFilterFun(filterStr, paraStr);
                result = tempObj.Where(s => filterFun(s)).ToList();
            }
            return result;
        }
        #endregion

        #region 获取数字Key值
        /// <summary>
        /// 当获取数值存在错误则返回int.MinValue
        /// </summary>
        /// <param name="data"></param>
        /// <param name="prop"></param>
        /// <param name="parastr"></param>
        /// <returns></returns>
        public decimal GetKeyDecimal_Lambda(object data, string prop, string parastr = null)
        {
            // Evaluates prop as a decimal expression on a Dwgc or a QingBiaoData. Any other
            // object, or null, returns 0. Parse and evaluation errors are not caught here.
            if (data is Dwgc)
            {
                return this.GetPropFun_Dwgc(prop, parastr).Invoke(data as Dwgc);
            }
            else if (data is QingBiaoData)
            {
                return this.GetPropFun(prop, parastr).Invoke(data as QingBiaoData);
            }
            return 0;
        }
        #endregion

        #region 设置人材机合总中的前端数据
        /// <summary>
        /// For every ListQtxmEx row of the named type, this finds the first ListRcjhzMx row whose
        /// Key value equals the row's own. It copies each field named in arr into the row as
        /// "FRONT" plus the name. DataType must parse as an EnumDataType member.
        /// </summary>
        public void SetDataFromRcjhz(Dwgc gc, string DataType, string Key, string[] arr)
        {
            EnumDataType dt = (EnumDataType)System.Enum.Parse(typeof(EnumDataType), DataType);
            var qtxm = gc.ListQtxmEx.Where(o => o.DataType == dt).ToList();
            if (qtxm.Count > 0)
            {
                foreach (var item in qtxm)
                {
                    foreach (var item2 in gc.ListRcjhzMx)
                    {
                        // Both rows need a Key entry, and only the text values are compared.
                        if (item.DicData[Key] == item2.DicData[Key])
                        {
                            foreach (var aa in arr)
                            {
                                // An existing FRONT entry is left unchanged, so a repeated call
                                // does not overwrite values copied earlier.
                                if (!item.DicData.ContainsKey("FRONT" + aa))
                                {
                                    item.DicData.Add("FRONT" + aa, item2.DicData[aa]);
                                }
                            }
                            // Only the first matching summary row is used for each row.
                            break;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
