using System.Collections.Generic;

namespace CalroVo.AnBiao.Bizlogic
{
    public class OrderNumCheckCommon
    {
        /// <summary>
        /// Null after construction; assign it before looking up a level's name.
        /// </summary>
        public Dictionary<int, string> LevelNames;

        public OrderNumCheckCommon() {
        }
    }
}
