namespace CalroVo.Bizlogic.QingBiaoEntity
{
   /// <summary>
   /// This class holds one blank-page finding for a page of a named PDF.
   /// </summary>
   public class BlankPageNewInfo
    {
        /// <summary>
        /// pdf 文件名字
        /// </summary>
        public string PDFName { get; set; }
        /// <summary>
        /// 页码
        /// </summary>
        public int ErrPageNum { get; set; }
        /// <summary>
        /// 是否是页码错误
        /// </summary>
        public string IsErr { get; set; }
    }
}
