/*
 * Loads a Word document with Aspose.Words and picks out the paragraphs that look like chapter or
 * section headings. It prints a text sample for each one and ends by comparing the total count
 * with the distinct count.
 */
using System;
using System.Linq;
using Aspose.Words;

namespace CalroVo.AnBiao.Core.Split
{
    public class WordSplit
    {
        /// <summary>
        /// 使用代码进行拆分Word
        /// </summary>
        public void SplitForDoc(string wordPath,string outputPath)
        {
            var doc = new Aspose.Words.Document(wordPath);

            Console.WriteLine();
            var paragraphsRaw = doc.GetChildNodes(NodeType.Paragraph, true); //获取所有段落

            var paragraphs = paragraphsRaw.Cast<Paragraph>().Where(paragraph =>
            {
                // Null when the paragraph has no list level, or that level has no paragraph style,
                // so the final test rejects it.
                var outline = paragraph.ListFormat.ListLevel?.ParagraphStyle?.OutlineLevel; //获取大纲级别

                var instance = doc.Lists.GetListByListId(paragraph.ListFormat.ListId); //获取段落所属列表
                
                var txt = paragraph.GetText().Trim();
                
                if (paragraph.Runs.Count==0||paragraph.Runs[0]==null)return false;
                
                //排除溢出和结束符节点
                if (paragraph.GetText().StartsWith("\f") && paragraph.GetText().TrimEnd('\f', '\r', '\a', '\v', '\n') == "")
                    return false;
                
                if(paragraph.GetText().Contains("\f"))
                {
                    Console.WriteLine("候选标题行:"+paragraph.Range.GetText().TrimEnd('\f', '\r', '\a', '\v', '\n'));
                }
               

                // Outline level 9 is body text in Aspose's OutlineLevel. Because && binds tighter
                // than ||, text containing 章 or 节 qualifies only when it is longer than one
                // character.
                return outline != null && (int)outline.Value != 9 && (int)outline.Value >= 0 && //必须在大纲内
                       (instance == null) && 
                       //存在分段（章、节、一级标题/、二级标题）
                       (txt.Contains("章") && txt.Length > 1 || txt.Contains("节") && txt.Length > 1 ||
                        paragraph.ListFormat.ListString != null && paragraph.ListFormat.ListString.EndsWith("."));
            }).ToList();
            for (var i = 0; i < paragraphs.Count; i++)
            {
                var thisParagraph = paragraphs[i];

                try
                {
                    Console.WriteLine("节点");
                    // Substring throws for text shorter than 10 characters. The empty catch then
                    // drops the sample, so only the node label prints.
                    Console.WriteLine("-提取文本" + thisParagraph.GetText().Substring(0, 10));
                }
                catch (Exception e)
                {
                    
                }
            }
            // Distinct compares Paragraph references, so the two numbers differ only if one
            // paragraph was selected twice.
            Console.WriteLine("\n应该拆分的节点数量" + paragraphs.Count + "==" + paragraphs.Distinct().Count() + "\n");
        }
    }
}
