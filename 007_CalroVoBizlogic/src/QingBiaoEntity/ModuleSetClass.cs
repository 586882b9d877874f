/*
 * Holds one selectable application entry: its name, Guid, type, checked flag and selection order
 * number.
 */
namespace CalroVo.Bizlogic.QingBiaoEntity
{
    public class ModuleSetClass
    {
        public string ApplicationName { set; get; }
        public string ApplicationGuid { set; get; }
        public string ApplicationType { set; get; }
        public bool IsChecked { set; get; }
        public int SelOrderNum { set; get; }
    }
}
