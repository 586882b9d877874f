using System.Globalization;
using CalroVo.AnBiao.Service;

namespace CalroVo.AnBiao.Bizlogic
{
    /// <summary>
    /// 带设置的检查点（比较方式、取值、单位）共用的成员
    /// </summary>
    public partial class CheckBase
    {
        /// <summary>
        /// 当前检查对象
        /// </summary>
        public object obj { get; set; }

        /// <summary>
        /// 模板取值所在的表
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// 模板中的标记位置
        /// </summary>
        public string MarkPosition { get; set; }

        /// <summary>
        /// 模板名称
        /// </summary>
        public string MarkName { get; set; }

        /// <summary>
        /// 取值的单位
        /// </summary>
        public string Unit { get; set; } = "磅";

        /// <summary>
        /// 设置中所选的单位
        /// </summary>
        public string UnitSetting { get; set; } = "磅";

        /// <summary>
        /// 设置中输入的取值
        /// </summary>
        public string CheckValue { get; set; } = "";

        /// <summary>
        /// 设置的取值与是否为有效数字
        /// </summary>
        public (string Val, bool check) TextBoxCheckVal()
        {
            double number;
            bool valid = double.TryParse(CheckValue, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
            return (CheckValue, valid);
        }

        /// <summary>
        /// 所检查的属性（检查点名称，没有时为类名）
        /// </summary>
        public string GetCheckProperty()
        {
            return string.IsNullOrEmpty(CheckName) ? GetType().Name : CheckName;
        }

        /// <summary>
        /// 按检查方式取检查说明
        /// </summary>
        public CheckOperation CheckOperate(int checkMode)
        {
            return new CheckOperation(this, checkMode);
        }
    }

    /// <summary>
    /// 检查点的一种检查方式
    /// </summary>
    public class CheckOperation
    {
        private readonly CheckBase owner;

        /// <summary>
        /// 检查方式（1：最小值/相等，2：镜像）
        /// </summary>
        public int CheckMode { get; }

        public CheckOperation(CheckBase owner, int checkMode)
        {
            this.owner = owner;
            CheckMode = checkMode;
        }

        /// <summary>
        /// 检查说明（检查点的 GetCheckDetail）
        /// </summary>
        public object GetdetailResult()
        {
            return owner.GetCheckDetail(null);
        }
    }
}
