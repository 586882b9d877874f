/*
 * Declares an empty utility class whose only member is a parameterless constructor.
 */
namespace CalroVo.AnBiao.Bizlogic
{
    public class CommonUtil
    {
        public CommonUtil() {
        }
    }
}
