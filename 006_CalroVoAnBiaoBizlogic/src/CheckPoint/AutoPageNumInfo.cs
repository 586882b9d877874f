/*
 * Holds an Aspose.Words NumberStyle together with the text of a first paragraph.
 */
using Aspose.Words;


namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    public class AutoPageNumInfo 
    {        
        public Aspose.Words.NumberStyle Style { get; set; }
        public string FirstParagraphText { get; set; }
    }
}
