namespace CalroVo.AnBiao.Bizlogic
{
    /// <summary>
    /// 项目配置数据（SqlHelper 的构造参数）
    /// </summary>
    public class ProjectJson
    {
    }
}
