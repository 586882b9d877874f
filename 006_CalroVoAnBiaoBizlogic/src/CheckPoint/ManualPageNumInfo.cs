/*
 * Pairs a page-number text string with the text of a first paragraph.
 */
namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    public class ManualPageNumInfo
    {      
        public string PageNumText { get; set; }

        public string FirstParagraphText { get; set; }
    }
}
