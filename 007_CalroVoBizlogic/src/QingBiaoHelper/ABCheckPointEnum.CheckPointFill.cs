/*
 * Turns a check-point node's code into the text to fill into that node by reading one entry from a
 * caller-supplied dictionary whose keys are Chinese field labels. The caller passes the node and
 * the dictionary. The method switches on node.nodecode, reads at most one key, and returns that
 * value. Only z01 and t01 look at shared state, GlobalQingBiao.gPro.DWName, before reading the
 * dictionary. If the chosen value is empty or null, the literal "省（区、市）" is returned instead, so a
 * call that does not throw always yields a non-empty string.
 */
using CalroVo.Bizlogic.QingBiaoModel;
using System.Collections.Generic;

namespace CalroVo.Bizlogic.QingBiaoHelper
{
    #region a标段b检查点枚举类 2013/11/20
    public partial class ABCheckPointEnum
    {
        #region 检查点枚举填充

        /// <summary>
        /// 检查点枚举填充
        /// </summary>
        /// <param name="node"></param>
        /// <param name="resultFDic"></param>
        public static string InitFormatInfo(Nodes node,Dictionary<string, string> resultFDic)
        {
            // Starts empty so that every branch that only breaks, and the default branch, end up
            // at the placeholder substitution after the switch.
            string strresult = "";
            // The string switch matches the whole code exactly and is case-sensitive, so "Z01" or
            // "z1" goes to default. A null nodecode also goes to default, but a null node throws
            // here because nodecode is read first.
            switch (node.nodecode)
            {
                #region 投标须知z01,z02,z13,z14,z15,z16,z17,z18
                case "z01":
                    // When DWName is null or empty, the placeholder is returned without reading
                    // the dictionary, so the "省（区、市）" key only has to exist when DWName has a
                    // value.
                    if (string.IsNullOrEmpty(GlobalQingBiao.gPro.DWName))
                        strresult = "省（区、市）";
                    else
                        strresult = resultFDic["省（区、市）"];
                    break;
                // t01 repeats the z01 logic line for line, so a change to one of them should be
                // made to the other as well.
                case "t01":

                    if (string.IsNullOrEmpty(GlobalQingBiao.gPro.DWName))
                        strresult = "省（区、市）";
                    else
                        strresult = resultFDic["省（区、市）"];
                    break;
                case "z02":
                    // z02 assigns nothing, so it returns "省（区、市）" whatever the dictionary holds.
                    // The same is true of every case below that only breaks.
                    break;
                case "z13"://4.标书费、服务费的缴纳方式：
                    strresult = resultFDic["标书费、服务费的缴纳方式"];
                    break;
                case "z14"://4.缴纳电子标书费、服务费的开户银行：
                    strresult = resultFDic["缴纳电子标书费、服务费的开户银行"];
                    break;
                case "z15"://5.2 投标人的签收时间要求为：工作时间的XX点-XX点
                    strresult = resultFDic["投标人的签收时间要求为"];
                    break;
                // z16 reads the same key as z15, so both nodes show the same text.
                case "z16":
                    strresult = resultFDic["投标人的签收时间要求为"];
                    break;
                case "z17":// 5.4 有纸质标书的，投标人的签收柜台：
                    strresult = resultFDic["签收柜台"];
                    break;
                case "z18"://有纸质标书的，投标人的签收地点：
                    strresult = resultFDic["签收地点"];
                    break;
                #endregion

                #region  "投标人须知前附表c02，c06,z19,z20,t19,t02,t06
                case "c02":
                    // The key "投标人的签到时间要求" is also read by t02. d23 reads "投标人的签到时间", a different
                    // key without the final two characters.
                    strresult = resultFDic["投标人的签到时间要求"];
                    break;
                case "c06":
                    // "开标时间" is shared by c06, t06 and d07.
                    strresult = resultFDic["开标时间"];
                    break;
                case "z19":
                    break;
                case "t19":
                    break;
                case "z20":
                    // z20 and d20 read the same key for the number of original and copy bid
                    // documents.
                    strresult = resultFDic["投标文件正副本数"];
                    break;
                case "t02":

                    strresult = resultFDic["投标人的签到时间要求"];
                    break;
                case "t06":
                    strresult = resultFDic["开标时间"];
                    break;
                #endregion

                #region 评标办法及自由格式z10,z11,z12,z21,z22,z23,z24,z26,z32,z36,z37,z38,z40,z42,z43,z44,z47,t10,t12,t24,t26,t32,t37,t38,t40,t42,t43,t44,t47,s6,t6,t1
                case "z10":
                    // "有效期" is read by z10, t1, t10 and d10, so all four nodes show one value.
                    strresult = resultFDic["有效期"];
                    break;
                case "z11":
                    // "投标保证金" is shared by z11, t11 and d12.
                    strresult = resultFDic["投标保证金"];
                    break;
                case "z12":
                    break;
                case "z21":
                    break;
                case "z22":
                case "z23":
                // z22, z23 and z24 are stacked labels that share this empty branch, so all three
                // return the placeholder.
                case "z24":// 暂定履约担保额度：（响应人民政府每年下发的通知中的履约保证金额度）
                    break;
                case "z26":
                    // "供货安装服务期" is read by z26, t24, t26 and d36.
                    strresult = resultFDic["供货安装服务期"];
                    break;
                case "z32":// 第四条  投标报价（1、供货时间根据招标人需求填写。）
                    break;
                case "z36":
                    // "招标人的歧义解释权" is read by z36, t37, d01 and d42.
                    strresult = resultFDic["招标人的歧义解释权"];
                    break;
                case "z37":
                    strresult = resultFDic["招标人的言判权"];
                    break;
                case "z38":
                    strresult = resultFDic["评标方法"];
                    break;
                case "z40":
                    strresult = resultFDic["合同份数"];
                    break;
                case "z42":
                    strresult = resultFDic["中标通知书发放时间要求"];
                    break;
                case "z43":
                    break;
                case "z44":
                    break;
                case "z47":
                    break;
                case "s6":
                    break;
                case "t6":
                    break;
                case "t1":
                // t1 has no body of its own and falls into the t10 label group, so both codes read
                // "有效期".
                case "t10":
                    strresult = resultFDic["有效期"];
                    break;
                case "t11":
                    strresult = resultFDic["投标保证金"];
                    break;
                case "t12":
                    break;
                case "t24":
                // t24 and t26 are stacked labels that share the "供货安装服务期" lookup.
                case "t26":
                    strresult = resultFDic["供货安装服务期"];
                    break;
                case "t32":// 第四条  投标报价（1、供货时间根据招标人需求填写。）
                    break;
                // t36 returns the placeholder, while z36 reads a key. From here on, each t code
                // reads the key of the z code one number lower: t37 matches z36, t38 matches z37,
                // t40 matches z38, t42 matches z40 and t43 matches z42.
                case "t36":
                    break;
                case "t37":
                    strresult = resultFDic["招标人的歧义解释权"];
                    break;
                case "t38":
                    strresult = resultFDic["招标人的言判权"];
                    break;
                case "t40":
                    strresult = resultFDic["评标方法"];
                    break;
                case "t42":
                    strresult = resultFDic["合同份数"];
                    break;
                case "t43":
                    strresult = resultFDic["中标通知书发放时间要求"];
                    break;
                case "t44":
                    break;
                case "t47":
                    break;
                #endregion

                #region "投资人须知正文d01,d03,d04,d05,d07,d10,d12,d14,d16,d17,d18,d19,d20,d21,d22,d23,d24,d25,d27,d28,d29,d30,d31,d32,d33,d34,d35,d36,d37,d38,d39,d40,d41,d42,d43,d44,d45,d46,d47,d48,d49,d50,d51,d52,d53,d54,d55,d56,d57,d58,d59,d60,d61,d62,d63,d64,d65,d66,d67,d68,d69,d70,d71,d72,d74,d75,d76,d77
                case "d01":
                    // Although this key is shared with z36, t37 and d42, each d code is matched
                    // separately, so changing the key here affects d01 only.
                    strresult = resultFDic["招标人的歧义解释权"];
                    break;
                case "d03":
                    strresult = resultFDic["招标人的言判权"];
                    break;
                case "d04":
                    // "联系人" is read only by d04.
                    strresult = resultFDic["联系人"];
                    break;
                case "d05":

                    // "代理身份证名称" is read only by d05.
                    strresult = resultFDic["代理身份证名称"];
                    break;
                case "d07":

                    strresult = resultFDic["开标时间"];
                    break;
                case "d10":

                    strresult = resultFDic["有效期"];
                    break;
                case "d12":
                    strresult = resultFDic["投标保证金"];
                    break;
                case "d14":
                    break;
                case "d16":
                    break;
                case "d17":
                    break;
                case "d18":
                    break;
                case "d19":
                    //例如：开户银行：中国建设银行股份有限公司XX省分行：户名： 账号： 大额行号： 联系人： 电话：
                    break;
                case "d20":
                    strresult = resultFDic["投标文件正副本数"];
                    break;
                case "d21":
                    // d21 and d22 read two keys that no other code uses.
                    strresult = resultFDic["投标文件的密封标志"];
                    break;
                case "d22":
                    strresult = resultFDic["招标人拒收文件的情况"];
                    break;
                case "d23":
                    strresult = resultFDic["投标人的签到时间"];
                    break;
                case "d24":
                    break;
                case "d25":
                    break;
                case "d26":
                    //例如：开户银行：中国建设银行股份有限公司XX省分行：户名： 账号： 大额行号：
                    break;
                case "d27":
                    break;
                case "d28":
                    //例如：开户银行：中国建设银行股份有限公司XX省分行：户名： 账号： 大额行号：
                    break;
                case "d29":
                    // "投标人信息确认时间" is read only by d29.
                    strresult = resultFDic["投标人信息确认时间"];
                    break;
                case "d30":
                    break;
                case "d31":
                    break;
                case "d32":
                    break;
                case "d33":
                    break;
                case "d34":
                    break;
                case "d35":
                    break;
                case "d36":
                    strresult = resultFDic["供货安装服务期"];
                    break;
                case "d37":
                    // d37 and d38 read the same key, "暂定履约担保额度", so both nodes show the same
                    // amount.
                    strresult = resultFDic["暂定履约担保额度"];
                    break;
                case "d38":
                    strresult = resultFDic["暂定履约担保额度"];
                    break;
                case "d39":
                    // d39 and d40 read two separate keys, "付款条件" and "履约保证金返还的期限要求", that no other
                    // code uses.
                    strresult = resultFDic["付款条件"];
                    break;
                case "d40":
                    strresult = resultFDic["履约保证金返还的期限要求"];
                    break;
                case "d41":
                    // "醒目标志的正副标区分" is read only by d41.
                    strresult = resultFDic["醒目标志的正副标区分"];
                    break;
                case "d42":
                    strresult = resultFDic["招标人的歧义解释权"];
                    break;
                case "d43":
                    break;
                case "d44":
                    break;
                case "d45":
                    break;
                case "d46":
                    break;
                case "d47":
                    break;
                case "d48":
                    //（以下空格由招标人自行确定并填写）1.1    交货时间：XX
                    break;
                case "d49":
                    //1.       价格构成和计价因素：XX
                    break;
                case "d50":
                    //2.       采用单一的子目报价在全部供应范围内只能有一个报价：XX
                    break;
                case "d51":
                    break;
                case "d52":
                    break;
                case "d53":
                    break;
                case "d54":
                    //3.       单价的有效位数：XX2 位
                    break;
                case "d55":
                    //6.       单价的四舍五入：XX不作调整
                    break;
                case "d56":
                    break;
                case "d57":
                    break;
                case "d58":
                    break;
                case "d59":
                    //7.       投标人的投标报价应包含招标人要求的所有供应费用，招标文件应在投标人递交投标文件截止时间前16 天前指定网站（以招标人、代理公司与电子交易平台公司协商确定一个指定网站）发布招标文件的澄清或变更。澄清或变更提交的时间 XX至招标文件要求提交投标文件截止时间前 3 天。（以提交两个或两轮澄清或变更文件为宜，时间频率自定。）
                    break;
                case "d60":
                    break;
                case "d61":
                    break;
                case "d62":
                    //1.       本次开标共XX个信封（由招标人自行确定，国外开标不需披露）
                    strresult = resultFDic["开标信封个数"];
                    break;
                case "d63":
                    break;
                case "d64":
                    //3.       招标人拒收情况：XX
                    break;
                case "d65":
                    //是否符合EPP9.2规定的“形式合格性”，按照电子标报价软件校验的规定进行自动校验。
                    break;
                case "d66":
                    break;
                case "d67":
                    break;
                case "d68":
                    break;
                case "d69":
                    break;
                case "d70":
                    //3．         业主代表的信息XX招标人、代理公司、专家、监督、和交易中心交易人员姓名、估价结果、A、B、C范围内的权重（废标、低于10%的报价、相同价的报价由系统来做）
                    break;
                case "d71":
                    break;
                case "d72":
                    break;
                case "d73":
                    break;
                case "d74":
                    break;
                case "d75":
                    break;
                case "d76":
                    break;
                case "d77":
                    break;
                #endregion

                #region "投资人须知验证d78,d78A,d78B,d78C,d78D,d79,d79A,d79B,d79C,d79D,d80,d80A,d80B,d80C,d80D,d83,d86,d87,d88,d90,d91,d92,d93,d94,d98,d99,d99A
                case "d78":
                    //（1）投标人的企业法定代表人的合法存在声明
                    strresult = resultFDic["被授权人职务"];
                    break;
                case "d78A":
                    //（1）偏离情况表
                    break;
                case "d78B":
                    //（2）项目经理承诺书 
                    break;
                case "d78C":
                    //（3）投标人认为需要加以说明的其他内容
                    break;
                case "d78D":
                    //（4）投标人基本情况表
                    strresult = resultFDic["企业资质等级"];
                    break;
                case "d79":
                    //（1）投标人的企业法定代表人的合法存在声明
                    strresult = resultFDic["被授权人职务"];
                    break;
                case "d79A":
                    //（2）法定代表人证明书和法定代表人授权委托书
                    break;
                case "d79B":
                    //（3）偏离情况表
                    break;
                case "d79C":
                    break;
                case "d79D":
                    //（5）企业资质等级证书
                    break;
                case "d80":
                    //1）投标人的企业法定代表人的合法存在声明
                    strresult = resultFDic["被授权人职务"];
                    break;
                case "d80A":
                    //（2）偏离情况表
                    break;
                case "d80B":
                    //（3）项目经理承诺书 
                    break;
                case "d80C":
                    //（4）投标人认为需要加以说明的其他内容
                    break;
                case "d80D":
                    //（5）企业资质等级证书
                    break;
                case "d83":
                    break;
                case "d86":
                    break;
                case "d87":
                    break;
                case "d88":
                    break;
                case "d90":
                    {
                        // The braces only mark a block and add no scope that matters. d90 and d94
                        // both read "专家论证时间".
                        strresult = resultFDic["专家论证时间"];


                    }
                    break;
                case "d91":
                    break;
                case "d92":
                    break;
                case "d93":
                    break;
                case "d94":
                    {
                        //专家论证时间，是指组建评标委员会时，供专家给项目进行论证的时间，这个时间让客户自行填写。
                        strresult = resultFDic["专家论证时间"];

                    }
                    break;
                case "d98":
                    break;
                case "d99":
                    break;
                case "d99A":
                    break;

                #endregion

                #region "投资人须知资格审查d100,d117,d118,d119,d120,d121,d122,d123,d124,d125,d126,d127",d128",d129",d130",d131",d132",d133",d134",d135"
                case "d100":
                    //第三部分      投标文件格式 （一） 投标人须知
                    strresult = resultFDic["招标人的名称"];
                    break;
                case "d117":
                    strresult = resultFDic["项目名称"];
                    break;
                case "d118":
                    break;
                case "d119":
                    // "履约保证金收取" is read only by d119, and "资格审查" only by d128.
                    strresult = resultFDic["履约保证金收取"];
                    break;
                case "d120":
                    break;
                case "d121":
                    break;
                case "d122":
                    //此包投标保证金为xx元。
                    break;
                case "d123":
                    break;
                case "d124":
                    break;
                case "d125":
                    break;
                case "d126":
                    break;
                case "d127":
                    break;
                case "d128":
                    strresult = resultFDic["资格审查"];
                    break;
                case "d129":
                    break;
                case "d130":
                    break;
                case "d131":
                    break;
                // d131A is a separate case from d131, because matching is on the full string and a
                // suffix makes a different code.
                case "d131A":
                    break;
                case "d132":
                    break;
                case "d133":
                    break;
                case "d134":
                    break;
                case "d135":
                    break;
                #endregion
                #region 打分明细项t101,t102,t103,t104,t105,t106,t107,t108,t109,t115,t121,t122,t123
                case "t101":
                    // The scoring codes read six keys in total. "商务偏差%" is read by t101, t102,
                    // t122 and t123. "技术偏差%" is read by t103, t104, t115 and t121. "价格偏差%" is read
                    // by t105 and t106. The "%" is part of each key.
                    strresult = resultFDic["商务偏差%"];
                    break;
                case "t102":
                    strresult = resultFDic["商务偏差%"];
                    break;
                case "t103":
                    strresult = resultFDic["技术偏差%"];
                    break;
                case "t104":
                    strresult = resultFDic["技术偏差%"];
                    break;
                case "t105":
                    strresult = resultFDic["价格偏差%"];
                    break;
                case "t106":
                    strresult = resultFDic["价格偏差%"];
                    break;
                case "t107":
                    // t107, t108 and t109 each read their own key and share it with no other code.
                    strresult = resultFDic["废标偏差"];
                    break;
                case "t108":
                    strresult = resultFDic["低于10%偏差"];
                    break;
                case "t109":
                    strresult = resultFDic["高于等于10%偏差"];
                    break;
                case "t115":
                    strresult = resultFDic["技术偏差%"];
                    break;
                case "t121":
                    strresult = resultFDic["技术偏差%"];
                    break;
                case "t122":
                    strresult = resultFDic["商务偏差%"];
                    break;
                case "t123":
                    strresult = resultFDic["商务偏差%"];
                    break;
                #endregion
                #region 报价单las1-las9
                case "t124":
                    // The key "（1）" uses full-width parentheses, so a key written with ASCII
                    // parentheses is not found and throws.
                    strresult = resultFDic["（1）"];
                    break;
                case "t125":
                    // t125 to t129 each read a different quote-sheet field. "进口/非进口" contains a
                    // slash that must match exactly.
                    strresult = resultFDic["生产厂家"];
                    break;
                case "t126":
                    strresult = resultFDic["剂型"];
                    break;
                case "t127":
                    strresult = resultFDic["组方"];
                    break;
                case "t128":
                    strresult = resultFDic["报价"];
                    break;
                case "t129":
                    strresult = resultFDic["进口/非进口"];
                    break;
                case "las1":
                    // las1 to las9 read nine different keys, one for each quote-sheet column, from
                    // "设备名称" to "备注".
                    strresult = resultFDic["设备名称"];
                    break;
                case "las2":
                    strresult = resultFDic["品牌"];
                    break;
                case "las3":
                    strresult = resultFDic["规格型号"];
                    break;
                case "las4":
                    strresult = resultFDic["材质"];
                    break;
                case "las5":
                    strresult = resultFDic["数量"];
                    break;
                case "las6":
                    strresult = resultFDic["单位"];
                    break;
                case "las7":
                    strresult = resultFDic["单价"];
                    break;
                case "las8":
                    strresult = resultFDic["总计"];
                    break;
                case "las9":
                    strresult = resultFDic["备注"];
                    break;
                #endregion
                // Codes matched by no case, such as t13 or d02, reach this branch and return the
                // placeholder.
                default:
                    break;
            }
            // This check catches both a branch that assigned nothing and a dictionary value that
            // is null or empty, so neither can reach the caller.
            if (string.IsNullOrEmpty(strresult))
                strresult = "省（区、市）";
            // The result is the dictionary value unchanged, with no trimming or formatting, or
            // else the placeholder literal.
            return strresult;
        }
        #endregion

    }
    #endregion
}
