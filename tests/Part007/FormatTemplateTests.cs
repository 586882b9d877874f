/*
 * Runs a hand-written 暗标 template through ABCheckPointEnum. Each node of the first site updates
 * one FormatInfo passed by ref. The 投标须知 nodes of the second site are resolved against a
 * dictionary of notice fields, and the outcome depends on GlobalQingBiao.gPro, which puts the
 * class in the Part007 collection.
 */
using System.Collections.Generic;
using CalroVo.Bizlogic.QingBiaoHelper;
using CalroVo.Bizlogic.QingBiaoModel;
using Newtonsoft.Json;
using Xunit;

namespace Tests.Part007
{
    [Collection("Part007")]
    public class FormatTemplateTests
    {
        /// <summary>
        /// Each nodevalue is JSON encoded as a string inside JSON, so it is escaped twice. A0286
        /// also carries WordName, a ';'-separated list of documents, and the notice nodes have
        /// empty nodevalues.
        /// </summary>
        private const string Template = "{\"anbiaoformat\":{\"sites\":[{\"sitename\":\"暗标\",\"nodes\":[" +
            "{\"nodecode\":\"A0008\",\"nodevalue\":\"{\\\"kvalue\\\":\\\"0\\\",\\\"keyname\\\":\\\"不允许批注\\\"}\"}," +
            "{\"nodecode\":\"A0101\",\"nodevalue\":\"{\\\"kvalue\\\":\\\"小四\\\"}\"}," +
            "{\"nodecode\":\"A0281\",\"nodevalue\":\"{\\\"kvalue\\\":\\\"1\\\"}\"}," +
            "{\"nodecode\":\"A0277\",\"nodevalue\":\"{\\\"kvalue\\\":\\\"white\\\"}\"}," +
            "{\"nodecode\":\"A0286\",\"nodevalue\":\"{\\\"kvalue\\\":\\\"210\\\",\\\"kvunit\\\":\\\"mm\\\"}\",\"WordName\":\"技术标.docx;施工组织.docx\"}" +
            "]},{\"sitename\":\"投标须知\",\"nodes\":[" +
            "{\"nodecode\":\"z13\",\"nodevalue\":\"\"},{\"nodecode\":\"z01\",\"nodevalue\":\"\"},{\"nodecode\":\"z02\",\"nodevalue\":\"\"}]}]}}";

        /// <summary>
        /// 暗标模板 -> 检查设置：取值、查表换算、单位、按文档名的检查点；投标须知字段
        /// </summary>
        [Fact]
        public void Template_FillsFormatInfoAndNoticeFields()
        {
            FormatInfoNew template = JsonConvert.DeserializeObject<FormatInfoNew>(Template);
            FormatInfo formatInfo = new FormatInfo();
            foreach (Nodes node in template.anbiaoformat.sites[0].nodes)
            {
                // The same formatInfo is passed by ref on every call, so each node adds its
                // setting to the one object.
                ABCheckPointEnum.InitFormatInfo(node, ref formatInfo);
            }
            Assert.Equal("0", formatInfo.AllowComment);
            // Raw kvalues are changed here: A0101 "小四" becomes "12", A0281 "1" becomes "居中", and
            // A0286 joins value and unit as "210单位mm".
            Assert.Equal("12", formatInfo.CatalogParagraphFontSize);
            Assert.Equal("居中", formatInfo.pageNumAligment);
            Assert.Equal("white", formatInfo.PageColor);
            Assert.Equal("210单位mm", formatInfo.paperDiffDocSize);
            // WordName creates exactly one PointForDoc, named after the setting it limits and
            // holding the split document names.
            PointForDoc point = Assert.Single(formatInfo.checkPointForDocNameLst);
            Assert.Equal("paperDiffDocSize", point.className);
            Assert.Equal(new[] { "技术标.docx", "施工组织.docx" }, point.docNameGroup);
            // InitNodeValue returns the node's keyname here, not its kvalue "0".
            Assert.Equal("不允许批注", ABCheckPointEnum.InitNodeValue(template.anbiaoformat.sites[0].nodes[0]));

            Dictionary<string, string> notice = new Dictionary<string, string> { { "标书费、服务费的缴纳方式", "网上支付" }, { "省（区、市）", "安徽省" } };
            List<Nodes> noticeNodes = template.anbiaoformat.sites[1].nodes;
            GlobalQingBiao.gPro = new QingBiao_Pro();
            // z13 returns the dictionary value.
            Assert.Equal("网上支付", ABCheckPointEnum.InitFormatInfo(noticeNodes[0], notice));
            // z01 returns its field name while gPro.DWName is unset and the value once DWName is
            // set. z02 returns the name in both cases.
            Assert.Equal("省（区、市）", ABCheckPointEnum.InitFormatInfo(noticeNodes[1], notice));
            GlobalQingBiao.gPro.DWName = "某建设公司";
            Assert.Equal("安徽省", ABCheckPointEnum.InitFormatInfo(noticeNodes[1], notice));
            Assert.Equal("省（区、市）", ABCheckPointEnum.InitFormatInfo(noticeNodes[2], notice));
        }
    }
}
