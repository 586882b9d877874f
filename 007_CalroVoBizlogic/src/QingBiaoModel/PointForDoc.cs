/*
 * Holds document names together with a class name and check value.
 */
namespace CalroVo.Bizlogic.QingBiaoModel
{
    public class PointForDoc
    {
        public string[] docNameGroup { get; set; }
        public string className { get; set; }
        public string checkValue { get; set; }
    }
}
