/*
 * Converts centimetres to points by a fixed factor, and writes integers below 1000 in Chinese
 * numerals, building larger values from the Digits table and recursion.
 */
namespace CalroVo.AnBiao.Utils
{
    /// <summary>
    /// 数字与单位换算
    /// </summary>
    public static class NumberUtils
    {
        /// <summary>
        /// Indexed by a single decimal digit, so every lookup below must stay in 0..9.
        /// </summary>
        private static readonly string[] Digits = { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };

        /// <summary>
        /// 厘米换算为磅（1 厘米 = 28.35 磅）
        /// </summary>
        public static double CentiMeter2Pount(double centimeter)
        {
            // For example, 2 cm becomes 56.7 points.
            return centimeter * 28.35;
        }

        /// <summary>
        /// 整数的中文写法，如 12 -> 十二，105 -> 一百零五
        /// </summary>
        public static string IntToCnString(int number)
        {
            if (number < 0)
            {
                return "负" + IntToCnString(-number);
            }
            if (number < 10)
            {
                return Digits[number];
            }
            if (number < 20)
            {
                // Numbers 10..19 drop the leading 一, so 10 gives 十 and 15 gives 十五.
                return "十" + (number % 10 == 0 ? "" : Digits[number % 10]);
            }
            if (number < 100)
            {
                return Digits[number / 10] + "十" + (number % 10 == 0 ? "" : Digits[number % 10]);
            }
            if (number < 1000)
            {
                int rest = number % 100;
                // A remainder below 10 gets 零 (105 gives 一百零五), and 10..19 gets an explicit 一 (115
                // gives 一百一十五).
                return Digits[number / 100] + "百" + (rest == 0 ? "" : (rest < 10 ? "零" + Digits[rest] : (rest < 20 ? "一" : "") + IntToCnString(rest)));
            }
            // Values of 1000 and above fall back to Arabic digits.
            return number.ToString();
        }
    }
}
