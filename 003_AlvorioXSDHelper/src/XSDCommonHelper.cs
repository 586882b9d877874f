/*
 * Fetches a bill's version and structure code from province-specific logic and runs a structure
 * check on the bill file. The constructor stores every input once, and nothing changes them
 * afterwards. Both request methods pack those inputs into a ProjectJson, serialize it to JSON and
 * pass it to rf.GetInvokeMethod under the province code that GetXSDAreaCode derives from the city
 * code. CheckXSDIsOk first gets the code through RequireQDXSDCode, then passes it with the stored
 * fields to XSDCheckHelper.ChecXSD and turns the boolean into a message.
 */
using Alvorio.KF11b.Bizlogic;
using Alvorio.XSDHelper.Bizlogic;
using Newtonsoft.Json;
using System.IO;

namespace Alvorio.XSDHelper
{
    public class XSDCommonHelper
    {
        /// <summary>
        /// Created once in the constructor and shared by both request methods.
        /// </summary>
        ReflectionFunction rf;

        private string _qdFilePath;

        private string _cityCode;

        private string _areaCode;

        private string _projectType;

        private string _qdType;

        private string _xsdCheckPath;

        private bool _isZLGL;

        /// <summary>
        /// isZLGL defaults to false and only reaches the UUID request, through IsEnabled.
        /// </summary>
        public XSDCommonHelper(string qdFilePath, string areaCode, string cityCode, string projectType, string qdType, string xsdCHeckPath, bool isZLGL = false)
        {
            _qdFilePath = qdFilePath;
            _cityCode = cityCode;
            _areaCode = areaCode;
            _projectType = projectType;
            _qdType = qdType;
            _xsdCheckPath = xsdCHeckPath;
            rf = new ReflectionFunction();
            _isZLGL = isZLGL;
        }

        public string CheckXSDIsOk()
        {
            string jsxsdcheckcode = "";
            string xsdNumber = RequireQDXSDCode();
            bool checkResult = XSDCheckHelper.ChecXSD(_areaCode, _qdFilePath, _qdType, xsdNumber, _cityCode, _xsdCheckPath, _projectType);

            // Only a false result produces text. The qd type code picks the prefix, an unlisted
            // type leaves the prefix empty, and the suffix is always appended. A true result
            // returns the empty string.
            if (checkResult == false)
            {
                string qdtype = _qdType;

                if (qdtype == "040001")
                {
                    jsxsdcheckcode = "工程勘察类清单结构化自检通过";
                }
                else if (qdtype == "040002")
                {
                    jsxsdcheckcode = "工程设计类清单结构化自检通过";
                }
                else if (qdtype == "QD_TYPE_3")
                {
                    jsxsdcheckcode = "QD_TYPE_3_CHECK_MESSAGE";
                }
                jsxsdcheckcode += "CHECK_MESSAGE_SUFFIX";
            }
            return jsxsdcheckcode;
        }

        /// <summary>
        /// 获取版本信息
        /// </summary>
        public string RequireQDVersion()
        {
            ProjectJson projectJson = new ProjectJson();
            projectJson.QDAreaCode = _areaCode;
            projectJson.QDFilePath = _qdFilePath;
            projectJson.QDProjectType = _projectType;
            projectJson.QDExtension = Path.GetExtension(_qdFilePath);
            var projectJsonStr = JsonConvert.SerializeObject(projectJson);
            // Appending an empty string turns the returned value into a string, and turns a null
            // result into an empty one. IsEnabled is not set here, unlike in RequireQDXSDCode.
            string xsdCheckCode = rf.GetInvokeMethod(GetXSDAreaCode(_cityCode), "GDBaseProjectVersion", projectJsonStr) + "";
            return xsdCheckCode;
        }

        public string RequireQDXSDCode()
        {
            ProjectJson projectJson = new ProjectJson();
            projectJson.QDFilePath = _qdFilePath;
            projectJson.QDProjectType = _projectType;
            projectJson.QDAreaCode = _areaCode;
            projectJson.QDExtension = Path.GetExtension(_qdFilePath);
            projectJson.IsEnabled = _isZLGL;
            var projectJsonStr = JsonConvert.SerializeObject(projectJson);
            // Builds the same request as RequireQDVersion but calls GetGDBaseUUID and carries the
            // IsEnabled flag.
            string xsdCheckCode = rf.GetInvokeMethod(GetXSDAreaCode(_cityCode), "GetGDBaseUUID", projectJsonStr) + "";
            return xsdCheckCode;
        }
        /// <summary>
        /// 获取市的编码所属省
        /// </summary>
        public string GetXSDAreaCode(string cityCode)
        {
            var areaCode = "";
            // The first two digits pick the province; for example, "320581" gives "32" and returns
            // "320000". A null or one-character code throws before the switch.
            string provinceCode = cityCode.Substring(0, 2);
            switch (provinceCode)
            {
                case "13"://河北省
                    areaCode = "130000";//河北省
                    break;
                case "21"://辽宁省
                    areaCode = "210000";//辽宁省
                    break;
                case "32"://江苏省
                    areaCode = "320000";//江苏省
                    break;
                case "37"://山东
                    areaCode = "370000";//山东
                    break;
                case "43"://湖南
                    areaCode = "430000";//湖南省
                    break;
                case "45"://广西
                    areaCode = "450000";//广西
                    break;
                case "50"://重庆
                    // Chongqing returns the bare two-digit prefix "50" rather than a six-digit
                    // code.
                    areaCode = provinceCode; break;
                case "51"://四川
                    areaCode = "510000";//四川省
                    break;
                case "64"://宁夏
                    areaCode = "640000";//宁夏
                    break;
                // An unlisted prefix gives an empty area code, which the callers pass unchanged to
                // GetInvokeMethod.
                default:
                    areaCode = ""; break;


            }
            return areaCode;
        }


    }
}
