namespace Alvorio.XSDHelper.Bizlogic
{
    /// <summary>
    /// 创建说明：创建XSD辅助对象
    /// </summary>
    public class XSDInfo
    {
        /// <summary>
        /// This is a private property with no other member that reads it, so its value cannot be
        /// reached from outside the class.
        /// </summary>
        private string xsdcode { get; set; }        /*标识xsd控件唯一code*/
    }
}
