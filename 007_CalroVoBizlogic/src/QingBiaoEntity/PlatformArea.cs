/*
 * Pairs an area code with its name; it carries data only.
 */
namespace CalroVo.Bizlogic.QingBiaoEntity
{
    public class PlatformArea
    {
        //地市Code
        public string AreaCode { set; get; }
        //地市名称
        public string AreaName { set; get; }
    }
}
