/*
 * Plain settable data holder: an integer Message plus TaskName, ParamData, LogFilePath and Content
 * strings.
 */
namespace CalroVo.QB.Bizlogic
{
    public class InteraInfo
    {
        public int Message { get; set; }
        public string TaskName { get; set; }
        public string ParamData { get; set; }
        public string LogFilePath { get; set; }
        public string Content { get; set; }
    }
}
