namespace CalroVo.AnBiao.Bizlogic
{
    public class ParseValueInfo
    {
        /// <summary>
        /// 是否带小数
        /// </summary>
        public bool IsHashasDecimal { get; set; }
        /// <summary>
        /// 小数值
        /// </summary>
        public double DecimalValue { get; set; }
        /// <summary>
        /// 小数位数
        /// </summary>
        public int DecimalPlaces { get; set; }

        /// <summary>
        /// Defaults mean no decimal part: IsHashasDecimal is false, and DecimalValue and
        /// DecimalPlaces are 0 until set.
        /// </summary>
        public  ParseValueInfo() {
        }
    }
}
