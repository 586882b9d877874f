/*
 * Turns one configuration node into a setting on a QingBiaoModel.FormatInfo. The node's nodevalue
 * is read as JSON to get a value, with its unit appended when one is given, and the node's
 * nodecode picks which FormatInfo member receives that value. A FormatInfo can be filled by
 * passing it by ref once per node. Each call assigns one member at most, plus whatever
 * GetDiffDocInfo does for the per-document codes, so when two nodes carry the same plain code the
 * later one wins. Some codes store the value as given, while others first translate it through the
 * FontSizeDic, FontNameDic, AlignmentsDic, PageColorDic or TitleLevelDic tables reached from this
 * partial class.
 */
using System;

namespace CalroVo.Bizlogic.QingBiaoHelper
{
    public partial class ABCheckPointEnum
    {

        /// <summary>
        /// Precondition: node must be non-null, because the fallback path reads node.nodevalue
        /// again inside the catch block, where a second exception is not caught. The value is
        /// worked out first, as JSON or raw text, and then applied to formatInfo in place. Because
        /// formatInfo is passed by ref, the caller's variable is updated and the same value is also
        /// returned, so either can be used. A node whose nodecode has no case, including a null
        /// nodecode, leaves formatInfo unchanged.
        /// </summary>
        public static QingBiaoModel.FormatInfo InitFormatInfo( QingBiaoModel.Nodes node, ref QingBiaoModel.FormatInfo formatInfo)
        {
            string val = "";
            string keyname = "";
            try
            {
                // nodevalue is expected to be JSON for NodeValues, for example
                // {"kvalue":"12","kvunit":"pt"}. Text that is not a JSON object, such as a bare
                // word, or a null nodevalue raises an exception here and sends control to the
                // catch below with val not yet set from JSON.
                var nv = Newtonsoft.Json.JsonConvert.DeserializeObject< QingBiaoModel.NodeValues>(node.nodevalue);
                // If the JSON has no kvalue member, val takes whatever NodeValues holds when that
                // member is not set, and that value reaches the switch unchanged.
                val = nv.kvalue;
                if (!string.IsNullOrEmpty(nv.kvunit))
                {
                    // The unit is appended after a fixed literal separator, so kvalue "12" with
                    // kvunit "pt" gives "12" + separator + "pt", while an empty or missing unit
                    // leaves kvalue alone. Every lookup table keyed by val below therefore sees
                    // the combined text whenever a unit is present.
                    val=val + "单位" + nv.kvunit;
                }
                if (!string.IsNullOrEmpty(nv.keyname))
                {
                    keyname = nv.keyname;
                }
            }
            catch (Exception er)
            {
                // Fallback: the raw nodevalue becomes the value, so a node may carry plain text
                // instead of JSON. For a null nodevalue, val becomes null. For a null node, this
                // line throws out of the method.
                val = node.nodevalue;
            }
            // Codes match by exact, case-sensitive string comparison, so "a0002" or "A0002 " hit
            // no case. There is no default branch, so unknown codes fall through and leave
            // formatInfo as it was. Most cases copy val unchanged into one member. The ones that
            // translate val through a table or call GetDiffDocInfo are marked where each group
            // starts.
            switch (node.nodecode)
            {
                // Each plain case copies the string val as is. For example, a node {"kvalue":"50"}
                // with code A0002 leaves NumAllowedForWord holding "50". No parsing or range check
                // happens in this method, so any text is accepted.
                case "A0002":
                    formatInfo.NumAllowedForWord = val;
                    break;
                case "A0003":
                    formatInfo.forwardlookupSpecialCharacter = val;
                    break;
                case "A0008":
                    formatInfo.AllowComment = val;
                    break;
                case "A0009":
                    formatInfo.AllowRevision = val;
                    break;
                case "A0012":
                    formatInfo.OrderNumberNew = val;
                    break;
                case "A0014":
                    formatInfo.EnglishAndSpecialCharact = val;
                    break;

                // A0022 and A0023, like the other cases with empty bodies further on, are matched
                // and then assign nothing, which gives the same result as a code with no case.
                case "A0022":
                    break;
                case "A0023":
                    break;
                case "A0025":
                    formatInfo.PhotoExist = val;
                    break;
                case "A0029":
                    formatInfo.WaterMarkExist = val;
                    break;
                case "A0030":
                    formatInfo.TitleIndentLevel1 = val;
                    break;
                case "A0067":
                    formatInfo.AllowHyperlink = val;
                    break;
                case "A0086":
                    break;
                case "A0087":
                    break;
                case "A0088":
                    break;
                case "A0089":
                    break;
                case "A0091":
                    // A0091 to A0096 fill TilteContentA0160 to TilteContentA0165 one to one, in
                    // that order. The member suffix and the node code differ, so go by the case
                    // label, not the member name, when adding or moving codes.
                    formatInfo.TilteContentA0160 = val;
                    break;
                case "A0092":
                    formatInfo.TilteContentA0161 = val;
                    break;
                case "A0093":
                    formatInfo.TilteContentA0162 = val;
                    break;
                case "A0094":
                    formatInfo.TilteContentA0163 = val;
                    break;
                case "A0095":
                    formatInfo.TilteContentA0164 = val;
                    break;
                case "A0096":
                    formatInfo.TilteContentA0165 = val;
                    break;
                case "A0098":
                    // Catalog codes A0098 to A0119 mix raw copies (colours, bold, spacing,
                    // alignment, flags) with table lookups for font sizes and font names. A0136
                    // and A0137 add the catalog shading members further down.
                    formatInfo.CatalogExist = val;
                    break;
                case "A0099":
                    break;
                case "A0100":
                    formatInfo.CatalogTitleFontColor = val;
                    break;
                case "A0101":
                    // Catalog sizes and names go through FontSizeDic and FontNameDic, so val, unit
                    // text included, must be a key there. This lookup has no try around it, so
                    // anything the table's indexer throws for an unknown key leaves InitFormatInfo
                    // with formatInfo unchanged for this code.
                    formatInfo.CatalogParagraphFontSize = FontSizeDic[val];
                    break;
                case "A0102":
                    formatInfo.CatalogParagraphFontName = FontNameDic[val];
                    break;
                case "A0103":
                    formatInfo.CatalogParagraphFontColor = val;
                    break;
                case "A0104":
                    formatInfo.CatalogTitleFontSize = FontSizeDic[val];
                    break;
                case "A0105":
                    formatInfo.CatalogTitleFontName = FontNameDic[val];
                    break;
                case "A0106":
                    formatInfo.CatalogParagraphFontBold = val;
                    break;
                case "A0107":
                    formatInfo.CatalogTitleLineSpacing = val;
                    break;
                case "A0108":
                    formatInfo.CatalogParagraphLineSpacing = val;
                    break;
                case "A0109":
                    // The WithOutWest name members also take the FontNameDic entry, not the raw
                    // text, just like the plain name members.
                    formatInfo.CatalogTitleFontNameWithOutWest = FontNameDic[val];
                    break;
                case "A0110":
                    formatInfo.CatalogParagraphFontNameWithOutWest = FontNameDic[val];
                    break;
                case "A0111":
                    formatInfo.CatalogParagraphFontAlignment = val;
                    break;
                case "A0112":
                    formatInfo.CatalogInFirstPage = val;
                    break;
                case "A0113":
                    formatInfo.CatalogPageNumExist = val;
                    break;
                case "A0114":
                    formatInfo.CatalogTitleFontAlignment = val;
                    break;
                case "A0115":
                    formatInfo.CatalogParagraphFontItalic = val;
                    break;
                case "A0116":
                    formatInfo.CatalogParagraphFontShadow = val;
                    break;
                case "A0117":
                    formatInfo.CatalogParagraphFontDeleteLine = val;
                    break;
                case "A0118":
                    formatInfo.CatalogParagraphFontUnder = val;
                    break;
                case "A0119":
                    formatInfo.CatalogParagraphFontFirstLineIndent = val;
                    break;
                case "A0127":
                    // A0127 to A0135 map in order onto TilteContentB0143 to TilteContentB0151, one
                    // member per code.
                    formatInfo.TilteContentB0143 = val;
                    break;
                case "A0128":
                    formatInfo.TilteContentB0144 = val;
                    break;
                case "A0129":
                    formatInfo.TilteContentB0145 = val;
                    break;
                case "A0130":
                    formatInfo.TilteContentB0146 = val;
                    break;
                case "A0131":
                    formatInfo.TilteContentB0147 = val;
                    break;
                case "A0132":
                    formatInfo.TilteContentB0148 = val;
                    break;
                case "A0133":
                    formatInfo.TilteContentB0149 = val;
                    break;
                case "A0134":
                    formatInfo.TilteContentB0150 = val;
                    break;
                case "A0135":
                    formatInfo.TilteContentB0151 = val;
                    break;
                case "A0136":
                    formatInfo.CatalogTitleShading = val;
                    break;
                case "A0137":
                    formatInfo.CatalogParagraphShading = val;
                    break;
                case "A0138":
                    break;

                case "A0140":
                    // Title settings A0140 to A0151 are raw copies. This includes A0141
                    // TitleRunFontSize, which, unlike the per-level sizes below, is not translated
                    // through FontSizeDic.
                    formatInfo.TitleOfFont = val;
                    break;
                case "A0141":
                    formatInfo.TitleRunFontSize = val;
                    break;
                case "A0142":
                    formatInfo.TitleOfAlignment = val;
                    break;
                case "A0143":
                    formatInfo.TitleFirstIndent = val;
                    break;
                case "A0144":
                    formatInfo.TitleOfFontColor = val;
                    break;
                case "A0145":
                    formatInfo.TitleFontBold = val;
                    break;
                case "A0146":
                    formatInfo.TitleFontItalic = val;
                    break;
                case "A0147":
                    formatInfo.TitleFontUnder = val;
                    break;
                case "A0148":
                    formatInfo.titleFontEmphasis = val;
                    break;
                case "A0149":
                    formatInfo.TitleFontEditAndDel = val;
                    break;
                case "A0150":
                    formatInfo.TitleFontColor = val;
                    break;
                case "A0151":
                    formatInfo.TitleOrderNumber = val;
                    break;
                case "A0152":
                    // Per-level title sizes and fonts go through the tables. Levels 1 to 3 use
                    // A0152 to A0154 for sizes and A0155 to A0157 for fonts. From level 4 the
                    // codes alternate size then font, so level n (4 to 9) has its size at A0(151 +
                    // 2n) and its font at A0(152 + 2n). For example, level 6 uses A0163 for
                    // TitleRunLevel6FontSize and A0164 for TitleOfFontLevel6.
                    formatInfo.TitleRunLevel1FontSize = FontSizeDic[val];
                    break;
                case "A0153":
                    formatInfo.TitleRunLevel2FontSize = FontSizeDic[val];
                    break;
                case "A0154":
                    formatInfo.TitleRunLevel3FontSize = FontSizeDic[val];
                    break;
                case "A0155":
                    formatInfo.TitleOfFontLevel1 = FontNameDic[val];
                    break;
                case "A0156":
                    formatInfo.TitleOfFontLevel2 = FontNameDic[val];
                    break;
                case "A0157":
                    formatInfo.TitleOfFontLevel3 = FontNameDic[val];
                    break;
                case "A0158":
                    formatInfo.TitleSpace = val;
                    break;
                case "A0159":
                    formatInfo.TitleRunLevel4FontSize = FontSizeDic[val];
                    break;
                case "A0160":
                    formatInfo.TitleOfFontLevel4 = FontNameDic[val];
                    break;
                case "A0161":
                    formatInfo.TitleRunLevel5FontSize = FontSizeDic[val];
                    break;
                case "A0162":
                    formatInfo.TitleOfFontLevel5 = FontNameDic[val];
                    break;
                case "A0163":
                    formatInfo.TitleRunLevel6FontSize = FontSizeDic[val];
                    break;
                case "A0164":
                    formatInfo.TitleOfFontLevel6 = FontNameDic[val];
                    break;
                case "A0165":
                    formatInfo.TitleRunLevel7FontSize = FontSizeDic[val];
                    break;
                case "A0166":
                    formatInfo.TitleOfFontLevel7 = FontNameDic[val];
                    break;
                case "A0167":
                    formatInfo.TitleRunLevel8FontSize = FontSizeDic[val];
                    break;
                case "A0168":
                    formatInfo.TitleOfFontLevel8 = FontNameDic[val];
                    break;
                case "A0169":
                    formatInfo.TitleRunLevel9FontSize = FontSizeDic[val];
                    break;
                case "A0170":
                    formatInfo.TitleOfFontLevel9 = FontNameDic[val];
                    break;
                case "A0171":
                    formatInfo.TitleOrderNumberNew = val;
                    break;

                case "A0173":
                    // A0173 is the only title code outside the per-level block that translates
                    // through FontNameDic. A0174 to A0177 after it are raw copies.
                    formatInfo.TitleFontNameWithOutWest = FontNameDic[val];
                    break;
                case "A0174":
                    formatInfo.TitleFontRunSpace = val;
                    break;
                case "A0175":
                    formatInfo.TitleFontShadow = val;
                    break;
                case "A0176":
                    formatInfo.TitleFontDeleteLine = val;
                    break;
                case "A0177":
                    formatInfo.TilteOrderNumberForLY = val;
                    break;

                case "A0180":
                    // A0180 to A0188 hold the alignment for title levels 1 to 9 in order, with
                    // level n at A0(179 + n). They are stored as raw text, unlike the page-number
                    // alignments further on, which go through AlignmentsDic.
                    formatInfo.TitleLevel1OfAlignment = val;
                    break;
                case "A0181":
                    formatInfo.TitleLevel2OfAlignment = val;
                    break;
                case "A0182":
                    formatInfo.TitleLevel3OfAlignment = val;
                    break;
                case "A0183":
                    formatInfo.TitleLevel4OfAlignment = val;
                    break;
                case "A0184":
                    formatInfo.TitleLevel5OfAlignment = val;
                    break;
                case "A0185":
                    formatInfo.TitleLevel6OfAlignment = val;
                    break;
                case "A0186":
                    formatInfo.TitleLevel7OfAlignment = val;
                    break;
                case "A0187":
                    formatInfo.TitleLevel8OfAlignment = val;
                    break;
                case "A0188":
                    formatInfo.TitleLevel9OfAlignment = val;
                    break;
                case "A0189":
                    formatInfo.TitleShading = val;
                    break;
                case "A0190":
                    formatInfo.TitleOrderNumberOne = val;
                    break;
                case "A0191":
                    // Body paragraph settings A0191 to A0202 are copied as is. Only A0203
                    // translates a font name through FontNameDic.
                    formatInfo.ParagraphFont = val;
                    break;
                case "A0192":
                    formatInfo.ParagraphRunFontSize = val;
                    break;
                case "A0193":
                    formatInfo.ParagraphOfAlignment = val;
                    break;
                case "A0194":
                    formatInfo.ParagraphFontColorName = val;
                    break;
                case "A0195":
                    formatInfo.ParagraphFontBold = val;
                    break;
                case "A0196":
                    formatInfo.ParagraphFontItalic = val;
                    break;
                case "A0197":
                    formatInfo.ParagraphFontUnder = val;
                    break;
                case "A0198":
                    formatInfo.paragraphFontEmphasis = val;
                    break;
                case "A0199":
                    formatInfo.ParagraphFontEditAndDel = val;
                    break;
                case "A0200":
                    formatInfo.ParagraphFontColor = val;
                    break;
                case "A0201":
                    formatInfo.ParagraphFontRunSpace = val;
                    break;
                case "A0202":
                    formatInfo.ParagraphRunSpace = val;
                    break;
                case "A0203":
                    formatInfo.ParagraphFontNameWithOutWest = FontNameDic[val];
                    break;
                case "A0204":
                    // A0204 to A0209 first store val in their member and then pass val, the name
                    // of that member as a string, the node, and formatInfo by ref to
                    // GetDiffDocInfo. Storing first means the call already sees the member set,
                    // and anything the call writes through the ref is what the caller gets back.
                    // The other ForDiffDoc codes further on follow the same two-step pattern.
                    formatInfo.FontForDiffDoc = val;
                    GetDiffDocInfo(val, "FontForDiffDoc", node, ref formatInfo);
                    break;
                case "A0205":
                    formatInfo.FontSizeForDiffDoc = val;
                    GetDiffDocInfo(val, "FontSizeForDiffDoc", node, ref formatInfo);
                    break;
                case "A0206":
                    formatInfo.FontColorNameForDiffDoc = val;
                    GetDiffDocInfo(val, "FontColorNameForDiffDoc", node, ref formatInfo);
                    break;
                case "A0207":
                    formatInfo.LineSpacingForDiffDoc = val;
                    GetDiffDocInfo(val, "LineSpacingForDiffDoc", node, ref formatInfo);
                    break;
                case "A0208":
                    formatInfo.FontItalicForDiffDoc = val;
                    GetDiffDocInfo(val, "FontItalicForDiffDoc", node, ref formatInfo);
                    break;
                case "A0209":
                    formatInfo.FontBoldForDiffDoc = val;
                    GetDiffDocInfo(val, "FontBoldForDiffDoc", node, ref formatInfo);
                    break;
                case "A0210":
                    // A0210 to A0213 return to raw copies for paragraph shadow, strike-through,
                    // shading and picture settings.
                    formatInfo.ParagraphFontShadow = val;
                    break;
                case "A0211":
                    formatInfo.ParagraphFontDeleteLine = val;
                    break;
                case "A0212":
                    formatInfo.ParagraphShading = val;
                    break;
                case "A0213":
                    formatInfo.ParagraphPictureForQingHai = val;
                    break;
                case "A0214":
                    // Table settings from A0214 onward are copied as is, except A0229, which
                    // translates its name through FontNameDic.
                    formatInfo.allowTableShapeColor = val;
                    break;
                case "A0215":
                    formatInfo.TableLine = val;
                    break;
                case "A0216":
                    formatInfo.TableShapeRunFont = val;
                    break;
                case "A0217":
                    formatInfo.TableShapeRunFontSize = val;
                    break;

                case "A0219":
                    break;
                case "A0221":
                    formatInfo.allowTableShapeFontColor = val;
                    break;
                case "A0222":
                    formatInfo.allowTableShapeFontBold = val;
                    break;
                case "A0223":
                    formatInfo.allowTableShapeFontItalic = val;
                    break;
                case "A0224":
                    formatInfo.tableShapeFontEmphasis = val;
                    break;

                case "A0225":
                    break;
                case "A0227":
                    formatInfo.TableFontEditAndDel = val;
                    break;
                case "A0228":
                    formatInfo.TableFontUnder = val;
                    break;
                case "A0229":
                    formatInfo.TableShapeRunFontNameWithOutWest = FontNameDic[val];
                    break;
                case "A0230":
                    formatInfo.TableShapeFontRunSpace = val;
                    break;
                case "A0231":
                    formatInfo.TableFontShadow = val;
                    break;
                case "A0232":
                    formatInfo.TableFontDeleteLine = val;
                    break;
                case "A0233":
                    // A0233 to A0245 cover table alignment, shading, width, cell padding, indent
                    // and spacing. The padding codes A0238 to A0241 run top, bottom, left, right,
                    // the same order as the page margin codes.
                    formatInfo.TableAlignments = val;
                    break;
                case "A0234":
                    formatInfo.ChartFontAlignmentGX = val;
                    break;
                case "A0235":
                    formatInfo.TableShadingColor = val;
                    break;
                case "A0236":
                    formatInfo.TableShading = val;
                    break;
                case "A0237":
                    formatInfo.TableMaxWidth = val;
                    break;
                case "A0238":
                    formatInfo.CellTopPadding = val;
                    break;
                case "A0239":
                    formatInfo.CellBottomPadding = val;
                    break;
                case "A0240":
                    formatInfo.CellLeftPadding = val;
                    break;
                case "A0241":
                    formatInfo.CellRightPadding = val;
                    break;
                case "A0242":
                    formatInfo.TableLeftIndent = val;
                    break;
                case "A0243":
                    formatInfo.TableValue = val;
                    break;
                case "A0244":
                    formatInfo.TableLineForNMG = val;
                    break;
                case "A0245":
                    formatInfo.TableSpace = val;
                    break;
                case "A0254":
                    // A0254 to A0259 hold paragraph spacing and indents as raw text. Their auto
                    // counterparts are at A0328 to A0333.
                    formatInfo.rowpitch = val;
                    break;
                case "A0255":
                    formatInfo.PreparagraphNew = val;
                    break;
                case "A0256":
                    formatInfo.afterparagraphNew = val;
                    break;
                case "A0257":
                    formatInfo.leftIndent = val;
                    break;
                case "A0258":
                    formatInfo.rightIndent = val;
                    break;
                case "A0259":
                    formatInfo.ParagraphFirstIndent = val;
                    break;
                case "A0260":
                    break;
                case "A0261":
                    // Outlinelevel is stored as text exactly as received. Any numeric meaning is
                    // left to the code that later reads formatInfo.
                    formatInfo.Outlinelevel = val;
                    break;
                case "A0262":
                    formatInfo.SnapToGrid = val;
                    break;
                case "A0263":
                    formatInfo.ParagraphNullSpace = val;
                    break;
                case "A0264":
                    formatInfo.ParagraphWidowControl = val;
                    break;
                case "A0265":
                    formatInfo.ParagraphKeepWithNext = val;
                    break;
                case "A0266":
                    formatInfo.ParagraphKeepTogether = val;
                    break;
                case "A0267":
                    formatInfo.ParagraphPageBreakBefore = val;
                    break;
                case "A0268":
                    formatInfo.ParagraphEndCharact = val;
                    break;

                case "A0270":
                    // Page setup values are copied as is. The margins A0271 to A0274 run top,
                    // bottom, left, right, the same order used by the ForDiffDoc codes A0290 to
                    // A0293 and the auto codes A0335 to A0338.
                    formatInfo.paperDirection = val;
                    break;
                case "A0271":
                    formatInfo.onlymargintop = val;
                    break;
                case "A0272":
                    formatInfo.onlymarginbottom = val;
                    break;
                case "A0273":
                    formatInfo.onlymarginleft = val;
                    break;
                case "A0274":
                    formatInfo.onlymarginright = val;
                    break;
                case "A0275":
                    formatInfo.paperSize = val;
                    break;
                case "A0276":
                    formatInfo.HeaderAndFooterAllow = val;
                    break;
                case "A0277":
                    string colorVal = "";
                    try
                    {
                        // Page colour is the only lookup here with a fallback. When PageColorDic
                        // has val as a key, its entry is stored; when the lookup throws, val is
                        // stored as received. The catch takes any exception, so a failed lookup
                        // never stops the method here, unlike the other table cases.
                        colorVal = PageColorDic[val];
                    }
                    catch
                    {
                        colorVal = val;
                    }
                    formatInfo.PageColor = colorVal;
                    break;
                case "A0278":
                    break;
                case "A0279":
                    formatInfo.BlankPageNew = val;
                    break;
                case "A0280":
                    // Page-number font, alignment and size use FontNameDic, AlignmentsDic and
                    // FontSizeDic with no fallback. A0311 to A0313 repeat the same three lookups,
                    // in the same order, for the WithoutFirstAndCatalog members.
                    formatInfo.pageNumFont = FontNameDic[val];
                    break;
                case "A0281":
                    formatInfo.pageNumAligment = AlignmentsDic[val];
                    break;
                case "A0282":
                    formatInfo.pageNumFontSize = FontSizeDic[val];
                    break;
                case "A0283":
                    formatInfo.Header = val;
                    break;
                case "A0284":
                    formatInfo.PageNumber = val;
                    break;
                case "A0285":
                    formatInfo.PageNumAllow = val;
                    break;
                case "A0286":
                    formatInfo.paperDiffDocSize = val;
                    // A0286 stores the per-document paper size and then hands it to
                    // GetDiffDocInfo, the same store-then-call order as the other ForDiffDoc
                    // codes.
                    GetDiffDocInfo(val, "paperDiffDocSize", node, ref formatInfo);
                    break;
                case "A0287":
                    formatInfo.GutterNew = val;
                    break;
                case "A0288":
                    formatInfo.HeaderDistanceSplit = val;
                    break;
                case "A0289":
                    formatInfo.FooterDistanceSplit = val;
                    break;
                case "A0290":
                    formatInfo.onlymargintopForDiffDoc = val;
                    // A0290 to A0293 are the per-document versions of the margins A0271 to A0274,
                    // 19 codes apart. For example, A0271 onlymargintop pairs with A0290
                    // onlymargintopForDiffDoc, and each of these is followed by a GetDiffDocInfo
                    // call.
                    GetDiffDocInfo(val, "onlymargintopForDiffDoc", node, ref formatInfo);
                    break;
                case "A0291":
                    formatInfo.onlymarginbottomForDiffDoc = val;
                    GetDiffDocInfo(val, "onlymarginbottomForDiffDoc", node, ref formatInfo);
                    break;
                case "A0292":
                    formatInfo.onlymarginleftForDiffDoc = val;
                    GetDiffDocInfo(val, "onlymarginleftForDiffDoc", node, ref formatInfo);
                    break;
                case "A0293":
                    formatInfo.onlymarginrightForDiffDoc = val;
                    GetDiffDocInfo(val, "onlymarginrightForDiffDoc", node, ref formatInfo);
                    break;
                case "A0299":
                    formatInfo.CatalogExistForDiffDoc = val;
                    GetDiffDocInfo(val, "CatalogExistForDiffDoc", node, ref formatInfo);
                    break;
                case "A0300":
                    formatInfo.HeaderAndFooterAllowForDiffDoc = val;
                    GetDiffDocInfo(val, "HeaderAndFooterAllowForDiffDoc", node, ref formatInfo);
                    break;
                case "A0302":
                    formatInfo.OrientationForDiffDoc = val;
                    GetDiffDocInfo(val, "OrientationForDiffDoc", node, ref formatInfo);
                    break;
                case "A0305":
                    // A0305 to A0316 are raw copies for page numbering, scaling, page break and
                    // image wrap settings.
                    formatInfo.ProgressionPageNum = val;
                    break;
                case "A0311":
                    formatInfo.pageNumFontWithoutFirstAndCatalog = FontNameDic[val];
                    break;
                case "A0312":
                    formatInfo.pageNumAlignmentWithoutFirstAndCatalog = AlignmentsDic[val];
                    break;
                case "A0313":
                    formatInfo.pageNumFontSizeWithoutFirstAndCatalog = FontSizeDic[val];
                    break;
                case "A0314":
                    formatInfo.SingleScaling = val;
                    break;
                case "A0315":
                    formatInfo.PageBreak = val;
                    break;
                case "A0316":
                    formatInfo.ImageWrapStyle = val;
                    break;
                case "A0321":
                    // Cover settings A0321 to A0324 are raw copies. CoverFontName and
                    // CoverFontSize are not translated through the font tables, unlike the title
                    // and catalog fonts.
                    formatInfo.CoverFontName = val;
                    break;
                case "A0322":
                    formatInfo.CoverFontSize = val;
                    break;
                case "A0323":
                    formatInfo.CoverFontColor = val;
                    break;
                case "A0324":
                    formatInfo.CoverParagraphContent = val;
                    break;
                case "A0325":
                    break;

                case "A0328":
                    // A0328 to A0333 are the auto counterparts of A0254 to A0259, 74 codes apart.
                    // For example, A0254 rowpitch pairs with A0328 rowpitchauto. Each is stored in
                    // its own member, so setting one does not clear the other.
                    formatInfo.rowpitchauto = val;
                    break;
                case "A0329":
                    formatInfo.Preparagraphauto = val;
                    break;
                case "A0330":
                    formatInfo.afterparagraphauto = val;
                    break;
                case "A0331":
                    formatInfo.leftIndentauto = val;
                    break;
                case "A0332":
                    formatInfo.rightIndentauto = val;
                    break;
                case "A0333":
                    formatInfo.ParagraphFirstIndentauto = val;
                    break;
                case "A0334":
                    // Title-level values that start with "B." are swapped for a TitleLevelDic
                    // entry. Once the prefix test passes, Substring(0, 2) is always "B.", so "B.1"
                    // and "B.3" both look up key "B.". Any other value, including empty, is stored
                    // as is, and the IsNullOrEmpty check keeps StartsWith from being called on
                    // null.
                    if (!string.IsNullOrEmpty(val) && val.StartsWith("B."))
                    {
                        val = TitleLevelDic[val.Substring(0, 2)];
                    }
                    formatInfo.TitleLevel = val;
                    break;
                case "A0335":
                    // A0335 to A0338 repeat the margin order top, bottom, left, right for the auto
                    // margin members. A0341 and A0342 after them are raw copies.
                    formatInfo.onlymarginautotop = val;
                    break;
                case "A0336":
                    formatInfo.onlymarginautobottom = val;
                    break;
                case "A0337":
                    formatInfo.onlymarginautoleft = val;
                    break;
                case "A0338":
                    formatInfo.onlymarginautoright = val;
                    break;
                case "A0341":
                    formatInfo.NameOfApplication = val;
                    break;
                case "A0342":
                    formatInfo.onlymargintopezjc = val;
                    break;
                case "A0353":
                    // Per-level title styling comes in five groups of eight codes for levels 2 to
                    // 9: bold from A0353, space from A0361, scaling from A0369, first-line indent
                    // from A0377 and italic from A0385, with one code per level. For example,
                    // TitleItalicLevel5 is at A0385 + 3 = A0388. Level 1 of each group sits apart
                    // at A0393 to A0397.
                    formatInfo.TitleBoldLevel2 = val;
                    break;
                case "A0354":
                    formatInfo.TitleBoldLevel3 = val;
                    break;
                case "A0355":
                    formatInfo.TitleBoldLevel4 = val;
                    break;
                case "A0356":
                    formatInfo.TitleBoldLevel5 = val;
                    break;
                case "A0357":
                    formatInfo.TitleBoldLevel6 = val;
                    break;
                case "A0358":
                    formatInfo.TitleBoldLevel7 = val;
                    break;
                case "A0359":
                    formatInfo.TitleBoldLevel8 = val;
                    break;
                case "A0360":
                    formatInfo.TitleBoldLevel9 = val;
                    break;
                case "A0361":
                    formatInfo.TitleSpaceLevel2 = val;
                    break;
                case "A0362":
                    formatInfo.TitleSpaceLevel3 = val;
                    break;
                case "A0363":
                    formatInfo.TitleSpaceLevel4 = val;
                    break;
                case "A0364":
                    formatInfo.TitleSpaceLevel5 = val;
                    break;
                case "A0365":
                    formatInfo.TitleSpaceLevel6 = val;
                    break;
                case "A0366":
                    formatInfo.TitleSpaceLevel7 = val;
                    break;
                case "A0367":
                    formatInfo.TitleSpaceLevel8 = val;
                    break;
                case "A0368":
                    formatInfo.TitleSpaceLevel9 = val;
                    break;
                case "A0369":
                    formatInfo.TitleScalingLevel2 = val;
                    break;
                case "A0370":
                    formatInfo.TitleScalingLevel3 = val;
                    break;
                case "A0371":
                    formatInfo.TitleScalingLevel4 = val;
                    break;
                case "A0372":
                    formatInfo.TitleScalingLevel5 = val;
                    break;
                case "A0373":
                    formatInfo.TitleScalingLevel6 = val;
                    break;
                case "A0374":
                    formatInfo.TitleScalingLevel7 = val;
                    break;
                case "A0375":
                    formatInfo.TitleScalingLevel8 = val;
                    break;
                case "A0376":
                    formatInfo.TitleScalingLevel9 = val;
                    break;
                case "A0377":
                    formatInfo.TitleFirstLineIndentLevel2 = val;
                    break;
                case "A0378":
                    formatInfo.TitleFirstLineIndentLevel3 = val;
                    break;
                case "A0379":
                    formatInfo.TitleFirstLineIndentLevel4 = val;
                    break;
                case "A0380":
                    formatInfo.TitleFirstLineIndentLevel5 = val;
                    break;
                case "A0381":
                    formatInfo.TitleFirstLineIndentLevel6 = val;
                    break;
                case "A0382":
                    formatInfo.TitleFirstLineIndentLevel7 = val;
                    break;
                case "A0383":
                    formatInfo.TitleFirstLineIndentLevel8 = val;
                    break;
                case "A0384":
                    formatInfo.TitleFirstLineIndentLevel9 = val;
                    break;
                case "A0385":
                    formatInfo.TitleItalicLevel2 = val;
                    break;
                case "A0386":
                    formatInfo.TitleItalicLevel3 = val;
                    break;
                case "A0387":
                    formatInfo.TitleItalicLevel4 = val;
                    break;
                case "A0388":
                    formatInfo.TitleItalicLevel5 = val;
                    break;
                case "A0389":
                    formatInfo.TitleItalicLevel6 = val;
                    break;
                case "A0390":
                    formatInfo.TitleItalicLevel7 = val;
                    break;
                case "A0391":
                    formatInfo.TitleItalicLevel8 = val;
                    break;
                case "A0392":
                    formatInfo.TitleItalicLevel9 = val;
                    break;
                case "A0393":
                    // Level 1 of the five per-level groups, in the same group order: bold, space,
                    // scaling, first-line indent, italic. All are raw copies, unlike the level 1
                    // size and font at A0152 and A0155.
                    formatInfo.TitleBoldLevel1 = val;
                    break;
                case "A0394":
                    formatInfo.TitleSpaceLevel1 = val;
                    break;
                case "A0395":
                    formatInfo.TitleScalingLevel1 = val;
                    break;
                case "A0396":
                    formatInfo.TitleFirstLineIndentLevel1 = val;
                    break;
                case "A0397":
                    formatInfo.TitleItalicLevel1 = val;
                    break;

            }

            // Returns the formatInfo the caller passed by ref, after at most the one assignment
            // above and any changes GetDiffDocInfo made.
            return formatInfo;
        }


    }
}
