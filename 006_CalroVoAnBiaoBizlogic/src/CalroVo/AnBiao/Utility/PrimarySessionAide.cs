namespace CalroVo.AnBiao.Utility
{
    /// <summary>
    /// 本程序集的定位类型：数据库驱动等库放在定义它的程序集旁边
    /// </summary>
    public static class PrimarySessionAide
    {
    }
}
