/*
 * Turns the child elements of a configuration section into the list of ClientApp entries that
 * TokenAuth looks up by AppKey. Only elements with an AppKey attribute become entries, and
 * AppSecret and AppName fall back to empty strings when absent. Duplicates are kept in document
 * order, so List.Find returns the first match.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Xml;

namespace BrasaVo
{
    public class BrasaVoSectionHandler : IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, XmlNode section)
        {
            List<ClientApp> list = new List<ClientApp>();
            string AppKey = string.Empty;
            string Secret = string.Empty;
            string AppName = string.Empty;

            // Comments and text nodes have null Attributes and are skipped.
            foreach (XmlNode node in section.ChildNodes)
            {
                if (node.Attributes != null && node.Attributes["AppKey"] != null)
                {
                    AppKey = node.Attributes["AppKey"].Value;
                    // The else branches reset the values, since these variables outlive one
                    // iteration and would otherwise carry the previous entry's values.
                    if (node.Attributes["AppSecret"] != null)
                    {
                        Secret = node.Attributes["AppSecret"].Value;
                    }
                    else
                    {
                        Secret = string.Empty;
                    }
                    if (node.Attributes["AppName"] != null)
                    {
                        AppName = node.Attributes["AppName"].Value;
                    }
                    else
                    {
                        AppName = string.Empty;
                    }
                    list.Add(new ClientApp() { AppKey = AppKey, AppSecret = Secret ,AppName= AppName});
                }
            }
            return list;
        }
    }
}
