namespace CalroVo.AnBiao.Utils
{
    /// <summary>
    /// 段落格式检查项（段落与其格式检查结果的对应）
    /// </summary>
    public class ParaFormatCheckModel
    {
    }
}
