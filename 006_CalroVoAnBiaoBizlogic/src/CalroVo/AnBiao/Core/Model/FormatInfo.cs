/*
 * Gathers the requirements for one check point together with the details recorded while checking.
 * These include template format values grouped by name, requirement values from the configuration
 * center and from the task, message rules, regions, parameters, and a list of format details that
 * grows as checks run. The lookup methods return null when a group, key or item is absent instead
 * of throwing. The static KnowledgeFormats map is shared by every instance. Most nested
 * requirement objects start as new empty instances, but Info, textColumnTitleLayerList,
 * CheckConfigs, LineSpacingRule and m_OptPages start null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;
using CalroVo.AnBiao.Core.Helper;
using CalroVo.AnBiao.Core.Logic;
using CalroVo.AnBiao.Core.Utils;
using CalroVo.AnBiao.Enums;
using CalroVo.AnBiao.Util;

namespace CalroVo.AnBiao.Core.Model
{
    /// <summary>
    /// 一个检查点的格式要求：模板给出的各项格式值、检查点名称与区域、配置中心与任务的取值，
    /// 以及检查过程中记下的格式详情。
    /// </summary>
    public class FormatInfo
    {
        #region 检查点
        /// <summary>
        /// CheckName and CheckPointDomain are combined by GetPath.
        /// </summary>
        public string CheckName { get; set; }
        public string CheckPointDomain { get; set; }
        public string PostfixName { get; set; }
        public string StatisticsBookMarkName { get; set; }
        public string MarkName { get; set; }
        public string MarkPosition { get; set; }
        public string ErrorMsg { get; set; }
        public string BarCode { get; set; }
        public string Regex { get; set; }
        public string NormType { get; set; }
        public string StructType { get; set; }
        public bool HaveMainStructure { get; set; }
        public bool Mode { get; set; }
        public string type { get; set; }
        public string text { get; set; }
        public string value { get; set; }
        public string value_Unit { get; set; }
        public string caption { get; set; }
        public string TagContent { get; set; }
        /// <summary>
        /// 编号文字要求
        /// </summary>
        public string OrderNumberText { get; set; }
        /// <summary>
        /// 检查范围内的 Run
        /// </summary>
        public List<Run> Node { get; set; } = new List<Run>();
        /// <summary>
        /// 行距规则要求
        /// </summary>
        public LineSpacingRule LineSpacingRule { get; set; }
        /// <summary>
        /// 行距要求的说明
        /// </summary>
        public string LineSpacingDescription { get; set; }
        /// <summary>
        /// 修订模式下各段落的修改记录
        /// </summary>
        public List<ParagraphEdit> ChangeParagraphEdits { get; set; } = new List<ParagraphEdit>();
        public string StyleFormat { get; set; }
        public double nWeight { get; set; }
        /// <summary>
        /// Computed from Regions on every read, so it always equals the current number of regions
        /// and has no setter.
        /// </summary>
        public int m_nRegNum1 { get { return Regions.Count; } }
        /// <summary>
        /// Starts null, unlike the list properties next to it.
        /// </summary>
        public List<int> m_OptPages { get; set; }
        public int Index_Flag_Tag { get; set; }
        /// <summary>
        /// Starts null, so callers need a null check before calling IsEnable.
        /// </summary>
        public CheckConfigCollection CheckConfigs { get; set; }
        /// <summary>
        /// Lets a check point hold nested FormatInfo objects of the same type, forming a tree.
        /// </summary>
        public List<FormatInfo> Children { get; set; } = new List<FormatInfo>();
        public string SonClass { get; set; }
        public bool m_FormatInputMethod { get; set; }
        public bool m_nWeightInputMethod { get; set; }
        #endregion

        #region 文档与任务
        public int DocID { get; set; }
        public string FileName { get; set; }
        public string FileFullPath { get; set; }
        public string PdfPathEx { get; set; }
        public int PageCount { get; set; }
        public string CurrentApplicationName { get; set; }
        public string CurrentUser { get; set; }
        public bool IsSecretProject { get; set; }
        public bool CheckWenhaoRevision { get; set; }
        public string thesisType { get; set; }
        /// <summary>
        /// Defaults to FileType.DOCX because that is the enum's first and only member.
        /// </summary>
        public FileType curFileType { get; set; }
        /// <summary>
        /// Created per instance, and GetTracker returns this same object, so a SubjectId set
        /// through either route is seen by both.
        /// </summary>
        public CheckTracker Tracker { get; set; } = new CheckTracker();
        #endregion

        #region 格式要求
        /// <summary>
        /// Starts as an empty FontRequirement, so Size reads 0, Bold reads false and the font names
        /// read null until set.
        /// </summary>
        public FontRequirement Body { get; set; } = new FontRequirement();
        public double BodyMaxFirstLineIndent { get; set; }
        public double BodyMinFirstLineIndent { get; set; }
        public bool BodyNotNumbering { get; set; }
        public double TitleMaxFirstLineIndent { get; set; }
        public double TitleMinFirstLineIndent { get; set; }
        public double TitleSpaceBefore { get; set; }
        public string TitleSpaceBeforeTitle { get; set; }
        public int TitleFirstLevelNumberCount { get; set; }
        public int TitleSecondLevelNumberCount { get; set; }
        public NumberingPart TitleType12IndentCriteria { get; set; }
        public string TitleDitalicGrade { get; set; }
        public string titleCurBody { get; set; }
        public string TableFirstIndex { get; set; }
        public string TableLeftIndex { get; set; }
        public string TableRightIndex { get; set; }
        public string TableRowpitch { get; set; }
        /// <summary>
        /// Starts null, unlike paragraphInfo, pageInfo, catalogInfo and the other requirement
        /// objects here, which are created empty.
        /// </summary>
        public IndentRequirement Info { get; set; }
        public ParagraphRequirement paragraphInfo { get; set; } = new ParagraphRequirement();
        public PageRequirement pageInfo { get; set; } = new PageRequirement();
        public CatalogRequirement catalogInfo { get; set; } = new CatalogRequirement();
        public TocRequirement TocSetting { get; set; } = new TocRequirement();
        public TitleSetting setItem { get; set; } = new TitleSetting();
        /// <summary>
        /// Starts null, and the Level3 to Level5 entries of the list object are also null until
        /// set.
        /// </summary>
        public TitleLayerList textColumnTitleLayerList { get; set; }
        public List<OutlineLevelParagraph> OutlineLvFormatInfoList { get; set; } = new List<OutlineLevelParagraph>();
        public List<LevelFontInfo> fontInfo { get; set; } = new List<LevelFontInfo>();
        /// <summary>
        /// 正文各语言区域的字体要求
        /// </summary>
        public List<ParagraphFormatInfo> LangZones { get; set; } = new List<ParagraphFormatInfo>();
        public NumberCheckPoint NumberCheckPointLst { get; set; } = new NumberCheckPoint();
        /// <summary>
        /// CallBack and CallContent are typed as object, so callers must cast them.
        /// </summary>
        public CallNode node { get; set; } = new CallNode();
        /// <summary>
        /// 二~五级标题的格式要求
        /// </summary>
        public TitleLevelFormat level2 { get; set; } = new TitleLevelFormat();
        public TitleLevelFormat level3 { get; set; } = new TitleLevelFormat();
        public TitleLevelFormat level4 { get; set; } = new TitleLevelFormat();
        public TitleLevelFormat level5 { get; set; } = new TitleLevelFormat();
        #endregion

        #region 取值
        /// <summary>
        /// 分组格式值：分组 -> 键 -> 值，如 "FontFormat" -> "FontSize"
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> CurrentFormat { get; set; } = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// 配置中心的要求值
        /// </summary>
        public Dictionary<AnbiaoDocFormatEnum, string> AssertValues { get; set; } = new Dictionary<AnbiaoDocFormatEnum, string>();

        /// <summary>
        /// 任务中配置的要求值
        /// </summary>
        public Dictionary<AnbiaoDocFormatEnum, string> TaskCheckItemValues { get; set; } = new Dictionary<AnbiaoDocFormatEnum, string>();

        /// <summary>
        /// 自动检查消息规则：编码 -> 规则
        /// </summary>
        public Dictionary<string, AutomaticMsgBase> AutomaticMsgs { get; set; } = new Dictionary<string, AutomaticMsgBase>();

        /// <summary>
        /// 检查中记下的格式详情
        /// </summary>
        public List<FormatDetailInfo> FormatDetailInfos { get; set; } = new List<FormatDetailInfo>();

        /// <summary>
        /// 检查点的参数：检查点类名 -> 参数名 -> 值
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> CheckParameters { get; set; } = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// 检查区域：每项为 [名称, 检查范围, 起始页, 结束页, 是否镜像]
        /// </summary>
        public List<List<string>> Regions { get; set; } = new List<List<string>>();

        /// <summary>
        /// 知识库中按样式名给出的格式
        /// </summary>
        public static Dictionary<string, FormatInfo> KnowledgeFormats { get; } = new Dictionary<string, FormatInfo>();

        /// <summary>
        /// 文档类型路径（如“论文/硕士”）
        /// </summary>
        public string DocTypePath { get; set; }

        /// <summary>
        /// 取分组格式值，没有时返回 null
        /// </summary>
        public string GetCurrentFormatInfo(string group, string key)
        {
            // Both levels must exist. A null argument, a missing group or a missing key gives
            // null; the null checks also keep Dictionary from throwing on a null key. Example:
            // with CurrentFormat["FontFormat"]["FontSize"] = "12", the call ("FontFormat",
            // "FontSize") returns "12" and ("FontFormat", "Bold") returns null.
            Dictionary<string, string> values;
            string value;
            if (group != null && key != null && CurrentFormat.TryGetValue(group, out values) && values.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        /// <summary>
        /// 配置中心中的要求值，没有时返回 null
        /// </summary>
        public string GetAssertValue(AnbiaoDocFormatEnum item)
        {
            // Enum keys are never null, so only an absent item yields null. An item stored with a
            // null value also returns null and cannot be told apart from an absent one.
            string value;
            return AssertValues.TryGetValue(item, out value) ? value : null;
        }

        /// <summary>
        /// 任务中配置的要求值，没有时返回 null
        /// </summary>
        public string GetGDTaskCheckItemAssertValue(AnbiaoDocFormatEnum item)
        {
            // Reads TaskCheckItemValues instead of AssertValues, so the task value and the
            // configuration-center value for one item are looked up separately.
            string value;
            return TaskCheckItemValues.TryGetValue(item, out value) ? value : null;
        }

        /// <summary>
        /// 检查点路径：区域/名称
        /// </summary>
        public string GetPath()
        {
            // A domain of "Body" and a name of "Font" give "Body/Font". A null or empty domain
            // returns CheckName alone, which may itself be null.
            return string.IsNullOrEmpty(CheckPointDomain) ? CheckName : CheckPointDomain + "/" + CheckName;
        }

        /// <summary>
        /// 文档类型路径
        /// </summary>
        public string GetDocTypePath()
        {
            return DocTypePath;
        }

        /// <summary>
        /// 当前任务的跟踪器
        /// </summary>
        public CheckTracker GetTracker()
        {
            return Tracker;
        }

        /// <summary>
        /// 记下一条格式详情
        /// </summary>
        public void AddFormatDetailInfo(string path, string value, CheckResultTypeEnum result, string message, AnbiaoDocFormatEnum item, string pageType)
        {
            // Appends without checking for duplicates, so the same path and item can be recorded
            // more than once; the list keeps growing for the life of this object.
            FormatDetailInfos.Add(new FormatDetailInfo
            {
                Path = path,
                Value = value,
                Result = result,
                Message = message,
                Item = item,
                PageType = pageType
            });
        }

        /// <summary>
        /// 按编码取自动检查消息规则（模板中有的才返回）
        /// </summary>
        public List<AutomaticMsgBase> GetAutomaticMsgs(params string[] codes)
        {
            // Codes that are null or not in AutomaticMsgs are skipped silently, so the result can
            // be shorter than codes or empty. Results follow the order of codes, and a repeated
            // code adds the same rule twice.
            List<AutomaticMsgBase> list = new List<AutomaticMsgBase>();
            foreach (string code in codes)
            {
                AutomaticMsgBase auto;
                if (code != null && AutomaticMsgs.TryGetValue(code, out auto))
                {
                    list.Add(auto);
                }
            }
            return list;
        }

        /// <summary>
        /// 段落的格式要求文本（段落样式名对应的格式）
        /// </summary>
        public string GetFormatInfo(Paragraph paragraph)
        {
            if (paragraph == null)
            {
                return null;
            }
            // Looks in the "StyleFormat" group under the paragraph's style name, so a style with
            // no loaded format gives null.
            return GetCurrentFormatInfo("StyleFormat", paragraph.ParagraphFormat.StyleName);
        }

        /// <summary>
        /// 错误定位区域的文字描述
        /// </summary>
        public static string GetErrorSpace(XYRect rect)
        {
            if (rect == null)
            {
                return "";
            }
            // m_nPageIndex is zero-based and is shown one-based. For example, index 0 with Left
            // 10, Top 20, Right 110 and Bottom 40 gives "第1页(10,20)-(110,40)".
            return string.Format("第{0}页({1},{2})-({3},{4})", rect.m_nPageIndex + 1, rect.Left, rect.Top, rect.Right, rect.Bottom);
        }

        /// <summary>
        /// 字体属性（是/否）与要求比较：要求为空时不判断，返回 null；不一致时返回实际值的文字
        /// </summary>
        public static string GetFontJudgeNull(bool actual, string require)
        {
            // The requirement must be exactly "是" or "否". For actual true, "否" returns "是" and "是"
            // returns null. Any other non-empty requirement never matches, so the actual text is
            // returned.
            if (string.IsNullOrEmpty(require))
            {
                return null;
            }
            string actualText = actual ? "是" : "否";
            return actualText == require ? null : actualText;
        }
        #endregion
    }

    /// <summary>
    /// 一条格式详情
    /// </summary>
    public class FormatDetailInfo
    {
        public string Path { get; set; }
        public string Value { get; set; }
        public CheckResultTypeEnum Result { get; set; }
        public string Message { get; set; }
        public AnbiaoDocFormatEnum Item { get; set; }
        public string PageType { get; set; }
    }

    /// <summary>
    /// 检查点启用配置
    /// </summary>
    public class CheckConfigCollection
    {
        /// <summary>
        /// 停用的检查点 Guid
        /// </summary>
        public HashSet<string> Disabled { get; set; } = new HashSet<string>();

        /// <summary>
        /// A null guid counts as enabled. Any other guid is enabled unless it appears in Disabled,
        /// whose HashSet uses the default case-sensitive comparer.
        /// </summary>
        public bool IsEnable(string guid)
        {
            return guid == null || !Disabled.Contains(guid);
        }
    }

    /// <summary>
    /// 任务跟踪
    /// </summary>
    public class CheckTracker
    {
        /// <summary>
        /// Each tracker creates its own task, so SubjectId is null until set.
        /// </summary>
        public CheckTask Task { get; set; } = new CheckTask();
    }

    /// <summary>
    /// 检查任务
    /// </summary>
    public class CheckTask
    {
        public string SubjectId { get; set; }
    }

    /// <summary>
    /// 字体要求
    /// </summary>
    public class FontRequirement
    {
        public bool Bold { get; set; }
        public double Size { get; set; }
        public string FarEastFontName { get; set; }
        public string AsciiFontName { get; set; }
    }

    /// <summary>
    /// 缩进/行距要求
    /// </summary>
    public class IndentRequirement
    {
        public int Index_Flag_Tag { get; set; }
        public string LineSpacing { get; set; }
        public string MirrorIndents { get; set; }
        public string RightIndent { get; set; }
    }

    /// <summary>
    /// 段落要求
    /// </summary>
    public class ParagraphRequirement
    {
        public string ChineseFont { get; set; }
        public double ChineseSize { get; set; }
        public string ChineseSizeUnit { get; set; }
        public string EnglishFont { get; set; }
        public int FollowingBlank { get; set; }
        public double Indent { get; set; }
        public string IsJung { get; set; }
        public double LineSpacing { get; set; }
        public string LineSpacingName { get; set; }
        public string TextAlignment { get; set; }
    }

    /// <summary>
    /// 页面要求
    /// </summary>
    public class PageRequirement
    {
        public double MarginLeft { get; set; }
    }

    /// <summary>
    /// 目录要求
    /// </summary>
    public class CatalogRequirement
    {
        public bool Catalog_body_b { get; set; }
        /// <summary>
        /// MatchRule.SetCatalogBodyFormat copies this value onto a run's font shadow and, for
        /// paragraphs, onto the paragraph-mark shadow.
        /// </summary>
        public bool Catalog_body_paragraph_shadow { get; set; }
        public bool Catalog_body_paragraph_shadow_b { get; set; }
        public double Catalog_body_paragraph_title { get; set; }
        public bool Catalog_body_paragraph_title_b { get; set; }
        public bool Catalog_title_paragraph_font_size_b { get; set; }
        public bool Catalog_title_paragraph_shadow { get; set; }
    }

    /// <summary>
    /// 目录设置
    /// </summary>
    public class TocRequirement
    {
        public string checkItem { get; set; }
    }

    /// <summary>
    /// 标题设置
    /// </summary>
    public class TitleSetting
    {
        public TitleParagraphSetting psTitle1 { get; set; } = new TitleParagraphSetting();
        public List<TitleLevelSetting> titleLevels { get; set; } = new List<TitleLevelSetting>();
    }

    /// <summary>
    /// 一级标题的字体设置
    /// </summary>
    public class TitleLevelSetting
    {
        /// <summary>
        /// 标题级别
        /// </summary>
        public int levelId { get; set; }
        /// <summary>
        /// 是否检查
        /// </summary>
        public bool isBold { get; set; }
        /// <summary>
        /// 西文字体
        /// </summary>
        public string fontOtherWestern { get; set; }
        /// <summary>
        /// 字号名（可列多个）
        /// </summary>
        public string fontSize { get; set; }
    }

    /// <summary>
    /// 有大纲级别的段落及其起始页
    /// </summary>
    public class OutlineLevelParagraph
    {
        public int StartPage { get; set; }
        public Paragraph ParentParagraph { get; set; }
    }

    /// <summary>
    /// 一个段落的修改记录
    /// </summary>
    public class ParagraphEdit
    {
        public string CurrentParagraphId { get; set; }
        /// <summary>
        /// Starts empty for each paragraph record.
        /// </summary>
        public List<WordEdit> Edits { get; set; } = new List<WordEdit>();
    }

    /// <summary>
    /// 一次文字修改
    /// </summary>
    public class WordEdit
    {
        public string WordContent { get; set; }
    }

    /// <summary>
    /// 一级标题段落设置
    /// </summary>
    public class TitleParagraphSetting
    {
        public int alignment { get; set; }
        public double indentFirst { get; set; }
        public double indentLeft { get; set; }
        public double indentRight { get; set; }
        public double lineRule { get; set; }
        public LineSpacingRule lineSpaceType { get; set; }
        public double spacingAfter { get; set; }
        public double spacingBefore { get; set; }
        public bool wdCompile { get; set; }
    }

    /// <summary>
    /// 正文分栏中各级标题的样式
    /// </summary>
    public class TitleLayerList
    {
        /// <summary>
        /// These start null, unlike FormatInfo's level2 to level5 properties, which are created
        /// empty.
        /// </summary>
        public TitleLevelFormat Level3 { get; set; }
        public TitleLevelFormat Level4 { get; set; }
        public TitleLevelFormat Level5 { get; set; }
    }

    /// <summary>
    /// 一级标题的格式要求
    /// </summary>
    public class TitleLevelFormat
    {
        /// <summary>
        /// 标题前缀（编号开头），为空时不检查该级
        /// </summary>
        public string Heading { get; set; }
        /// <summary>
        /// 是否停用该级的检查
        /// </summary>
        public bool IsDisabled { get; set; }
    }

    /// <summary>
    /// 编号检查点
    /// </summary>
    public class NumberCheckPoint
    {
        /// <summary>
        /// Holds more FormatInfo objects, so a FormatInfo can reach others both through Children
        /// and through this list.
        /// </summary>
        public List<FormatInfo> KeyNumberLst { get; set; } = new List<FormatInfo>();
    }

    /// <summary>
    /// 回调节点
    /// </summary>
    public class CallNode
    {
        public object CallBack { get; set; }
        public object CallContent { get; set; }
    }
}
