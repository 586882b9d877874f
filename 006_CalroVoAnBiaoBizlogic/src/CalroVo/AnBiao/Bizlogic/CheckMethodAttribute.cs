/*
 * Defines a class attribute that declares which node types a check point accepts when checking and
 * when optimizing, plus its parameter settings. CheckRange and OperateType are aliases over
 * RunType and ConfigType, so a named argument on either alias changes the same value. The two
 * extra constructors chain to the main one, which defaults ConfigType to RunType. Inherited = true
 * means derived check points see their base class's attribute.
 */
using System;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic
{
    /// <summary>
    /// 检查点的注册特性：说明规则检查（RunType）与优化（ConfigType）时接收的节点类型，
    /// 多个类型以“;”分隔，如 "Paragraph"、"Paragraph;StructuredDocumentTag;Doc"、"TableRun;ShapeRun"。
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class CheckMethodAttribute : Attribute
    {
        /// <summary>
        /// 检查时接收的节点类型
        /// </summary>
        public string RunType { get; set; }

        /// <summary>
        /// 优化时接收的节点类型
        /// </summary>
        public string ConfigType { get; set; }

        /// <summary>
        /// 参数设置
        /// </summary>
        public string ParamSetting { get; set; }

        /// <summary>
        /// 参数默认值
        /// </summary>
        public bool ParamDefaultValue { get; set; }

        /// <summary>
        /// 排版类型
        /// </summary>
        public GlobalContext.CheckType CheckType { get; set; }

        /// <summary>
        /// 检查范围（节点类型）
        /// </summary>
        public string CheckRange
        {
            // This reads the same value as RunType; there is no separate storage behind it.
            get { return RunType; }
            set { RunType = value; }
        }

        /// <summary>
        /// 操作（优化）范围（节点类型）
        /// </summary>
        public string OperateType
        {
            // This is an alias of ConfigType, so setting OperateType also changes what ConfigType
            // returns.
            get { return ConfigType; }
            set { ConfigType = value; }
        }

        /// <summary>
        /// 是否需要编号规则
        /// </summary>
        public bool IsNeedNumRule { get; set; } = true;

        /// <summary>
        /// 优化参数键，如 "TableRun:allowTableFontColor;ShapeRun:allowTableFontColor"
        /// </summary>
        public string OptimizeParamKeys { get; set; }

        /// <summary>
        /// All parameters are optional, so [CheckMethod] with no arguments leaves RunType null,
        /// ConfigType null and ParamSetting an empty string.
        /// </summary>
        public CheckMethodAttribute(string runType = null, string configType = null, string paramSetting = "",
            GlobalContext.CheckType layoutType = GlobalContext.CheckType.NONE, bool paramDefaultValue = false)
        {
            RunType = runType;
            // Only null falls back to runType. For example, ("Paragraph") gives "Paragraph" for
            // both, while ("Paragraph", "") keeps the empty ConfigType.
            ConfigType = configType ?? runType;
            ParamSetting = paramSetting;
            CheckType = layoutType;
            ParamDefaultValue = paramDefaultValue;
        }

        /// <summary>
        /// This overload is chosen when the third positional argument is a bool, e.g. ("Paragraph",
        /// null, true). It does not set OptimizeParamKeys.
        /// </summary>
        public CheckMethodAttribute(string runType, string configType, bool paramDefaultValue)
            : this(runType, configType, "", GlobalContext.CheckType.NONE, paramDefaultValue)
        {
        }

        /// <summary>
        /// With three string arguments, C# prefers this overload over the main one because the main
        /// one would need its defaults filled. A third string therefore becomes OptimizeParamKeys,
        /// not ParamSetting. Use the named argument paramSetting: to reach ParamSetting.
        /// </summary>
        public CheckMethodAttribute(string checkMethod, string optimizeMethod, string optimizeParamKeys)
            : this(checkMethod, optimizeMethod, "", GlobalContext.CheckType.NONE, false)
        {
            // OptimizeParamKeys is set only here; the other constructors leave it null unless a
            // named property argument sets it.
            OptimizeParamKeys = optimizeParamKeys;
        }
    }
}
