namespace CalroVo.AnBiao.Extends.Aspose
{
    /// <summary>
    /// 段落样式的扩展
    /// </summary>
    public static class StyleExtends
    {
        /// <summary>
        /// 缩进单位
        /// </summary>
        public enum IndentUnit
        {
            /// <summary>
            /// 字符
            /// </summary>
            Character,
            /// <summary>
            /// 厘米
            /// </summary>
            Centimeter,
            /// <summary>
            /// 磅
            /// </summary>
            Point
        }
    }
}
