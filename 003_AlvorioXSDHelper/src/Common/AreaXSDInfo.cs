/*
 * Reads two root-element attributes from the list file whose path is in a ProjectJson JSON string:
 * the schema file name from xsi:noNamespaceSchemaLocation, and Version. Each public call
 * deserializes the JSON and opens the file again through ReadRootAttribute. An absent attribute
 * yields an empty string.
 */
using Alvorio.XSDHelper.Bizlogic;
using Newtonsoft.Json;
using System.Xml;
using System.Xml.Schema;

namespace Alvorio.XSDHelper.Common
{
    /// <summary>
    /// 默认地区的XSD信息：没有“Alvorio.XSDHelper.Bizlogic.{地区编码}Function”类的地区由 ReflectionFunction 反射调用本类
    /// </summary>
    public class AreaXSDInfo
    {
        /// <summary>
        /// 获取清单的XSD编码：清单根节点 xsi:noNamespaceSchemaLocation 所指的XSD文件名（不含扩展名），没有时为空
        /// </summary>
        /// <param name="jsonObject">ProjectJson 的 json</param>
        public string GetGDBaseUUID(string jsonObject)
        {
            string schemaLocation = ReadRootAttribute(jsonObject, "noNamespaceSchemaLocation", XmlSchema.InstanceNamespace);
            // For example, "schemas/abc.xsd" gives "abc", because both the directory and the
            // extension are removed.
            return string.IsNullOrEmpty(schemaLocation) ? "" : System.IO.Path.GetFileNameWithoutExtension(schemaLocation);
        }

        /// <summary>
        /// 获取清单版本：清单根节点的 Version 属性，没有时为空
        /// </summary>
        /// <param name="jsonObject">ProjectJson 的 json</param>
        public string GDBaseProjectVersion(string jsonObject)
        {
            // Version is read with no namespace, so a prefixed Version attribute is not found and
            // the result is "".
            return ReadRootAttribute(jsonObject, "Version", "") ?? "";
        }

        /// <summary>
        /// 读清单文件根节点的属性
        /// </summary>
        private static string ReadRootAttribute(string jsonObject, string name, string ns)
        {
            ProjectJson projectJson = JsonConvert.DeserializeObject<ProjectJson>(jsonObject);
            using (XmlReader reader = XmlReader.Create(projectJson.QDFilePath))
            {
                // MoveToContent skips the declaration, comments and whitespace so the reader sits
                // on the root element. GetAttribute returns null when the attribute is absent.
                reader.MoveToContent();
                return reader.GetAttribute(name, ns);
            }
        }
    }
}
