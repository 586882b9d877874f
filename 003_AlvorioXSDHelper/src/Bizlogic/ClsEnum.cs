/*
 * Turns the values of four nested enums into text: a region or standard variant into one label or
 * several labels joined by '|', a project type and a section type into their own names, and a file
 * type into a short letter-and-digit code such as D00. Each Get method is static and works the
 * same way: it sets a local string to empty, fills it through a switch and returns it. There is no
 * shared state and no call order to keep. A value without a matching case, including an integer
 * cast to the enum that names no member, yields an empty string rather than null or an exception.
 */
using Alvorio.KF11b.Bizlogic;

namespace Alvorio.XSDHelper.Bizlogic
{
    /// <summary>
    /// Only nests the four enums and their lookup methods and declares no fields or instance
    /// members, so every method is called on the type without creating an object, and the enums are
    /// reached from outside as ClsEnum.地区, ClsEnum.文件类型 and so on.
    /// </summary>
    public class ClsEnum
    {
        #region 枚举
        /// <summary>
        /// Every member carries an explicit number, so the numbers stay fixed if members are moved
        /// or renamed, and a new member needs a number not already taken. The numbering has gaps,
        /// so a cast such as (地区)7 is a legal value whose ToString() is just the digits and which
        /// GetDiQU turns into an empty string. A member added here also needs a matching case in
        /// GetDiQU, or it too comes back empty.
        /// </summary>
        public enum 地区
        {
            /// <summary>
            /// The one negative value. GetDiQU has no case for it, so it yields an empty string,
            /// the same result as an unnamed number.
            /// </summary>
            不校验 = -1,
            /// <summary>
            /// Being 0, this is the value of default(地区) and of any 地区 field never assigned, so
            /// such a field reads as 标准版, and GetDiQU gives it the label list "安徽省标|标准版1.0" rather
            /// than an empty string.
            /// </summary>
            标准版=0,
            江苏省=1,
            辽宁省=2,
            江西省=3,
            海南=4,
            /// <summary>
            /// 4 is followed by 6 here and 6 by 8, which leaves 5 and 7 without a member.
            /// </summary>
            苏州=6,
            瑞安=8,
            绍兴=9,
            广西=10,
            湖南=11,
            内蒙古=12,
            福建=13,
            贵州=14,
            山东=15,
            四川=16,
            湖北=17,
            张家港=18,
            万州=19,
            重庆=20,
            合肥=21,
            平阳=22,
            乐清=23,
            安徽省标=24,
            淳安=25,
            昆山水利=26,
            长兴=27,
            陕西=28,
            全国海关=29,
            河南=30,
            河北=31,
            南京货物=32,
            安吉=33,
            内蒙古省标=34,
            广州=35,
            佛山=36,
            /// <summary>
            /// 36 is followed by 38, which leaves 37 without a member; (地区)37 therefore maps to an
            /// empty string.
            /// </summary>
            呼和浩特 = 38, 
            雨润 = 39, 
            马鞍山 = 40, 
            合肥控制 = 41, 
            青海 = 42,
            e路阳光 = 43,
            新疆 = 44,
            余杭 = 45, 
            临沂控制 = 46, 
            /// <summary>
            /// Several places exist as more than one member, told apart by a suffix (四川, 四川2013,
            /// 四川201330, 四川其他2013, 四川全造价). Each is a separate value with its own case in GetDiQU,
            /// and nothing in this class parses the suffix.
            /// </summary>
            四川2013 = 47, 
            重庆2013 = 48, 
            遵义 = 49,
            吉林 = 50, 
            江西省21 = 51,
            广西2013 = 52, 
            湖北2013 = 53,
            长兴2013 = 54,
            绍兴2013 = 55,
            瑞安2013 = 56,
            平阳2013 = 57,
            乐清2013 = 58,
            河南2013 = 59,
            talvelio = 60,
            宜昌2013=61,
            广东2013=62,
            池州=63,
            浙江2013=64,
            江苏2013=65,
            e路阳光2013=66,
            贵州2013=67,
            安吉2013=68,
            山东20=69,
            苏州2013=70,
            南京货物2013=71,
            海南2013=72,
            吉林11=73,
            江西省30=74,
            杭州2013=75,
            舟山2013=76,
            黄山=77,
            四川201330 = 78,
            湖南2014 = 79, 
            江西水利2015 = 80, 
            余杭2013 = 81, 
            新疆金润 = 82,
            鄂尔多斯 = 83, 
            甘肃2013 = 84, 
            青海2013 = 85, 
            遵义全造价 = 86,
            四川其他2013 = 87,
            福建2016 = 88, 
            安吉201321 = 89, 
            江西省32 = 90,
            江苏31 = 91, 
            合肥11 = 92, 
            广西2016 = 93, 
            苏州31 = 94, 
            陕西2016 = 95, 
            南京货物2016 = 96, 
            原简单交通水利 = 97, 
            江苏30 = 98, 
            /// <summary>
            /// GetDiQU has no case for this member, so passing it in yields an empty string, while
            /// its name does appear as the second label that 江苏30 returns.
            /// </summary>
            模拟错误 = 99,
            淳安2013 = 100, 
            万州10 = 101, 
            神华 = 102, 
            遵义全造价31 = 103, 
            余杭9=104,
            余杭10=105,
            芜湖20=106,
            肇庆=107,
            广东=108,
            山东30=109,
            辽宁全造价=110,
            龙岩=111,
            龙岩2016=112,
            滁州=113,
            丽水=114,
            陕西30=115,
            贵州21=116,
            四川全造价=117,
            新疆13=118,
            宣城=119,
            鄂尔多斯15=120,
            宁夏=121,
            潍坊全造价=122,
            铜陵=123,
            青海12=124,
            锡林郭勒=125,
            广西全造价=126,
            湖南全造价=127,
            山西=128,
            内蒙古20=129,
            新疆14=130,
            河南20=131,
            湖州=132,
            青海省接口10=133,
            山东31=134,
            克州=135,
            zalrotro=136,
            吉林20=137,
            新疆20=138,
            宁夏10=139,
            福建2017 = 140, 	
            黑龙江 = 141,
            遵义40 = 142,		
            贵州22 = 143,		
            守正 = 144, 
            辽宁全造价50 = 145, 
            福建201711 = 146,
            安徽省新定额不公开10 = 147, 	
            江西省33 = 148,		
            赤峰10 = 149, 
            南京货物资审 = 150, 
            重庆321 = 151, 
            新疆131 = 152, 
            新疆141 = 153, 
            新疆自治区40 = 154,
            咸宁11 = 155, 
            福建201712 = 156, 
            宜昌2018 = 157,
            湖北2018 = 158, 
            重庆322 = 159, 
            福建201720 = 160, 
            中国石化国标 = 161, 
            甘肃40 = 162, 
            安徽省接口 = 163,
            赤峰20 = 164, 
            非宜昌湖北省2018 = 165, 
            山西11 = 166, 
            黑龙江30 = 167, 
            四川泸州 = 168,
            肇庆20 = 169, 
            /// <summary>
            /// From here most names join several parts with underscores, and GetDiQU returns each
            /// of these names unchanged as a single label with no '|' list.
            /// </summary>
            河北10 = 170, 
            鄂尔多斯20 = 171,
            甘肃20 = 172, 
            蚌埠 = 173, 
            义乌 = 174,
            包头30 = 175, 
            宜昌水利 = 176,
            新疆自治区20 = 177,
            新疆水利 = 178,
            浙江_省标_水利_V12 = 179, 
            江苏_省标_房建_V32 = 180, 
            江苏_南京_房建_V32 = 181, 
            江苏_苏州_房建_V32 = 182, 
            浙江_省标_房建_V20 = 183, 
            浙江_长兴_房建_V30 = 184,
            浙江_绍兴_房建_V30 = 185, 
            浙江_安吉_房建_V30 = 186, 
            浙江_瑞安_房建_V30 = 187, 
            浙江_淳安_房建_V30 = 188, 
            浙江_乐清_房建_V30 = 189, 
            浙江_平阳_房建_V30 = 190, 
            浙江_余杭_房建_V11 = 191, 
            浙江_余杭_房建_V12 = 192, 
            山东_省标_水利_V20 = 193, 
            新疆_省标_水利_V11 = 194, 
            福建_省标_房建_V201721 = 195, 
            浙江_丽水_房建_V20 = 196, 
            山东_省标_房建_V41 = 197, 
            浙江_义乌_房建_V20 = 198, 
            安徽_黄山_房建_V11 = 199, 
            守正_V32 = 200,
            中国石化货物 = 201,
            守正_V40 = 202,
            吉林_省标_房建_V30 = 203,
            安徽_省标_水利_V20 = 204,
            广东_省标_房建_V20 = 205,
            四川_泸州_地灾_V10 = 206,
            重庆_省标_水利_V11 = 207,
            浙江_嘉兴_房建_V20 = 208,
            重庆_省标_国土_V10 = 209,
            标准版_水利_V30 = 210,
            中国石化物资 = 211,
            湖南_省标_房建_V11 = 212,
            重庆_省标_交通_V31 = 213,
            守正电力 = 214,
            浙江_苍南_水利 = 215,
            江苏_省标_水利_V10 = 216,
            安徽_芜湖_水利_V30 = 217,
            福建_省标_房建_V201722 = 218,
            贵州_省标_房建_V23 = 219,
            广西_省标_房建_V10 = 220,
            安徽_芜湖_公路_V10 = 221,
            青海_省标_房建_V20 = 222,
            山东_省标_房建_V32 = 223,
            河北_省标_房建_V11 = 224,
            山东_省标_房建_新接口 = 225,
            广西_省标_水利_V31 = 226,
            宁夏_省标_水利_V30 = 227,
            肇庆20清标工具用 = 228,
            上海112016 = 229,
            湖南_省标_房建_V12 = 230,
            浙江_淳安_房建_V31 = 231,
            浙江_杭州_房建_18 = 232,
            selralor = 233,
            湖北_省标_房建_V13 = 234,
            湖北_宜昌_房建_V13 = 235,
            湖北_非宜昌_房建_V13 = 236,
            上海_宝华_房建_12 = 237,
            上海_宝华_冶金_10 = 238,
            上海_宝华_房建_32 = 239,
            上海_宝华_房建_112016 = 240,
            江西_省标_交通_V赣30 = 241,
            江西_省标_房建_V34 = 242,
            辽宁_省标_房建_V51 = 243,
            浙江_杭州_水利_V24 = 244,
            浙江_杭州_交通 = 245,
            湖南_省标_交通_V30 = 246,
            宁夏_省标_交通 = 247,
            河北_省标_房建_V20 = 248,
            黑龙江_省标_房建_V40 = 249,
            广西_省标_水利_V32 = 250,
            广西_省标_房建_V11 = 251,
            宁夏_省标_房建_V20 = 252,
            新疆自治区_省标_房建_V21 = 253,
            淳安_省标_房建_V40 = 254,
            吉林_省标_房建_V31 = 255,
            山东_省标_房建_V42 = 256,
            广西_省标_水利_V33 = 257,
            山东_日照_房建_V42 = 258,
            宁夏_省标_水利_V31 = 259,
            贵州_省标_房建_V22 = 260,
            山西_太钢_冶金_V10 = 261,
            广东_深圳_房建_V30 = 262,
            四川_眉山_房建_V30 = 263,
            新疆自治区_省标_房建_V22 = 264,
            河北_省标_房建_V12 = 265,
            河北_省标_房建_V21 = 266,
            江苏_张家港_房建_V32 = 267,
            张家港公共资源 = 268,
            河南_省标_房建_V21 = 269,
            安徽_省标_公路_V11 = 270,
            新疆_伊犁_公路_V31 = 271,
            陕西_省标_房建_V31 = 272,
            安徽_池州_水利 = 273,
            安徽_池州_公路 = 274,
            江苏控制价_省标_房建_V32 = 275,
            广西投标质量管理系统_省标_房建 = 276,
            黑龙江_省标_水利_V30 = 277,
            湖南_省标_房建_V18 = 278,
            山东_省标_水利_V31 = 279,
            浙江_新昌_水利_V24 = 280,
            黑龙江_省标_公路_V10 = 281,
            /// <summary>
            /// Highest value in the enum. A member added after it needs 283 or another unused
            /// number, together with its own case in GetDiQU.
            /// </summary>
            湖南_省标_房建_DE20_V10 = 282
        }

