using Aspose.Words;
using System;
using System.Collections.Generic;

namespace WordSplitterDemo
{
    /// <summary>
    /// Level1StyleNames and CustomLevel1Detector have no initializer and stay null until assigned.
    /// The three numeric limits default to 0, while header/footer inclusion, logging and verbose
    /// logging all default to true.
    /// </summary>
    public class SplitterOptions
    {/// <summary>
     /// 自定义一级条目样式名称集合（如“一级条目”、“目录 1”）
     /// </summary>
        public List<string> Level1StyleNames { get; set; }

        /// <summary>
        /// 是否包含页眉页脚内容
        /// </summary>
        public bool IncludeHeaderFooter { get; set; } = true;

        /// <summary>
        /// 每步最少包含节点数
        /// </summary>
        public int MinimumNodes { get; set; } = 0;

        /// <summary>
        /// 文件命名时 Heading 最大长度
        /// </summary>
        public int MaxTitleLength { get; set; } = 0;

        /// <summary>
        /// 最大文件名长度（含路径部分）
        /// </summary>
        public int MaxFileNameLength { get; set; } = 0;

        /// <summary>
        /// 自定义一级段落识别函数（优先级最高）
        /// </summary>
        public Func<Paragraph, bool> CustomLevel1Detector { get; set; }
        /// <summary>
        /// 是否输出日志
        /// </summary>
        public bool EnableLogging { get; set; } = true;
        /// <summary>
        /// 是否输出更详细的日志
        /// </summary>
        public bool VerboseLogging { get; set; } = true;
    }
}
