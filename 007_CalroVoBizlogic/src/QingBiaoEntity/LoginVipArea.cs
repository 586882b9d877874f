/*
 * Carries an area name and sub-item code with a non-nullable expiry date, with no behavior.
 */
using System;

namespace CalroVo.Bizlogic.QingBiaoEntity
{
    public class LoginVipArea
    {
        public System.DateTime ExpireDate { get; set; }

        public string AreaName { get; set; }

        public string SubItemCode { get; set; }
    }
}