        /// <summary>
        /// Numbering starts at 1, so default(工程类型), which is 0, is not a member, and GetProjectType
        /// returns an empty string for it, as it does for negatives and for any number above 8.
        /// </summary>
        public enum 工程类型
        {
            房屋与市政 = 1,
            交通 = 2,
            水利 = 3,
            政府采购 = 4,
            土地整理 = 5,
            铁路 = 6,
            电力 = 7,
            冶金 = 8
        }
        /// <summary>
        /// Values fall into groups: 1 to 6 for whole files, 11 to 14 and 20 for the 信封 members, 15
        /// to 17 for the 清单 files, 18 and 19 for the two 单价分析 files, and 21 to 23 for files bundled
        /// with their 清单. 0 and 7 to 10 name nothing, and GetFileType maps them to an empty string.
        /// </summary>
        public enum 文件类型
        {
            招标文件 = 1,
            投标文件 = 2,
            最高限价文件 = 3,
            技术标文件 = 4,
            资格预审文件 = 5,
            资格预审申请文件 = 6,
            招标文件信封 = 11,
            答疑文件信封 = 12,
            最高限价信封 = 13,
            投标文件信封 = 14,
            招标清单文件 = 15,
            投标清单文件 = 16,
            最高限价清单文件 = 17,
            清单单价分析文件 = 18,
            定额单价分析文件 = 19,
            资格申请文件信封 = 20,
            /// <summary>
            /// These three stand for the combination of two other members. GetFileType gives each
            /// of them two codes joined into one string, as the cases there show.
            /// </summary>
            招标文件含清单=21,
            最高限价文件含清单=22,
            答疑文件含清单=23,
        }

