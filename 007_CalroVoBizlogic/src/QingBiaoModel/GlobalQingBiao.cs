using System.Collections.Generic;
using CalroVo.Bizlogic.QingBiaoEntity;

namespace CalroVo.Bizlogic.QingBiaoModel
{
    /// <summary>
    /// 清标全局数据（进程内共享）
    /// </summary>
    public static class GlobalQingBiao
    {
        /// <summary>
        /// 清标项目参数
        /// </summary>
        public static QingBiao_Pro gPro = new QingBiao_Pro();

        /// <summary>
        /// 登录用户
        /// </summary>
        public static TBTool_User gUser = new TBTool_User();

        /// <summary>
        /// 清标过程数据
        /// </summary>
        public static QingBiao_Data gDate = new QingBiao_Data();

        /// <summary>
        /// 本机及缓存信息
        /// </summary>
        public static QingBiao_Info gInfo = new QingBiao_Info();
    }

    /// <summary>
    /// 清标过程数据
    /// </summary>
    public class QingBiao_Data
    {
        /// <summary>
        /// 暗标检查结果
        /// </summary>
        public AnBiaoInfo AnBiaoInfo = new AnBiaoInfo();

        /// <summary>
        /// 控制价比较：投标总价
        /// </summary>
        public List<string> listKzjBj_TbZj = new List<string>();
    }

    /// <summary>
    /// 暗标检查结果
    /// </summary>
    public class AnBiaoInfo
    {
        /// <summary>
        /// 错误个数
        /// </summary>
        public int ErrCnt { get; set; }
    }

    /// <summary>
    /// 本机及缓存信息
    /// </summary>
    public class QingBiao_Info
    {
        /// <summary>
        /// 本机MAC地址
        /// </summary>
        public string Mac { get; set; }

        /// <summary>
        /// 清标信息缓存
        /// </summary>
        public List<QingBiaoInfo> listQingBiaoInfo = new List<QingBiaoInfo>();
    }
}
