/*
 * Turns an Aspose.Words document into a tree of OutlineNode objects and reports numbering problems
 * as OutlineError entries. ParseWordDocumentByOutlineLevel reads each non-blank paragraph and asks
 * LevelIndex for a level based on the text, the page, and the static keyword list and status on
 * FormatInfo. It then links each node to the latest earlier node with a lower level. ValidateNode
 * walks the tree from the returned root and checks each child list with
 * AreNumbersConsecutiveWithErrors, which reads chapter numbers through ChapterNumber. The position
 * of each entry in LevelPatterns decides the level and number given to a match, so the order of
 * that array matters.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Core.OrderModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CalroVo.AnBiao.Bizlogic.OrderNum
{
    /// <summary>
    /// Word大纲分级验证通用类
    /// 负责通用的层级解析和验证动作
    /// </summary>
    public class WordOutlineValidatorCommon
    {
        #region 常量定义
        /// <summary>
        /// 支持的层级标识符
        /// 支持格式：1、1.、第1章、第1节、1.1等
        /// </summary>
        public static readonly string[] LevelPatterns = new[] 
        { 
            @"^\s*(\d+)[\.)]?\s", // 1、1.、1)
            @"^\s*第(\d+)[章篇]",  // 第1章、第1篇
            @"^\s*第(\d+)[节]",     // 第1节
            @"^\s*(\d+)\.(\d+)",    // 1.1
            @"^\s*第([一二三四五六七八九十百千]+)[章节篇]", // 第一章、第一节、第一篇(中文数字版)
            @"^\s*([一二三四五六七八九十百千]+)、",  // 一、二、三、
            @"^\s*附件([一二三四五六七八九十百千]*)：" // 附件一：、附件二：、附件三：
        };

        /// <summary>
        /// 备用层级模式
        /// </summary>
        public static readonly string[] ComplexChineseLevelPatterns = new[]
        {
            @"^\s*(\d+)[\.)]?\s",
            @"^\s*第(\d+)[章篇]"
        };

        /// <summary>
        /// 中文数字转换基础数据
        /// </summary>
        public static readonly Dictionary<string, int> ChineseNumberBase = new Dictionary<string, int>
        {
            { "零", 0 }, { "一", 1 }, { "二", 2 }, { "三", 3 }, { "四", 4 },
            { "五", 5 }, { "六", 6 }, { "七", 7 }, { "八", 8 }, { "九", 9 },
            { "十", 10 }, { "百", 100 }, { "千", 1000 }, { "万", 10000 }, { "亿", 100000000 }
        };
        #endregion

        #region 解析动作
        /// <summary>
        /// 将Word文档解析为大纲层级结构
        /// </summary>
        /// <param name="document">Word文档对象</param>
        /// <param name="formatInfo">格式信息对象，作为参数传入以避免重复创建导致内存使用过大</param>
        /// <param name="collector">布局收集器，用于获取段落页码信息</param>
        /// <returns>文档根节点</returns>
        public OutlineNode ParseWordDocumentByOutlineLevel(Document document, FormatInfo formatInfo, LayoutCollector collector)
        {
            // Nodes are built in document order, and both the parent lookup and the attachment
            // pass below depend on originalOrderListAll keeping that order.
            var rootNode = new OutlineNode { Text = "文档根", IsLeaf = false };
            
            // 原始顺序列表，用于包含所有段落
            var originalOrderListAll = new List<OutlineNode>();
            // When a new node arrives at a level already recorded here, the node stored for that
            // level gets IsLeaf set to false.
            var lastByLevelMappingNode = new Dictionary<int, OutlineNode>(); // 每个层级最近的节点

            // 读取所有段落
            var paragraphs = document.GetChildNodes(NodeType.Paragraph, true);

            foreach (Paragraph para in paragraphs)
            {
                // Blank paragraphs are skipped, so they produce no node and can never become a
                // parent.
                string text = para.ToString(SaveFormat.Text).Trim();
                if (string.IsNullOrWhiteSpace(text)) continue;

                string format = formatInfo.GetFormatInfo(para);
                // 获取页码信息
                int page = collector.GetStartPageIndex(para) + 1;
                // 获取大纲级别
                OutlineLevel  outlineLevel  = para.ParagraphFormat.OutlineLevel;
                // 精确识别所有标题格式

                int levelIndex = LevelIndex(text, out string patternId, out string numberCount, out var valueRed, page);

                var lastNode = lastByLevelMappingNode.ContainsKey(levelIndex) ? lastByLevelMappingNode[levelIndex] : null;
                if (lastNode != null) lastNode.IsLeaf = false;



                // Parent is the nearest earlier node with a lower level, or else the root. For
                // levels 0, 3, 4, 3 in that order, both 3s get the 0 node as parent and the 4 gets
                // the first 3.
                var node = new OutlineNode
                {
                    Text = text,
                    Line = para.GetText(),
                    Number = para.ListFormat.IsListItem ? para.ListLabel.LabelString : string.Empty,
                    Page = page,  // 页码信息
                    Outline = outlineLevel.ToString(),  // 大纲级别
                    Format = format,
                    Para = para,
                    IsLeaf = true,
                    Parent = originalOrderListAll.LastOrDefault(n => n.LevelNumber < levelIndex) ?? rootNode,
                    PatternId = patternId,
                    NumberCount = numberCount,
                    LevelNumber = levelIndex,
                    ValueRed = valueRed,
                };
                // Level is kept equal to LevelNumber.
                node.Level = node.LevelNumber;

                // 放入原始顺序列表
                originalOrderListAll.Add(node);
                // 更新对应层级的最近节点
                if (!lastByLevelMappingNode.ContainsKey(levelIndex)) lastByLevelMappingNode[levelIndex] = node;
                else lastByLevelMappingNode[levelIndex] = node;
            }

            // A node is attached only when its parent is at level 0 (the root included); nodes
            // under deeper parents are not added to any Children list here.
            foreach (OutlineNode paranode in originalOrderListAll.Where(t=>t != null && t.Parent != null))
            {
                if (paranode.Parent.LevelNumber == 0)
                {
                    paranode.Parent.IsLeaf = false;
                    // Children are appended in document order, and the gap message in
                    // AreNumbersConsecutiveWithErrors relies on that order to name the sibling
                    // before a gap.
                    paranode.Parent.Children.Add(paranode);
                }
            }

            return rootNode;
        }



        /// <summary>
        /// 计算节点级别（支持更多格式）
        /// </summary>
        /// <param name="text">段落文本</param>
        /// <param name="patternId">匹配到的模式ID</param>
        /// <param name="numberCount">编号计数</param>
        /// <param name="valueRed">是否标红</param>
        /// <param name="Page">页码</param>
        /// <returns>节点级别</returns>
        private int LevelIndex(string text, out string patternId, out string numberCount, out bool valueRed, int Page)
        {
            // Tries the keyword list first, then LevelPatterns in index order, and returns the
            // level for the first hit. Text that matches nothing gets LevelPatterns.Length (7).
            // valueRed stays false on every path.
            patternId = string.Empty;
            numberCount = string.Empty;
            valueRed = false;

            // 首先尝试匹配标准章节号，直接返回对应级别
            foreach (string keyword in FormatInfo.printOutLineKeyword)
            {
                // The keyword may appear anywhere in the text. It gives level 0 on pages up to 4
                // and level 1 after that, so a keyword heading on page 6 gets level 1, with
                // numberCount "1" either way.
                if (text.Contains(keyword))
                {
                    numberCount = "1";
                    // --- 判断：当前实例所在页码是否 <= 4 ---
                    bool isBeyondThreshold = Page > 4;
                    // 未超过阈值（即 Page <= 4）级别为 0，超过阈值级别为 1
                    return isBeyondThreshold ? 1 : 0;
                }
            }

            // 尝试匹配其他层级模式
            for (int i = 0; i < LevelPatterns.Length; i++)
            {
                // Index to level: 0 gives 0, 3 gives 3, 4 gives 4 plus FormatInfo.globalKeyStatus,
                // 5 gives 4 and 6 gives 0. Indexes 1 and 2 reach the default of 7. Text like "1.1
                // x" misses pattern 0 because a whitespace must follow the optional dot, so it
                // lands on pattern 3.
                if ( Regex.IsMatch(text, LevelPatterns[i]))
                {
                    // Records the matching index, e.g. "PATTERN_PATTERNS[3]" for "1.1".
                    patternId = $"PATTERN_PATTERNS[{i}]"; // 规范命名ID格式
                    // 中文数字编号及附件模式（如"一、"、"附件一："）
                    if (i is 6 or 5 )
                    {
                        // For these patterns numberCount is a fixed tag ("1" for attachments, "5"
                        // for "一、"), not the number written in the text.
                        numberCount = i switch
                        {
                            6  => "1",
                            5  => "5",
                            _  => ""
                        };
                        
                        return i switch
                        {
                            6 => 0,
                            5 => 4,
                            _ => LevelPatterns.Length
                        };                                      
                    }
                    if (i is 3 or 4)
                    {
                        numberCount = i switch
                        {
                            3 => "3",
                            4 => "4",
                            _ => ""
                        };

                        return i switch
                        {
                            3 => 3,
                            4 =>  (FormatInfo.globalKeyStatus == 0? 4: FormatInfo.globalKeyStatus +4),
                            _ => LevelPatterns.Length
                        };
                    }

                    if(i == 0)
                    {
                        Match match = Regex.Match(text, LevelPatterns[i]);
                        if (match.Success)
                        {
                            // Prefixes "1" to the captured digits, so "2. 概述" gets numberCount
                            // "12" and level 0.
                            numberCount = $"1{match.Groups[1].Value}";
                        }
                        return i;
                    }
                    
                    // 数字匹配模式
                    Match matchs = Regex.Match(text, LevelPatterns[i]);
                    if (matchs.Success)
                    {
                        // Only patterns 1 and 2 get here, since 0 and 3 to 6 returned above, so
                        // the switch yields 7. For example, "第2章" gets numberCount "2" and level
                        // 7.
                        numberCount = matchs.Groups[1].Value;
                        return i switch
                        {
                            3 => 3,
                            4 => 4,
                            5 => 4,
                            _ => LevelPatterns.Length
                        }; 
                    }
                   
                    return i;
                }
            }

            return LevelPatterns.Length;
        }
        #endregion

        #region 验证动作
        /// <summary>
        /// 验证节点及其子节点的逻辑
        /// </summary>
        /// <param name="node">大纲节点</param>
        /// <param name="errors">错误列表</param>
        public void ValidateNode(OutlineNode node, List<OutlineError> errors)
        {
            // 验证子节点序列的连续性
            if (node.Children.Count > 0)
            {
                // Sequence checks run on the children's chapter numbers (ChapterNumber).
                AreNumbersConsecutiveWithErrors(node.Children, node.Page, errors);
            }

            // 检查段落格式警告：中文数字编号格式问题
            if (FormatInfo.printOutLineKeyword.Contains(node.Text.Substring(0, node.Text.Length <= 3 ? node.Text.Length : 3)))
            {
                // Fires when the first three characters (or the whole text if shorter) exactly
                // equal an entry of printOutLineKeyword. For example, "第一章 总则" is flagged only if
                // "第一章" is an entry.
                errors.Add(new OutlineError
                {
                    ErrorType = "段落格式警告",
                    Message = $"中文数字编号格式问题: '{node.Text}'",
                    Details = $"建议修改为'第一章'、'第二章'等标准格式",
                    Page = node.Page
                });
            }

            // 递归验证子节点
            foreach (OutlineNode child in node.Children)
            {
                // Recursion follows Children only, so from the root it visits just the nodes the
                // parse attached to Children lists.
                ValidateNode(child, errors);
            }
        }

        /// <summary>
        /// 检查同级节点数字序列是否连续（带错误记录和页码信息）
        /// </summary>
        /// <param name="nodes">大纲节点列表</param>
        /// <param name="page">页码</param>
        /// <param name="errors">错误列表</param>
        public void AreNumbersConsecutiveWithErrors(List<OutlineNode> nodes, int page, List<OutlineError> errors)
        {
            // Each check below adds its own errors and none stops the later ones. For chapter
            // numbers 1, 2, 2, 5 it reports one duplicate for 2, no start error, and one gap
            // between 2 and 5. With fewer than two siblings nothing is checked, not even the start
            // at 1.
            if (nodes == null || nodes.Count <= 1)
                return;

            // 根据文档格式优化级别数字提取逻辑
            var numbers = new List<int>();
            foreach (var node in nodes)
            {
                // Level-0 nodes are left out of the duplicate, start and gap checks, and so are
                // nodes whose text carries no chapter number.
                var number = node.LevelNumber > 0 ? ChapterNumber(node) : 0;
                if (number > 0) // 只有大于0的数字才被纳入检查
                {
                    numbers.Add(number);
                }
            }

            // 如果没有找到有效的数字，直接返回
            if (numbers.Count <= 0)
                return;

            // 检查是否有重复
            if (numbers.Count != numbers.Distinct().Count())
            {
                // 找出重复的数字
                var duplicates = new Dictionary<int, int>();
                foreach (var num in numbers)
                {
                    if (duplicates.ContainsKey(num))
                        duplicates[num]++;
                    else
                        duplicates[num] = 1;
                }

                // Adds one error per repeated number, quoting the first sibling that carries it.
                foreach (var kv in duplicates.Where(kv => kv.Value > 1))
                {
                    // 找出有问题的节点
                    var col = nodes.Where(n => n.LevelNumber > 0 && ChapterNumber(n) == kv.Key).ToList();
                    string text = col.Count > 0 ? col[0].Text : "";

                    errors.Add(new OutlineError
                    {
                        ErrorType = "层级逻辑错误",
                        Message = $"章节编号上下不一致。'{text}'",
                        Details = $"问题节点：{text}"
                    });
                }
            }

            // 检查是否从1开始
            if (numbers.Min() != 1)
            {
                // Siblings numbered 2, 3 report a start of 2 even though they have no gap.
                errors.Add(new OutlineError
                {
                    ErrorType = "层级逻辑错误",
                    Message = $"编号应从1开始，当前最小编号为{numbers.Min()}",
                    Details = ""
                });
            }

            // 检查连续性
            numbers.Sort();
            // Gaps are found on the sorted numbers, so siblings written out of order, such as 3,
            // 1, 2, pass this check.
            for (int i = 0;i< numbers.Count -1;i++)
            {
                if (numbers[i + 1] - numbers[i] > 1 )
                {
                    // 找出有问题的节点
                    var index = nodes.FindIndex(n => n.LevelNumber > 0 && ChapterNumber(n) == numbers[i]);
                    string text = index != -1 ? nodes[index].Text : "";
                    // The message names the sibling holding the lower number of the gap and, as
                    // preText, the sibling just before it in document order (empty when it is
                    // first). For siblings "1.", "2.", "5." it reads from "1." to "2.".
                    string preText = index <= 0 ? "" : nodes[index-1].Text;

                    errors.Add(new OutlineError
                    {
                        ErrorType = "章节缺失",
                        Message = $"章节可能有缺失。从“{preText}”到“{text}”",
                        Details = ""
                    });
                }
            }
        }

        /// <summary>
        /// 取节点文本开头的章节编号：第一个匹配的层级模式的最后一组，阿拉伯或中文数字
        /// （"1.2"取2，"第三章"取3，"十二、"取12）；取不到时为0
        /// </summary>
        /// <param name="node">大纲节点</param>
        /// <returns>章节编号</returns>
        private static int ChapterNumber(OutlineNode node)
        {
            // The first pattern that matches decides the number, even when a later pattern would
            // also match.
            foreach (string pattern in LevelPatterns)
            {
                Match match = Regex.Match(node.Text, pattern);
                if (!match.Success) continue;
                // Every pattern has one capture group except the "1.1" pattern, where the last
                // group is the second number.
                string value = match.Groups[match.Groups.Count - 1].Value;
                if (int.TryParse(value, out int number)) return number;
                // 中文数字：十、百、千乘以前一位（没有前一位时为1），其余为个位
                int total = 0, digit = 0;
                // A unit of ten or more multiplies the pending digit. For "二十三": 二 sets digit 2, 十
                // adds 20, 三 sets digit 3, giving 23. An empty capture, as from "附件：", leaves
                // total and digit at 0.
                foreach (char c in value)
                {
                    // The character classes in LevelPatterns admit only characters that are keys
                    // of ChineseNumberBase, so each character reaching here has an entry.
                    int unit = ChineseNumberBase[c.ToString()];
                    if (unit >= 10) { total += (digit == 0 ? 1 : digit) * unit; digit = 0; }
                    else digit = unit;
                }
                return total + digit;
            }
            // Text matching no pattern counts as 0 and is left out of the sequence checks.
            return 0;
        }

        /// <summary>
        /// 判断是否符合剪贴板1(应答人资格文件索引表)的要求
        /// </summary>
        /// <param name="rootNode">文档节点列表</param>
        /// <param name="errors">错误列表</param>
        private void MeetClipboard1Condition(List<OutlineNode> rootNode, List<OutlineError> errors)
        {
            // Looks for the first-chapter node (the first level-0 entry containing the first
            // keyword) and a node at level 9. Each missing-structure case adds one error and
            // returns, so at most one structure error is reported and the keyword count is
            // skipped.
            int splitKeyIndex = 9;
            var node0 = rootNode != null && rootNode.Count > 0 ? rootNode.FirstOrDefault(n => n.LevelNumber == 0 && n.Text.Contains(FormatInfo.printOutLineKeyword[0])) : null;
            var node9 = rootNode?.FirstOrDefault(n => n.LevelNumber == splitKeyIndex);

            if (node0 == null)
            {
                errors.Add(new OutlineError()
                {
                    ErrorType = "总体结构",
                    Message = "无法查找到第一章节。",
                    Details = "建议：1.章节编号改成手写。2.拆分PDF文档，这样以上两点的解析度会更高，更精准。"
                });

                return;
            }
            if (node0.Children.Count <= 0)
            {
                errors.Add(new OutlineError()
                {
                    ErrorType = "总体结构",
                    Message = "第一章节下未查找到子级目录",
                    Details = ""
                });
                return;
            }
            if (node9 == null)
            {
                errors.Add(new OutlineError()
                {
                    ErrorType = "总体结构",      
                    Message = "无法查找到第九章节。",
                    Details = "建议：1.章节编号改成手写。2.拆分PDF文档，这样以上两点的解析度会更高，更精准。"
                });
                return;
            }

            //  开始检测
            List<string> underCatalog0 = new List<string> {
                "营业执照",
                "法人授权书",
                "法定代表人",
                "身份证",
                "企业信用信息公示报告",
                "信用报告",
                "信用中国",
                "政府采购严重违法失信行为",
            };
            // The first three entries are required. Each is removed once found, and any still left
            // are listed in the error text.
            List<string> needKeywords = new List<string>()
            {
                underCatalog0[0], underCatalog0[1], underCatalog0[2] };

            // 检查子节点中是否包含关键字，并且数量符合总数量>=num1同时<=num2的要求
            int num1 = 1;
            int num2 = 11;
            string errstr = $"第{FormatInfo.printOutLineKeyword[0]}应包含{string.Join("、", underCatalog0)},详见8-2-1应答人资格文件";

            int num = 0;
            // Each keyword counts at most once however many children contain it, so num runs from
            // 0 to the eight entries of underCatalog0.
            foreach (string keyword in underCatalog0)
            {
                foreach(OutlineNode childNode in node0.Children)
                {
                    if (childNode.Text.Contains(keyword))
                    {
                        needKeywords.Remove(keyword);

                        num++;
                        break; // 找到匹配后就跳出内层循环
                    }
                }
            }

            List<string> tmp = new List<string> { };
            if (num < num1)
            {
                tmp.Add($"数量不足{num1}");
            }
            if (num > num2)
            {
                tmp.Add($"数量超过{num2}");
            }
            if (needKeywords.Count > 0)
            {
                tmp.Add($"第{string.Join("、", needKeywords)}未查找到");
            }
            // Only the first collected message is reported. If no keyword is found, the message is
            // the shortfall against num1 rather than the missing list, and errstr gives the full
            // expected list.
            if (tmp.Count > 0)
            {
                errors.Add(new OutlineError()
                {
                    ErrorType = "总体结构不足",
                    Message = tmp[0],
                    Details = errstr
                });
            }

        }

        #endregion
    }
}