        /// <summary>
        /// As with 工程类型, numbering starts at 1. GetBiaoDuanType therefore returns an empty string
        /// for 0, for negatives and for any number above 3.
        /// </summary>
        public enum 标段类型
        {
            工程类 = 1, 
            服务类 = 2, 
            货物类 = 3, 
        }
        #endregion
        #region GetType
        /// <summary>
        /// 取得大地区类型
        /// </summary>
        /// <param name="enumType"></param>
        /// <returns></returns>
        public static string GetDiQU(地区 enumType)
        {
            // Starts empty and is only ever set to a string literal, so the method never returns
            // null. Because the switch below has no default branch, any value without a case keeps
            // this empty string, for example 不校验, 模拟错误 or the unnamed (地区)5.
            string strType = "";
            // Maps each region member to the text it is known by. Many results are several labels
            // joined by '|', and the labels often differ from the member name, so a caller cannot
            // rebuild the string from ToString(). The same label can also come back for more than
            // one member, as the cases below show, so the text alone does not always tell the
            // members apart.
            switch (enumType)
            {
                case ClsEnum.地区.标准版:
                    // The first label is 安徽省标, which is also the whole result for the separate
                    // member 安徽省标 near the end of the switch, so both values produce that label.
                    strType = "安徽省标|标准版1.0";
                    break;
                case ClsEnum.地区.江苏省:
                    // The label 江苏 also comes back, as the first entry, for 江苏30, while 江苏2013 and
                    // 江苏31 each get their own single label.
                    strType = "江苏省|江苏";
                    break;
                case ClsEnum.地区.辽宁省:
                    // Lists 辽宁全造价 first, the same text that the member 辽宁全造价 returns on its own.
                    // The labels keep exactly the order written here.
                    strType = "辽宁全造价|辽宁省|辽宁";
                    break;
                case ClsEnum.地区.江苏2013:
                    strType = "江苏2013";
                    break;
                case ClsEnum.地区.江西省:
                    // This list ends with 江西省, a label that 江西水利2015 also returns. Despite its
                    // name, 江西省30 returns the different label 江西30水利.
                    strType = "江西30|江西省30|江西省";
                    break;
                case ClsEnum.地区.海南:
                    strType = "海南省|海南";
                    break;
                case ClsEnum.地区.苏州:
                    // 苏州 and 苏州31 return the same two labels in opposite order: this one gives
                    // "苏州31|苏州", 苏州31 gives "苏州|苏州31", and 苏州2013 has its own single label.
                    strType = "苏州31|苏州";
                    break;
                case ClsEnum.地区.瑞安:
                    strType = "瑞安";
                    break;
                case ClsEnum.地区.绍兴:
                    strType = "绍兴市|绍兴";
                    break;
                case ClsEnum.地区.广西:
                    strType = "广西|广西省";
                    break;
                case ClsEnum.地区.湖南:
                    // Includes 湖南全造价, which is also the sole label of that member, next to 湖南省 and
                    // 湖南.
                    strType = "湖南全造价|湖南省|湖南";
                    break;
                case ClsEnum.地区.内蒙古:
                    strType = "内蒙古|内蒙古自治区";
                    break;
                case ClsEnum.地区.福建:
                    strType = "福建填报|福建";
                    break;
                case ClsEnum.地区.贵州:
                    strType = "贵州全造价|贵州省";
                    break;
                case ClsEnum.地区.山东:
                    // Includes 山东30, the exact text that the member 山东30 returns, while 山东31 and
                    // 山东20 get the different labels 山东省标2013_31 and 山东20.
                    strType = "山东30|山东省标|山东";
                    break;
                case ClsEnum.地区.四川:
                    strType = "四川|四川填报";
                    break;
                case ClsEnum.地区.湖北:
                    strType = "湖北省标|湖北省省标|湖北";
                    break;
                case ClsEnum.地区.四川201330:
                    // Here an underscore is inserted into the member's digits: 四川201330 gives
                    // 四川2013_30, and 安吉201321 further down gives 安吉2013_21 in the same way.
                    strType = "四川2013_30";
                    break;
                case ClsEnum.地区.河南:
                    // Starts with 河南2013, which is also the single label returned for the member
                    // 河南2013, so both values produce it.
                    strType = "河南2013|河南省";
                    break;
                case ClsEnum.地区.张家港:
                    strType = "张家港|张家港2013";
                    break;
                case ClsEnum.地区.万州:
                    strType = "万州|万州2013";
                    break;
                case ClsEnum.地区.重庆:
                    strType = "重庆|重庆市";
                    break;
                case ClsEnum.地区.合肥:
                    strType = "合肥|合肥2013";
                    break;
                case ClsEnum.地区.平阳:
                    strType = "平阳|平阳2013";
                    break;
                case ClsEnum.地区.乐清:
                    strType = "乐清|乐清2013";
                    break;
                case ClsEnum.地区.长兴:
                    strType = "长兴|长兴2013";
                    break;
                case ClsEnum.地区.陕西:
                    strType = "陕西|陕西省";
                    break;
                case ClsEnum.地区.全国海关:
                    strType = "全国海关";
                    break;
                case ClsEnum.地区.河北:
                    // The label 河北10 here is not what the member 河北10 returns, since that member
                    // maps to 河北省新预算2010_10. A label equal to a member name does not mean it
                    // belongs to that member.
                    strType = "河北10|河北省";
                    break;
                case ClsEnum.地区.安吉:
                    // The third label reads 安吉2012_21, while 安吉201321 returns 安吉2013_21. 安吉2013
                    // returns 安吉2013, which also appears here as the second label.
                    strType = "安吉|安吉2013|安吉2012_21";
                    break;
                case ClsEnum.地区.南京货物:
                    // Four labels for one member. The related members 南京货物2013, 南京货物2016 and
                    // 南京货物资审 each return their own name instead.
                    strType = "南京货物|南京|南京2013|南京物资";
                    break;
                case ClsEnum.地区.绍兴2013:
                    strType = "绍兴2013";
                    break;
                case ClsEnum.地区.瑞安2013:
                    strType = "瑞安2013";
                    break;
                case ClsEnum.地区.平阳2013:
                    strType = "平阳2013";
                    break;
                case ClsEnum.地区.乐清2013:
                    strType = "乐清2013";
                    break;
                case ClsEnum.地区.呼和浩特:
                    strType = "呼和浩特";
                    break;
                case ClsEnum.地区.内蒙古省标:
                    strType = "内蒙古省标";
                    break;
                case ClsEnum.地区.e路阳光:
                    strType = "e路阳光珠海|e路阳光";
                    break;
                case ClsEnum.地区.甘肃2013:
                    strType = "甘肃2013";
                    break;
                case ClsEnum.地区.新疆:
                    // Four labels for one member, while the numbered 新疆 members each return a
                    // single label.
                    strType = "新疆|新疆乌|新疆乌鲁木齐|新疆省";
                    break;
                case ClsEnum.地区.雨润:
                    strType = "雨润|雨润模板";
                    break;
                case ClsEnum.地区.马鞍山:
                    strType = "马鞍山";
                    break;
                case ClsEnum.地区.talvelio:
                    strType = "talvelio|中国电信模板";
                    break;
                case ClsEnum.地区.吉林:
                    strType = "吉林|吉林省";
                    break;
                case ClsEnum.地区.广西2013:
                    strType = "广西2013";
                    break;
                case ClsEnum.地区.佛山:
                    strType = "佛山";
                    break;
                case ClsEnum.地区.广东2013:
                    strType = "广东2013";
                    break;
                case ClsEnum.地区.宜昌2013:
                    // This member's labels include 湖北2013 and 湖北2014, and 湖北2013 is also the
                    // single label of the member 湖北2013. 宜昌2018 returns only 宜昌2018.
                    strType = "宜昌|湖北2013|湖北2014";
                    break;
                case ClsEnum.地区.江西水利2015:
                    // Shares the label 江西省 with the member 江西省, so a result containing it does not
                    // name one member.
                    strType = "江西省|江西2015";
                    break;
                case ClsEnum.地区.江西省21:
                    strType = "江西省21";
                    break;
                case ClsEnum.地区.江西省32:
                    // Member suffixes do not carry over directly: 江西省32 gives 江西30_32, and 江西省33
                    // gives 江西30_33 further down.
                    strType = "江西30_32";
                    break;
                case ClsEnum.地区.江西省30:
                    strType = "江西30水利";
                    break;
                case ClsEnum.地区.原简单交通水利: //兼容原简单水利和交通程序
                    strType = "简单水利|简单交通2013";
                    break;
                case ClsEnum.地区.杭州2013:
                    // The year in the member name is dropped: 杭州2013 yields 杭州, and 舟山2013 yields
                    // 舟山.
                    strType = "杭州";
                    break;
                case ClsEnum.地区.舟山2013:
                    strType = "舟山";
                    break;
                case ClsEnum.地区.池州:
                    strType = "池州";
                    break;
                case ClsEnum.地区.余杭:
                    strType = "余杭";
                    break;
                case ClsEnum.地区.鄂尔多斯:
                    strType = "鄂尔多斯";
                    break;
                case ClsEnum.地区.临沂控制:
                    strType = "临沂控制";
                    break;
                case ClsEnum.地区.黄山:
                    strType = "黄山";
                    break;
                case ClsEnum.地区.青海:
                    strType = "青海";
                    break;
                case ClsEnum.地区.遵义:
                    strType = "遵义";
                    break;
                case ClsEnum.地区.新疆金润:
                    strType = "velnotor";
                    break;
                case ClsEnum.地区.四川2013:
                    strType = "四川2013";
                    break;
                case ClsEnum.地区.重庆2013:
                    strType = "重庆2013";
                    break;
                case ClsEnum.地区.遵义全造价:
                    strType = "遵义全造价";
                    break;
                case ClsEnum.地区.遵义全造价31:
                    strType = "遵义全造价31";
                    break;
                case ClsEnum.地区.淳安:
                    strType = "淳安";
                    break;
                case ClsEnum.地区.广西2016:
                    strType = "广西2016";
                    break;
                case ClsEnum.地区.福建2016:
                    strType = "福建2016";
                    break;
                case ClsEnum.地区.安吉201321:
                    strType = "安吉2013_21";
                    break;
                case ClsEnum.地区.江苏31:
                    strType = "江苏31";
                    break;
                case ClsEnum.地区.合肥11:
                    strType = "合肥11";
                    break;
                case ClsEnum.地区.苏州31:
                    strType = "苏州|苏州31";
                    break;
                case ClsEnum.地区.陕西2016:
                    strType = "陕西2016";
                    break;
                case ClsEnum.地区.南京货物2016:
                    strType = "南京货物2016";
                    break;
                case ClsEnum.地区.江苏30:
                    // The second label is the name of the member 模拟错误, which has no case of its
                    // own and so yields an empty string when passed in directly.
                    strType = "江苏|模拟错误";
                    break;
                case ClsEnum.地区.淳安2013:
                    strType = "淳安2013";
                    break;
                case ClsEnum.地区.万州10:
                    strType = "万州10";
                    break;
                case ClsEnum.地区.神华:
                    strType = "神华";
                    break;
                case ClsEnum.地区.余杭9:
                    // Short suffixes are widened to four-digit years in these labels: 余杭9 gives
                    // 余杭2009, 余杭10 gives 余杭2010 and 芜湖20 gives 芜湖2020.
                    strType = "余杭2009";
                    break;
                case ClsEnum.地区.余杭10:
                    strType = "余杭2010";
                    break;
                case ClsEnum.地区.芜湖20:
                    strType = "芜湖2020";
                    break;
                case ClsEnum.地区.肇庆:
                    // 肇庆 gives 肇庆2019, while 肇庆20 gives 肇庆2020 and 肇庆20清标工具用 returns its own name.
                    strType = "肇庆2019";
                    break;
                case ClsEnum.地区.广东:
                    strType = "广东2019|广东省";
                    break;
                case ClsEnum.地区.山东30:
                    strType = "山东30";
                    break;
                case ClsEnum.地区.辽宁全造价:
                    strType = "辽宁全造价";
                    break;
                case ClsEnum.地区.龙岩:
                    strType = "龙岩";
                    break;
                case ClsEnum.地区.龙岩2016:
                    strType = "龙岩2016";
                    break;
                case ClsEnum.地区.滁州:
                    strType = "滁州";
                    break;
                case ClsEnum.地区.丽水:
                    strType = "丽水";
                    break;
                case ClsEnum.地区.陕西30:
                    // Two labels, neither equal to the member name. 陕西 gives 陕西|陕西省, and 陕西2016
                    // returns its own name.
                    strType = "陕西2019|陕西数字造价";
                    break;
                case ClsEnum.地区.贵州21:
                    strType = "贵州数字造价|贵州2021";
                    break;
                case ClsEnum.地区.四川全造价:
                    // Three labels, one of which is the member name itself.
                    strType = "四川电子报价|四川全造价|四川电子招标";
                    break;
                case ClsEnum.地区.新疆13:
                    // 新疆13 and 新疆14 both return 新疆2013, so this label cannot tell the two apart.
                    // 新疆20, 新疆131 and 新疆141 each return their own name.
                    strType = "新疆2013";
                    break;
                case ClsEnum.地区.宣城:
                    strType = "宣城";
                    break;
                case ClsEnum.地区.鄂尔多斯15:
                    strType = "鄂尔多斯2015";
                    break;
                case ClsEnum.地区.宁夏:
                    strType = "宁夏";
                    break;
                case ClsEnum.地区.潍坊全造价:
                    strType = "潍坊全造价";
                    break;
                case ClsEnum.地区.铜陵:
                    strType = "铜陵";
                    break;
                case ClsEnum.地区.青海12:
                    strType = "青海2012";
                    break;
                case ClsEnum.地区.锡林郭勒:
                    strType = "锡林郭勒";
                    break;
                case ClsEnum.地区.广西全造价:
                    strType = "广西全造价";
                    break;
                case ClsEnum.地区.湖南全造价:
                    strType = "湖南全造价";
                    break;
                case ClsEnum.地区.山西:
                    strType = "山西省标";
                    break;
                case ClsEnum.地区.内蒙古20:
                    strType = "内蒙古2020";
                    break;
                case ClsEnum.地区.新疆14:
                    strType = "新疆2013";
                    break;
                case ClsEnum.地区.河南20:
                    strType = "河南2010_20";
                    break;
                case ClsEnum.地区.湖州:
                    strType = "湖州";
                    break;
                case ClsEnum.地区.青海省接口10:
                    strType = "青海省接口2010";
                    break;
                case ClsEnum.地区.山东31:
                    strType = "山东省标2013_31";
                    break;
                case ClsEnum.地区.克州:
                    strType = "克州";
                    break;
                case ClsEnum.地区.zalrotro:
                    strType = "zalrotro";
                    break;
                case ClsEnum.地区.吉林20:
                    strType = "吉林转省标2020";
                    break;
                case ClsEnum.地区.新疆20:
                    strType = "新疆20";
                    break;
                case ClsEnum.地区.宁夏10:
                    strType = "宁夏2010";
                    break;
                case ClsEnum.地区.福建2017:
                    strType = "福建2017";
                    break;
                case ClsEnum.地区.黑龙江:
                    strType = "黑龙江|黑龙江省";
                    break;
                case ClsEnum.地区.遵义40:
                    strType = "遵义40";
                    break;
                case ClsEnum.地区.贵州22:
                    strType = "贵州22";
                    break;
                case ClsEnum.地区.守正:
                    strType = "守正";
                    break;
                case ClsEnum.地区.辽宁全造价50:
                    strType = "辽宁全造价50";
                    break;
                case ClsEnum.地区.福建201711:
                    strType = "福建201711";
                    break;
                case ClsEnum.地区.安徽省新定额不公开10:
                    strType = "安徽省新定额10";
                    break;
                case ClsEnum.地区.江西省33:
                    strType = "江西30_33";
                    break;
                case ClsEnum.地区.赤峰10:
                    strType = "赤峰10";
                    break;
                case ClsEnum.地区.南京货物资审:
                    strType = "南京货物资审";
                    break;
                case ClsEnum.地区.重庆321:
                    strType = "重庆321";
                    break;
                case ClsEnum.地区.新疆131:
                    strType = "新疆131";
                    break;
                case ClsEnum.地区.新疆141:
                    strType = "新疆141";
                    break;
                case ClsEnum.地区.新疆自治区40:
                    strType = "新疆自治区40";
                    break;
                case ClsEnum.地区.福建201712:
                    strType = "福建201712";
                    break;
                case ClsEnum.地区.甘肃40:
                    strType = "甘肃40";
                    break;
                case ClsEnum.地区.咸宁11:
                    strType = "咸宁11";
                    break;
                case ClsEnum.地区.宜昌2018:
                    strType = "宜昌2018";
                    break;
                case ClsEnum.地区.湖北2018:
                    strType = "湖北2018";
                    break;
                case ClsEnum.地区.重庆322:
                    strType = "重庆322";
                    break;
                case ClsEnum.地区.福建201720:
                    strType = "福建201720";
                    break;
                case ClsEnum.地区.中国石化国标:
                    strType = "中国石化国标";
                    break;
                case ClsEnum.地区.安徽省接口:
                    strType = "安徽省接口";
                    break;
                case ClsEnum.地区.赤峰20:
                    strType = "赤峰20";
                    break;
                case ClsEnum.地区.非宜昌湖北省2018:
                    strType = "非宜昌湖北省2018";
                    break;
                case ClsEnum.地区.山西11:
                    strType = "山西11";
                    break;
                case ClsEnum.地区.黑龙江30:
                    // The second label equals the member name, and the first spells out a
                    // different one.
                    strType = "黑龙江省标2019|黑龙江30";
                    break;
                case ClsEnum.地区.四川泸州:
                    strType = "四川泸州";
                    break;
                case ClsEnum.地区.肇庆20:
                    strType = "肇庆2020";
                    break;
                case ClsEnum.地区.河北10:
                    // This is the result for the member 河北10. It is not the 河北10 label that the
                    // member 河北 returns.
                    strType = "河北省新预算2010_10";
                    break;
                case ClsEnum.地区.鄂尔多斯20:
                    strType = "鄂尔多斯20";
                    break;
                case ClsEnum.地区.甘肃20:
                    strType = "甘肃省标2020_20";
                    break;
                case ClsEnum.地区.蚌埠:
                    strType = "蚌埠";
                    break;
                case ClsEnum.地区.义乌:
                    strType = "义乌2010_10";
                    break;
                case ClsEnum.地区.包头30:
                    strType = "包头30";
                    break;
                case ClsEnum.地区.宜昌水利:
                    strType = "宜昌水利";
                    break;
                case ClsEnum.地区.新疆自治区20:
                    strType = "新疆自治区20";
                    break;
                case ClsEnum.地区.新疆水利:
                    strType = "新疆水利";
                    break;
                // From here through the underscore-named members, each case returns the member's
                // name unchanged as its only label.
                case ClsEnum.地区.浙江_省标_水利_V12:
                    strType = "浙江_省标_水利_V12";
                    break;
                case ClsEnum.地区.江苏_省标_房建_V32:
                    strType = "江苏_省标_房建_V32";
                    break;
                case ClsEnum.地区.新疆_省标_水利_V11:
                    strType = "新疆_省标_水利_V11";
                    break;
                case ClsEnum.地区.江苏_南京_房建_V32:
                    strType = "江苏_南京_房建_V32";
                    break;
                case ClsEnum.地区.江苏_苏州_房建_V32:
                    strType = "江苏_苏州_房建_V32";
                    break;
                case ClsEnum.地区.浙江_省标_房建_V20:
                    strType = "浙江_省标_房建_V20";
                    break;
                case ClsEnum.地区.浙江_长兴_房建_V30:
                    strType = "浙江_长兴_房建_V30";
                    break;
                case ClsEnum.地区.浙江_绍兴_房建_V30:
                    strType = "浙江_绍兴_房建_V30";
                    break;
                case ClsEnum.地区.浙江_安吉_房建_V30:
                    strType = "浙江_安吉_房建_V30";
                    break;
                case ClsEnum.地区.浙江_瑞安_房建_V30:
                    strType = "浙江_瑞安_房建_V30";
                    break;
                case ClsEnum.地区.浙江_淳安_房建_V30:
                    strType = "浙江_淳安_房建_V30";
                    break;
                case ClsEnum.地区.浙江_乐清_房建_V30:
                    strType = "浙江_乐清_房建_V30";
                    break;
                case ClsEnum.地区.浙江_平阳_房建_V30:
                    strType = "浙江_平阳_房建_V30";
                    break;
                case ClsEnum.地区.浙江_余杭_房建_V11:
                    strType = "浙江_余杭_房建_V11";
                    break;
                case ClsEnum.地区.浙江_余杭_房建_V12:
                    strType = "浙江_余杭_房建_V12";
                    break;
                case ClsEnum.地区.山东_省标_水利_V20:
                    strType = "山东_省标_水利_V20";
                    break;
                case ClsEnum.地区.福建_省标_房建_V201721:
                    strType = "福建_省标_房建_V201721";
                    break;
                case ClsEnum.地区.浙江_丽水_房建_V20:
                    strType = "浙江_丽水_房建_V20";
                    break;
                case ClsEnum.地区.山东_省标_房建_V41:
                    strType = "山东_省标_房建_V41";
                    break;
                case ClsEnum.地区.浙江_义乌_房建_V20:
                    strType = "浙江_义乌_房建_V20";
                    break;
                case ClsEnum.地区.安徽_黄山_房建_V11:
                    strType = "安徽_黄山_房建_V11";
                    break;
                case ClsEnum.地区.守正_V32:
                    strType = "守正_V32";
                    break;
                case ClsEnum.地区.中国石化货物:
                    strType = "中国石化货物";
                    break;
                case ClsEnum.地区.守正_V40:
                    strType = "守正_V40";
                    break;
                case ClsEnum.地区.吉林_省标_房建_V30:
                    strType = "吉林_省标_房建_V30";
                    break;
                case ClsEnum.地区.安徽_省标_水利_V20:
                    strType = "安徽_省标_水利_V20";
                    break;
                case ClsEnum.地区.广东_省标_房建_V20:
                    strType = "广东_省标_房建_V20";
                    break;
                case ClsEnum.地区.四川_泸州_地灾_V10:
                    strType = "四川_泸州_地灾_V10";
                    break;
                case ClsEnum.地区.重庆_省标_水利_V11:
                    strType = "重庆_省标_水利_V11";
                    break;
                case ClsEnum.地区.浙江_嘉兴_房建_V20:
                    strType = "浙江_嘉兴_房建_V20";
                    break;
                case ClsEnum.地区.重庆_省标_国土_V10:
                    strType = "重庆_省标_国土_V10";
                    break;
                case ClsEnum.地区.标准版_水利_V30:
                    strType = "标准版_水利_V30";
                    break;
                case ClsEnum.地区.中国石化物资:
                    strType = "中国石化物资";
                    break;
                case ClsEnum.地区.湖南_省标_房建_V11:
                    strType = "湖南_省标_房建_V11";
                    break;
                case ClsEnum.地区.重庆_省标_交通_V31:
                    strType = "重庆_省标_交通_V31";
                    break;
                case ClsEnum.地区.守正电力:
                    strType = "守正电力";
                    break;
                case ClsEnum.地区.浙江_苍南_水利:
                    strType = "浙江_苍南_水利";
                    break;
                case ClsEnum.地区.江苏_省标_水利_V10:
                    strType = "江苏_省标_水利_V10";
                    break;
                case ClsEnum.地区.安徽_芜湖_水利_V30:
                    strType = "安徽_芜湖_水利_V30";
                    break;

                case ClsEnum.地区.福建_省标_房建_V201722:
                    strType = "福建_省标_房建_V201722";
                    break;
                case ClsEnum.地区.贵州_省标_房建_V23:
                    strType = "贵州_省标_房建_V23";
                    break;
                case ClsEnum.地区.广西_省标_房建_V10:
                    strType = "广西_省标_房建_V10";
                    break;
                case ClsEnum.地区.安徽_芜湖_公路_V10:
                    strType = "安徽_芜湖_公路_V10";
                    break;
                case ClsEnum.地区.青海_省标_房建_V20:
                    strType = "青海_省标_房建_V20";
                    break;
                case ClsEnum.地区.山东_省标_房建_V32:
                    strType = "山东_省标_房建_V32";
                    break;
                case ClsEnum.地区.河北_省标_房建_V11:
                    strType = "河北_省标_房建_V11";
                    break;
                case ClsEnum.地区.山东_省标_房建_新接口:
                    strType = "山东_省标_房建_新接口";
                    break;
                case ClsEnum.地区.广西_省标_水利_V31:
                    strType = "广西_省标_水利_V31";
                    break;
                case ClsEnum.地区.宁夏_省标_水利_V30:
                    strType = "宁夏_省标_水利_V30";
                    break;
                case ClsEnum.地区.肇庆20清标工具用:
                    strType = "肇庆20清标工具用";
                    break;
                case ClsEnum.地区.上海112016:
                    strType = "上海112016";
                    break;
                case ClsEnum.地区.湖南_省标_房建_V12:
                    strType = "湖南_省标_房建_V12";
                    break;
                case ClsEnum.地区.浙江_淳安_房建_V31:
                    strType = "浙江_淳安_房建_V31";
                    break;
                case ClsEnum.地区.浙江_杭州_房建_18:
                    strType = "浙江_杭州_房建_18";
                    break;
                case ClsEnum.地区.selralor:
                    strType = "selralor";
                    break;
                // These cases name the enum as 地区 without the ClsEnum prefix. Inside the class
                // both spellings refer to the same type, so these cases match exactly as the
                // others do.
                case 地区.湖北_省标_房建_V13:
                    strType = "湖北_省标_房建_V13";
                    break;
                case 地区.湖北_宜昌_房建_V13:
                    strType = "湖北_宜昌_房建_V13";
                    break;
                case 地区.湖北_非宜昌_房建_V13:
                    strType = "湖北_非宜昌_房建_V13";
                    break;
                case 地区.上海_宝华_房建_12:
                    strType = "上海_宝华_房建_12";
                    break;
                case 地区.上海_宝华_冶金_10:
                    strType = "上海_宝华_冶金_10";
                    break;
                case 地区.上海_宝华_房建_32:
                    strType = "上海_宝华_房建_32";
                    break;
                case 地区.上海_宝华_房建_112016:
                    strType = "上海_宝华_房建_112016";
                    break;
                case 地区.江西_省标_交通_V赣30:
                    strType = "江西_省标_交通_V赣30";
                    break;
                case 地区.江西_省标_房建_V34:
                    strType = "江西_省标_房建_V34";
                    break;
                case 地区.辽宁_省标_房建_V51:
                    strType = "辽宁_省标_房建_V51";
                    break;
                case 地区.浙江_杭州_水利_V24:
                    strType = "浙江_杭州_水利_V24";
                    break;
                case 地区.浙江_杭州_交通:
                    strType = "浙江_杭州_交通";
                    break;
                case 地区.湖南_省标_交通_V30:
                    strType = "湖南_省标_交通_V30";
                    break;
                case 地区.宁夏_省标_交通:
                    strType = "宁夏_省标_交通";
                    break;
                case 地区.河北_省标_房建_V20:
                    strType = "河北_省标_房建_V20";
                    break;
                case 地区.黑龙江_省标_房建_V40:
                    strType = "黑龙江_省标_房建_V40";
                    break;
                case 地区.广西_省标_水利_V32:
                    strType = "广西_省标_水利_V32";
                    break;
                case 地区.广西_省标_房建_V11:
                    strType = "广西_省标_房建_V11";
                    break;
                case 地区.宁夏_省标_房建_V20:
                    strType = "宁夏_省标_房建_V20";
                    break;
                case 地区.新疆自治区_省标_房建_V21:
                    strType = "新疆自治区_省标_房建_V21";
                    break;
                case 地区.淳安_省标_房建_V40:
                    strType = "淳安_省标_房建_V40";
                    break;
                case 地区.吉林_省标_房建_V31:
                    strType = "吉林_省标_房建_V31";
                    break;
                case 地区.山东_省标_房建_V42:
                    strType = "山东_省标_房建_V42";
                    break;
                case ClsEnum.地区.广西_省标_水利_V33:
                    strType = "广西_省标_水利_V33";
                    break;
                case ClsEnum.地区.山东_日照_房建_V42:
                    strType = "山东_日照_房建_V42";
                    break;
                case ClsEnum.地区.宁夏_省标_水利_V31:
                    strType = "宁夏_省标_水利_V31";
                    break;
                case ClsEnum.地区.贵州_省标_房建_V22:
                    strType = "贵州_省标_房建_V22";
                    break;
                case ClsEnum.地区.山西_太钢_冶金_V10:
                    strType = "山西_太钢_冶金_V10";
                    break;
                case ClsEnum.地区.广东_深圳_房建_V30:
                    strType = "广东_深圳_房建_V30";
                    break;
                case ClsEnum.地区.四川_眉山_房建_V30:
                    strType = "四川_眉山_房建_V30";
                    break;
                case ClsEnum.地区.新疆自治区_省标_房建_V22:
                    strType = "新疆自治区_省标_房建_V22";
                    break;
                case ClsEnum.地区.河北_省标_房建_V12:
                    strType = "河北_省标_房建_V12";
                    break;
                case ClsEnum.地区.河北_省标_房建_V21:
                    strType = "河北_省标_房建_V21";
                    break;
                case ClsEnum.地区.江苏_张家港_房建_V32:
                    strType = "江苏_张家港_房建_V32";
                    break;
                case ClsEnum.地区.张家港公共资源:
                    strType = "张家港公共资源";
                    break;
                case ClsEnum.地区.河南_省标_房建_V21:
                    strType = "河南_省标_房建_V21";
                    break;
                case ClsEnum.地区.安徽_省标_公路_V11:
                    strType = "安徽_省标_公路_V11";
                    break;
                case ClsEnum.地区.新疆_伊犁_公路_V31:
                    strType = "新疆_伊犁_公路_V31";
                    break;
                case ClsEnum.地区.陕西_省标_房建_V31:
                    strType = "陕西_省标_房建_V31";
                    break;
                case ClsEnum.地区.安徽_池州_水利:
                    strType = "安徽_池州_水利";
                    break;
                case ClsEnum.地区.安徽_池州_公路:
                    strType = "安徽_池州_公路";
                    break;
                case ClsEnum.地区.江苏控制价_省标_房建_V32:
                    strType = "江苏控制价_省标_房建_V32";
                    break;
                case ClsEnum.地区.广西投标质量管理系统_省标_房建:
                    strType = "广西投标质量管理系统_省标_房建";
                    break;
                case ClsEnum.地区.黑龙江_省标_水利_V30:
                    strType = "黑龙江_省标_水利_V30";
                    break;
                case ClsEnum.地区.湖南_省标_房建_V18:
                    strType = "湖南_省标_房建_V18";
                    break;
                case ClsEnum.地区.山东_省标_水利_V31:
                    strType = "山东_省标_水利_V31";
                    break;
                case ClsEnum.地区.浙江_新昌_水利_V24:
                    strType = "浙江_新昌_水利_V24";
                    break;
                case ClsEnum.地区.黑龙江_省标_公路_V10:
                    strType = "黑龙江_省标_公路_V10";
                    break;
                case 地区.湖南_省标_房建_DE20_V10:
                    strType = "湖南_省标_房建_DE20_V10";
                    break;
                // These cases cover members with low numbers (安徽省标 is 24) placed after the high
                // ones. The order of cases has no effect on matching, because C# rejects a switch
                // that lists the same constant twice, so each member can have at most one case
                // wherever it sits.
                case ClsEnum.地区.安徽省标:
                    strType = "安徽省标";
                    break;
                case ClsEnum.地区.昆山水利:
                    strType = "昆山水利";
                    break;
                case ClsEnum.地区.广州:
                    strType = "广州";
                    break;
                case ClsEnum.地区.合肥控制:
                    strType = "合肥控制";
                    break;
                case ClsEnum.地区.湖北2013:
                    strType = "湖北2013";
                    break;
                case ClsEnum.地区.长兴2013:
                    strType = "长兴2013";
                    break;
                case ClsEnum.地区.河南2013:
                    strType = "河南2013";
                    break;
                case ClsEnum.地区.浙江2013:
                    strType = "浙江2013";
                    break;
                case ClsEnum.地区.e路阳光2013:
                    strType = "e路阳光2013";
                    break;
                case ClsEnum.地区.贵州2013:
                    strType = "贵州2013";
                    break;
                case ClsEnum.地区.安吉2013:
                    strType = "安吉2013";
                    break;
                case ClsEnum.地区.山东20:
                    strType = "山东20";
                    break;
                case ClsEnum.地区.苏州2013:
                    strType = "苏州2013";
                    break;
                case ClsEnum.地区.南京货物2013:
                    strType = "南京货物2013";
                    break;
                case ClsEnum.地区.海南2013:
                    strType = "海南2013";
                    break;
                case ClsEnum.地区.吉林11:
                    strType = "吉林11";
                    break;
                case ClsEnum.地区.湖南2014:
                    strType = "湖南2014";
                    break;
                case ClsEnum.地区.余杭2013:
                    strType = "余杭2013";
                    break;
                case ClsEnum.地区.青海2013:
                    strType = "青海2013";
                    break;
                case ClsEnum.地区.四川其他2013:
                    strType = "四川其他2013";
                    break;
            }

            // An empty result is the only sign that a value has no label, so a caller cannot tell
            // an unnamed number from 不校验 or 模拟错误 by the result alone.
            return strType;
        }
        /// <summary>
        /// 取得工程类型
        /// </summary>
        /// <param name="enumType"></param>
        /// <returns></returns>
        public static string GetProjectType(工程类型 enumType)
        {
            // Same shape as GetDiQU: the string starts empty and only ever receives literals, so
            // the result is never null.
            string strType = "";
            switch (enumType)
            {
                // Each label is the member's own name, so for the eight named values the result
                // equals enumType.ToString(). They differ only for an unnamed number such as 0 or
                // 9, where ToString() would give the digits but this method gives an empty string.
                case 工程类型.房屋与市政:
                    strType = "房屋与市政";
                    break;
                case 工程类型.交通:
                    strType = "交通";
                    break;
                case 工程类型.水利:
                    strType = "水利";
                    break;
                case 工程类型.政府采购:
                    strType = "政府采购";
                    break;
                case 工程类型.土地整理:
                    strType = "土地整理";
                    break;
                case 工程类型.铁路:
                    strType = "铁路";
                    break;
                case 工程类型.电力:
                    strType = "电力";
                    break;
                case 工程类型.冶金:
                    strType = "冶金";
                    break;
                // The empty default changes nothing: strType keeps its empty value, the same
                // outcome GetDiQU, GetFileType and GetBiaoDuanType reach with no default at all.
                default:
                    break;
            }
            return strType;
        }

