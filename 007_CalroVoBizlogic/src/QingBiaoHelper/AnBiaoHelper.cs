using CalroVo.Bizlogic.QingBiaoModel;

namespace CalroVo.Bizlogic.QingBiaoHelper
{
    /// <summary>
    /// 暗标检查帮助类
    /// </summary>
    public class AnBiaoHelper
    {
        /// <summary>
        /// 获取暗标文件路径
        /// </summary>
        public static ReturnInfo GetAnBiaoFilePath()
        {
            ReturnInfo rInfo = new ReturnInfo();
            rInfo.isSuccess = false;
            rInfo.msg = "没有暗标文件";
            return rInfo;
        }

        /// <summary>
        /// 获取暗标错误个数（写入 GlobalQingBiao.gDate.AnBiaoInfo.ErrCnt）
        /// </summary>
        public static void GetAnBiaoErrCnt()
        {
        }
    }
}
