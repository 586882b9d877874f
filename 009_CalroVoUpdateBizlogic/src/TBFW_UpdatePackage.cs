using System;
using System.Runtime.Serialization;

namespace CalroVo.Update.Bizlogic
{

    /// <summary>
    /// The empty namespace puts elements in no XML namespace. The update service must use the same
    /// contract namespace, or members will not match on deserialization.
    /// </summary>
    [DataContract(Namespace = "")]
    [Serializable]
    public class TBFW_UpdatePackage
    {

        /// <summary>
        /// Order fixes the element sequence on the wire. Renumbering or inserting members changes
        /// that sequence for every peer that reads this contract.
        /// </summary>
        [DataMember(Order = 1)]
        public string BelongXiaQuCode;


        [DataMember(Order = 2)]
        public string OperateUserName;

        /// <summary>
        /// 操作时间
        /// </summary>
        [DataMember(Order = 3)]
        public DateTime? OperateDate;

        /// <summary>
        /// This field is a non-nullable int, so when it is absent it deserializes as 0 rather than
        /// null.
        /// </summary>
        [DataMember(Order = 4)]
        public int Row_ID;

        /// <summary>
        /// 年份标记
        /// </summary>
        [DataMember(Order = 5)]
        public string YearFlag;

        /// <summary>
        /// 行标识
        /// </summary>
        [DataMember(Order = 6)]
        public string RowGuid;

        /// <summary>
        /// 操作人员名
        /// </summary>
        [DataMember(Order = 7)]
        public string Operator;

        /// <summary>
        /// 文件MD5值
        /// </summary>
        [DataMember(Order = 8)]
        public string MD5;

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember(Order = 9)]
        public string Remark;

        /// <summary>
        /// 是否强制
        /// </summary>
        [DataMember(Order = 10)]
        public string IsImportant;

        /// <summary>
        /// 升级包存储路径
        /// </summary>
        [DataMember(Order = 11)]
        public string Path;

        /// <summary>
        /// 升级包文件大小
        /// </summary>
        [DataMember(Order = 12)]
        public int? Size;

        /// <summary>
        /// 版本号
        /// </summary>
        [DataMember(Order = 13)]
        public string Version;

        /// <summary>
        /// 更新时间
        /// </summary>
        [DataMember(Order = 14)]
        public DateTime? UpdateDate;

        /// <summary>
        /// 升级内容
        /// </summary>
        [DataMember(Order = 15)]
        public string Content;

        /// <summary>
        /// 是否可用
        /// </summary>
        [DataMember(Order = 16)]
        public string IsQiYong;

        /// <summary>
        /// 是否必须
        /// </summary>
        [DataMember(Order = 17)]
        public string IsMust;

        /// <summary>
        /// Shares Order 17 with IsMust. Members with equal Order are serialized alphabetically, so
        /// Url is written after IsMust.
        /// </summary>
        [DataMember(Order = 17)]
        public string Url;
    }
}
