/*
 * Two plain data holders whose properties only read and write private fields, with no validation,
 * conversion or shared state. The empty constructors set nothing, so every string starts as null
 * and the numeric fields start at zero. Callers fill an object field by field and read the values
 * back unchanged.
 */
using Newtonsoft.Json.Linq;
using System.Windows.Forms;
using AlvorioWinLib.Common;
using System.Data.SQLite;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace CalroVo.Bizlogic.QingBiaoModel
{
    /// <summary>
    /// QingBiao_Data_KzjBj_QdjgFx
    /// </summary>
    public class QingBiao_Data_KzjBj_QdjgFx
    {
        public QingBiao_Data_KzjBj_QdjgFx()
        { }
        #region Model
        private string _xh;
        private string _danweigcname;
        private string _danweigcno;
        private string _zongheunitprice;
        private string _zongheTotalprice;
        private string _showpxl;
        /// <summary>
        /// Pxl is the only numeric value in this class, while ShowPxl is a separate string; nothing
        /// links them, so setting one never updates the other.
        /// </summary>
        private double _pxl;
        public string Xh
        {
            set { _xh = value; }
            get { return _xh; }
        }
        /// <summary>
        /// 单位工程名称
        /// </summary>
        public string DanWeiGCName
        {
            set { _danweigcname = value; }
            get { return _danweigcname; }
        }
        /// <summary>
        /// 单位工程编号
        /// </summary>
        public string DanWeiGcNO
        {
            set { _danweigcno = value; }
            get { return _danweigcno; }
        }
        /// <summary>
        /// 折后含投标下浮率单价
        /// </summary>
        public string ZongHeUnitPrice
        {
            // Prices are stored as text and never parsed, so callers must convert them before
            // doing arithmetic, and empty or non-numeric values are accepted as they are.
            set { _zongheunitprice = value; }
            get { return _zongheunitprice; }
        }
        /// <summary>
        /// 折后含投标下浮率合价
        /// </summary>
        public string ZongHeTotalPrice
        {
            set { _zongheTotalprice = value; }
            get { return _zongheTotalprice; }
        }
        public string ShowPxl
        {
            set { _showpxl = value; }
            get { return _showpxl; }
        }
        public double Pxl
        {
            set { _pxl = value; }
            get { return _pxl; }
        }
        #endregion Model

    }

    public class QingBiao_Data_KzjBj_Glffhx
    {
        /// <summary>
        /// Nothing is set here, so Row_ID starts at 0 and every string property starts as null.
        /// </summary>
        public QingBiao_Data_KzjBj_Glffhx()
        { }
        #region Model
        private long _row_id;
        private string _qingdanno;
        private string _danweigcno;
        private string _qingdanname;
        private string _xiangmutz;
        private string _danweigcname;
        private string _glfhj;
        public long Row_ID
        {
            // Any long is accepted, with no check for uniqueness or sign.
            set { _row_id = value; }
            get { return _row_id; }
        }
        /// <summary>
        /// 清单编号
        /// </summary>
        public string QingDanNO
        {
            set { _qingdanno = value; }
            get { return _qingdanno; }
        }
        /// <summary>
        /// The spelling here is DanWeiGCNO, but the first class uses DanWeiGcNO, so code that
        /// matches properties by name must use each class's exact casing.
        /// </summary>
        public string DanWeiGCNO
        {
            set { _danweigcno = value; }
            get { return _danweigcno; }
        }
        public string QingDanName
        {
            set { _qingdanname = value; }
            get { return _qingdanname; }
        }
        public string XiangMuTZ
        {
            set { _xiangmutz = value; }
            get { return _xiangmutz; }
        }
        public string DanWeiGCName
        {
            set { _danweigcname = value; }
            get { return _danweigcname; }
        }
        public string Glfhj
        {
            // Glfhj is kept as an unformatted string, with no numeric or format check.
            set { _glfhj = value; }
            get { return _glfhj; }
        }
        #endregion Model

    }
}
