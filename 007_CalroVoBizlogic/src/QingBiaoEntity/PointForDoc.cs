/*
 * Groups a set of document names with a class name and check value.
 */
namespace CalroVo.Bizlogic.QingBiaoEntity
{
   public class PointForDoc
    {
        public string[] docNameGroup { get; set; }
        public string className { get; set; }
        public string checkValue { get; set; }
    }
}
