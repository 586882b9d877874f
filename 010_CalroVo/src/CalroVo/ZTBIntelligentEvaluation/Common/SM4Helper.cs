/*
 * Holds one shared SM4 helper. Init builds the SM4Utils from Mac's key and vector and must be
 * called before sm4 is used.
 */
using BrasaVo.Util;

namespace CalroVo.ZTBIntelligentEvaluation.Common
{
    /// <summary>
    /// 国密SM4加解密（单例），密钥与向量取自 Mac
    /// </summary>
    public class SM4Helper
    {
        public static readonly SM4Helper Instance = new SM4Helper();

        private SM4Utils sm4;

        private SM4Helper()
        {
        }

        /// <summary>
        /// 初始化SM4加解密环境
        /// </summary>
        public void Init()
        {
            sm4 = new SM4Utils(Mac.SM4_SECRETKEY, Mac.SM4_IV, true);
        }
    }
}