        /// <summary>
        /// 取得文件类型
        /// </summary>
        /// <param name="enumType"></param>
        /// <returns></returns>
        public static string GetFileType(文件类型 enumType)
        {
            // Codes are three characters, a letter and then two digits. The three bundled types
            // are the exception and join two codes into six characters. 0 and 7 to 10 have no case
            // and give an empty string.
            string strType = "";
            switch (enumType)
            {
                case ClsEnum.文件类型.招标文件:
                    // The letter follows the party or stage in the member name: D for the 招标 and
                    // 答疑 files, F for 投标, M for 最高限价, J for 技术标, P for 资格预审文件, C for 资格预审申请文件 and
                    // 资格申请文件信封, and T for the two 单价分析 files.
                    strType = "D00";
                    break;
                case ClsEnum.文件类型.投标文件:
                    strType = "F00";
                    break;
                case ClsEnum.文件类型.最高限价文件:
                    strType = "M00";
                    break;
                case ClsEnum.文件类型.技术标文件:
                    strType = "J00";
                    break;
                case ClsEnum.文件类型.资格预审文件:
                    strType = "P00";
                    break;
                case ClsEnum.文件类型.资格预审申请文件:
                    strType = "C00";
                    break;
                case ClsEnum.文件类型.招标文件信封:
                    // The 信封 members take the letter of their base file with the digits 10, as in
                    // D10, M10, F10 and C10. The exception is 答疑文件信封, which takes D20.
                    strType = "D10";
                    break;
                case ClsEnum.文件类型.答疑文件信封:
                    strType = "D20";
                    break;
                case ClsEnum.文件类型.最高限价信封:
                    strType = "M10";
                    break;
                case ClsEnum.文件类型.投标文件信封:
                    strType = "F10";
                    break;
                case ClsEnum.文件类型.招标清单文件:
                    // The 清单 members take the digits 60 (D60, F60, M60). Of the two 单价分析 files,
                    // 清单单价分析文件 is T20 and 定额单价分析文件 is T10.
                    strType = "D60";
                    break;
                case ClsEnum.文件类型.投标清单文件:
                    strType = "F60";
                    break;
                case ClsEnum.文件类型.最高限价清单文件:
                    strType = "M60";
                    break;
                case ClsEnum.文件类型.清单单价分析文件:
                    strType = "T20";
                    break;
                case ClsEnum.文件类型.定额单价分析文件:
                    strType = "T10";
                    break;
                case ClsEnum.文件类型.资格申请文件信封:
                    strType = "C10";
                    break;
                case ClsEnum.文件类型.招标文件含清单:
                    // Bundled types join the 清单 code first and the base code second: D60 from
                    // 招标清单文件 plus D00 from 招标文件 gives D60D00. 最高限价文件含清单 gives M60 plus M00, and
                    // 答疑文件含清单 gives D60 plus D20, the code of 答疑文件信封.
                    strType = "D60D00";
                    break;
                case ClsEnum.文件类型.最高限价文件含清单:
                    strType = "M60M00";
                    break;
                case ClsEnum.文件类型.答疑文件含清单:
                    strType = "D60D20";
                    break;
            }
            return strType;
        }

        public static string GetBiaoDuanType(标段类型 enumType)
        {
            // Turns a section type into its own name. With no default branch, 0, negatives and
            // numbers above 3 keep this empty string, and the result is never null.
            string strType = "";
            switch (enumType)
            {
                case ClsEnum.标段类型.工程类:
                    strType = "工程类";
                    break;
                case ClsEnum.标段类型.服务类:
                    strType = "服务类";
                    break;
                case ClsEnum.标段类型.货物类:
                    strType = "货物类";
                    break;
            }
            return strType;
        }
        #endregion
    }
}
