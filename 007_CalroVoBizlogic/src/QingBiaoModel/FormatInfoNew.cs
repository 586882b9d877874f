/*
 * Plain property classes that form a nested tree: a root holds one format object, which holds a
 * list of sites, each with a name and a list of nodes carrying code, name, value and check fields.
 * NodeValues stands apart as a key, value and unit triple.
 */
using System.Collections.Generic;

namespace CalroVo.Bizlogic.QingBiaoModel
{
    public class FormatInfoNew
    {
        public AnBiaoFormat anbiaoformat { get; set; }
    }
    public class AnBiaoFormat
    {
        public List<Sites> sites { get; set; }
    }
    public class Sites
    {
        public string sitename { get; set; }
        public List<Nodes> nodes { get; set; }
    }
    public class Nodes
    {
        public string nodecode { get; set; }
        public string nodename { get; set; }
        public string nodevalue { get; set; }
        //是否需要人工检查
        public string isrengong { get; set; }
        public string checkresult { get; set; }
        public string WordName { get; set; }

    }

    public class NodeValues
    {
        public string keyname { get; set; }
        public string kvalue { get; set; }
        public string kvunit { get; set; }
    }

}
