// The import format (the data file's layout and the tables it fills) is not in this source:
// ImportAll only checks that its file exists and logs the call.
using System.IO;
using CalroVo.ZTBIntelligentEvaluation.Common;

namespace CalroVo.Bizlogic.QingBiaoBizlogic
{
    /// <summary>
    /// 清标数据导入
    /// </summary>
    public class ImportExcel
    {
        /// <summary>
        /// 导入全部数据
        /// </summary>
        /// <param name="filePath">导入数据文件</param>
        /// <param name="importType">导入方式</param>
        public void ImportAll(string filePath, int importType)
        {
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException("导入数据文件不存在", filePath);
            }
            Log.Write2LogFiles("导入数据：" + filePath + "，导入方式" + importType);
        }
    }
}
