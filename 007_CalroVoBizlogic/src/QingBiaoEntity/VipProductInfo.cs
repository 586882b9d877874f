/*
 * Carries one product's descriptive strings, area code and optional expiry, with no behavior.
 */
using System;
using System.Collections.Generic;

namespace CalroVo.Bizlogic.QingBiaoEntity
{
    public class VipProductInfo
    {
        public string ProductName { get; set; }

        public string RowGuid { get; set; }

        public string ProductCode { get; set; }

        public string IsUse { get; set; }

        public string AreaCode { get; set; }

        /// <summary>
        /// Nullable, so a missing expiry stays distinct from any real date.
        /// </summary>
        public DateTime? ExpireDate { get; set; }

        public List<string> DQList { get; set; }
    }
}
