namespace DataBaseInterFace
{
    /// <summary>
    /// PDF封面参数
    /// </summary>
    public class PDFParamater
    {
        /// <summary>
        /// 附加的PDF
        /// </summary>
        public string[] ArrOtherPdfPath;
        /// <summary>
        /// 报告书PDF
        /// </summary>
        public string pdfReport;
        /// <summary>
        /// 设明说PDF
        /// </summary>
        public string smPdfPath;
        /// <summary>
        /// 封面PDF
        /// </summary>
        public string coverPdfPath;
        /// <summary>
        /// 工程类型
        /// </summary>
        public string ProjectType;
        /// <summary>
        /// 表段
        /// </summary>
        public string BiaoDuanType;
        /// <summary>
        /// 调查区划
        /// </summary>
        public string DQInfo;

        public string FileType;
        /// <summary>
        /// 输出地址
        /// </summary>
        public string outPath;

        public bool needZhdjfx;
    }
}
