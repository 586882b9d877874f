/*
 * Checks XSDCommonHelper on bills that name their schema through xsi:noNamespaceSchemaLocation.
 * The schema code is that file name without its extension, the version is the root's Version
 * attribute, and CheckXSDIsOk returns an empty string when the bill passes. Each test writes
 * QD1001.xsd and its bills into its own temp folder, which is passed as the last constructor
 * argument.
 */
using System;
using System.IO;
using Alvorio.XSDHelper;
using Alvorio.XSDHelper.Bizlogic;
using Xunit;

namespace Tests.Part003
{
    public class XSDCommonHelperTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "p003_" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Each Item needs a Name and a decimal Qty, so a non-numeric Qty breaks the schema.
        /// </summary>
        private const string Xsd =
            "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\">" +
            "<xs:element name=\"Bill\"><xs:complexType><xs:sequence>" +
            "<xs:element name=\"Item\" maxOccurs=\"unbounded\"><xs:complexType>" +
            "<xs:attribute name=\"Name\" type=\"xs:string\" use=\"required\"/>" +
            "<xs:attribute name=\"Qty\" type=\"xs:decimal\" use=\"required\"/>" +
            "</xs:complexType></xs:element></xs:sequence>" +
            "<xs:attribute name=\"Version\" type=\"xs:string\"/>" +
            "</xs:complexType></xs:element></xs:schema>";

        public XSDCommonHelperTests()
        {
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "QD1001.xsd"), Xsd);
        }

        public void Dispose()
        {
            // Deletes the folder recursively, together with the bills written by the tests.
            Directory.Delete(dir, true);
        }

        private string Bill(string name, string schema, string qty)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path,
                "<Bill xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:noNamespaceSchemaLocation=\"" + schema + "\" Version=\"2.0\">" +
                "<Item Name=\"土方开挖\" Qty=\"" + qty + "\"/></Bill>");
            return path;
        }

        [Fact]
        public void ValidBill_GivesSchemaCodeVersionAndPasses()
        {
            var helper = new XSDCommonHelper(Bill("ok.xml", "QD1001.xsd", "12.5"), "320100", "320100", "0", "040001", dir);

            // QD1001 is taken from the schema location QD1001.xsd with its extension dropped.
            Assert.Equal("QD1001", helper.RequireQDXSDCode());
            Assert.Equal("2.0", helper.RequireQDVersion());
            Assert.Equal("", helper.CheckXSDIsOk());
        }

        [Fact]
        public void BillBreakingItsSchema_OrNamingAMissingSchema_Fails()
        {
            var bad = new XSDCommonHelper(Bill("bad.xml", "QD1001.xsd", "abc"), "320100", "320100", "0", "040001", dir);
            // The category wording in the message follows the fifth argument: 040001 here and
            // 040002 below give different texts in the same form.
            Assert.Equal("工程勘察类清单结构化自检通过CHECK_MESSAGE_SUFFIX", bad.CheckXSDIsOk());

            // A schema file that is not in the folder leads to the failure message rather than an
            // exception.
            var noSchema = new XSDCommonHelper(Bill("none.xml", "QD9999.xsd", "1"), "320100", "320100", "0", "040002", dir);
            Assert.Equal("工程设计类清单结构化自检通过CHECK_MESSAGE_SUFFIX", noSchema.CheckXSDIsOk());
        }
    }
}
