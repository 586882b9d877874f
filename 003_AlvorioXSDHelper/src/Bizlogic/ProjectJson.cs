namespace Alvorio.XSDHelper.Bizlogic
{
    /// <summary>
    /// 创建说明：实例化Json对象
    /// </summary>
    public class ProjectJson
    {
        public string QDFilePath { get; set; }         /*请单文件路径*/
        public string QDAreaCode { get; set; }         /*政务编码*/
        /// <summary>
        /// The existing comment gives 0 for Win and 1 for Web, but the property is a string and is
        /// not checked against those values.
        /// </summary>
        public string QDProjectType { get; set; }      /*政务类型 0 Win  or  1 Web*/
        public string QDExtension { get; set; }      /*政务子类型 Win || Web*/
        /// <summary>
        /// This flag controls whether the XSD custom label button is shown.
        /// </summary>
        public bool IsEnabled { get; set; }               /*是否展示XSD定制标签控件的按钮*/
    }
}
