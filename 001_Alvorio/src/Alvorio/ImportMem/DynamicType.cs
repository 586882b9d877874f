/*
 * Holds one record with three string properties and an int flag, inheriting from ModelBase; the
 * empty constructor leaves the strings null and the flag 0, while the four-argument one sets all
 * four at once.
 */
namespace Alvorio.ImportMem
{
    using DataBaseInterFace;

    /// <summary>
    /// 通技术交换平台未存入数据库的数据
    /// </summary>
    public class DynamicType : DataBaseInterFace.Model.ModelBase
    {
        /// <summary>
        /// 主建类型
        /// </summary>
        public string Type
        {
            get;
            set;
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Mc
        {
            get;
            set;
        }

        /// <summary>
        /// 层次
        /// </summary>
        public string Lb
        {
            get;
            set;
        }

        /// <summary>
        /// 注册或核发依据，0注册依据，1核发依据
        /// </summary>
        public int WithOrEquals
        {
            get;
            set;
        }

        public DynamicType()
        {
        }
        public DynamicType(string Type, string Mc, string Lb, int WithOrEquals)
        {
            // The parameters share the property names, so "this." is what makes these assignments
            // reach the properties.
            this.Type = Type;
            this.Mc = Mc;
            this.Lb = Lb;
            this.WithOrEquals = WithOrEquals;
        }

    }
}
