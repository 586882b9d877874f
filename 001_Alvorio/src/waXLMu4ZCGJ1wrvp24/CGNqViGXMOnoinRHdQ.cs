using System.Collections.Generic;
using DataBaseInterFace.Model;

namespace waXLMu4ZCGJ1wrvp24
{
    /// <summary>
    /// Holds a name with its dictionary, data and import config; instances are pushed on the
    /// importer's stack.
    /// </summary>
    class CGNqViGXMOnoinRHdQ
    {
        public string O5jk7Sjn39;

        public Dictionary<string, string> hBakA2h329;

        public IDicData AnrkxtChU4;

        public ConfigData_Import Lr7kIwl9sm ;

        public CGNqViGXMOnoinRHdQ(string name)
        {
            O5jk7Sjn39 = name;
        }
    }
}
