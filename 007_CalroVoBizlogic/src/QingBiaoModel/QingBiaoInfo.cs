namespace CalroVo.Bizlogic.QingBiaoModel
{
    /// <summary>
    /// 清标信息（缓存在 Cache/QingBiaoCache.txt）
    /// </summary>
    public class QingBiaoInfo
    {
    }
}
