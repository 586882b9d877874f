/*
 * Imports a bid section's evaluation-method settings from an XML tender file into the database for
 * the section held in m_sBiaoDuanGuid. It looks for one settings node under the document root and
 * stops without touching the database if that node is absent. Otherwise it runs a command built
 * around the section guid, fills one PingBiao_Parameter entity from the node's attributes and from
 * weight elements anywhere in the document, and inserts it. It then runs a second guid-based
 * command and inserts one PingBiao_PFD row per scoring-point element, each tagged with a type
 * code. The scoring-point loops read fields back from the already filled parameter entity, so that
 * entity must be complete before they run.
 */
using System.Xml;
using CalroVo.ZTBIntelligentEvaluation.Common;
using CalroVo.ZTBIntelligentEvaluation.DataBase.DBEntity;

namespace CalroVo.ZTBIntelligentEvaluation.Evaluation.ZTBImport
{
    public partial class ZTBFileImport
    {
        /// <summary>
        /// 导入评标办法相关到pingbiao_parameter表
        /// </summary>
        protected virtual void ImportPBBFSetting(string p_sTech_ZbFilePath)
        {
            XmlDocument doc = new XmlDocument();
            LoadXmlDocument(doc, p_sTech_ZbFilePath);
            // The root element is the starting point for the single settings-node lookup; the
            // weight and scoring-point elements further down are found from the whole document
            // instead.
            XmlNode a = (XmlNode)GetDocumentElement(doc);
            XmlNode a2 = (XmlNode)SelectSingleXmlNode(a, ResourceStrings.ResourceStrings.GetString(6810));
            // With no settings node the method returns before either database command runs, so
            // whatever rows already exist for the section are left as they are.
            if (a2 == null)
            {
                return;
            }
            // The section guid is joined directly between two resource strings to form the command
            // text, and the command runs before any insert for this section.
            ExecuteNonQueryCommand(GetDBOptBase(ziEvalHelper), ConcatThreeStrings(ResourceStrings.ResourceStrings.GetString(6852), m_sBiaoDuanGuid, ResourceStrings.ResourceStrings.GetString(6958)));

            // One parameter entity is built per call, and it gets a freshly generated row guid.
            var by = new PingBiao_Parameter();
            SetRowGuid(by, NewRowGuid().ToString());
            #region 基本信息
            // Each guarded block copies an attribute only when a presence check succeeds. An
            // attribute that fails its check leaves the matching entity property at whatever the
            // new entity holds by default.
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(6964)) != null)
            {
                SetPingBiaoBf(by, GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(6984))));
            }
            SetParameterBiaoDuanGuid(by, m_sBiaoDuanGuid);
            // Unlike the guarded assignments, this line and the next two read their attributes
            // without any presence check. The result for a missing attribute therefore depends
            // entirely on what GetAttributeByName and GetNodeValue return.
            SetYuShenIsNeed(by, GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7004))));
            SetTechIsAnBiao(by, GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7030))));
            SetTechPingFenMethod(by, GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7046))));
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7066)) != null)
            {
                SetEconPingFenMethod(by, GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7086))));
            }
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7106)) != null)
            {
                SetZongHePfMethod(by, GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7122))));
            }
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7138)) != null)
            {
                SetQtPingFenMethod(by, GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7154))));
            }
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7170)) != null)
            {
                SetTechPws(by, GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7188))));
            }
            // This block writes the same property as the previous block. When both checks succeed,
            // the value set here replaces the earlier one.
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7206)) != null)
            {
                SetTechPws(by, GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7216))));
            }
            // EconomicPws and ZhPws are set unconditionally here and are later compared in the
            // type 1 and type 3 scoring-point loops, where they can force a row's Pws to -100.
            SetEconomicPws(by, GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7226))));
            SetZhPws(by, GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7252))));
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7266)) != null)
            {
                SetQtPws(by, GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7280))));
            }
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7294)) != null)
            {
                // Pass-point thresholds and the amounts set further down go through ParseDecimal,
                // so these attribute values are expected to be numeric text.
                SetTechPassPoint(by, ParseDecimal(GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7322)))));
            }
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7350)) != null)
            {
                SetTechLastPassPoint(by, ParseDecimal(GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7384)))));
            }
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7418)) != null)
            {
                SetIsDaFenPanDingPass(by, GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7458))));
            }
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7498)) != null)
            {
                SetPbjCalcType(by, GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7524))));
            }
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7550)) != null)
            {
                SetTechDfType(by, GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7574))));
            }
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7598)) != null)
            {
                SetEconomicDfType(by, GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7630))));
            }
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7662)) != null)
            {
                SetZhDfType(by, GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7682))));
            }
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7702)) != null)
            {
                SetQtDfType(by, GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7722))));
            }
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7742)) != null)
            {
                SetZgj(by, ParseDecimal(GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7752)))));
            }
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7762)) != null)
            {
                SetZlje(by, ParseDecimal(GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7774)))));
            }
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7786)) != null)
            {
                SetTbrCalcJzzType(by, GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7818))));
            }
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7850)) != null)
            {
                SetEcoPassPoint(by, ParseDecimal(GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7878)))));
            }
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7906)) != null)
            {
                SetEcoLastPassPoint(by, ParseDecimal(GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7940)))));
            }
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7974)) != null)
            {
                SetZhPassPoint(by, ParseDecimal(GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(7998)))));
            }
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(8022)) != null)
            {
                SetZhLastPassPoint(by, ParseDecimal(GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(8052)))));
            }
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(8082)) != null)
            {
                SetQtPassPoint(by, ParseDecimal(GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(8106)))));
            }
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(8130)) != null)
            {
                SetQtLastPassPoint(by, ParseDecimal(GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(8160)))));
            }
            if (GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(8190)) != null)
            {
                // This is the only basic-information field parsed as an integer rather than kept
                // as text or decimal.
                SetChuBuPws(by, ParseInt(GetNodeValue(GetAttributeByName(GetAttributes(a2), ResourceStrings.ResourceStrings.GetString(8210)))));
            }
            #endregion

            #region 权重
            // Every element with this tag is visited in document order. Each one is tested against
            // four type values, and the matching weight is written into the entity. If several
            // elements share a type, the last one with a non-empty value wins. An empty value is
            // skipped, so it cannot blank out an earlier weight.
            foreach (XmlNode node in (XmlNodeList)GetXmlElementsByTag(doc, ResourceStrings.ResourceStrings.GetString(8230)))
            {
                // A weight is copied only when two things hold: the type attribute equals the
                // expected resource value, and the value attribute is not empty text.
                if (AreStringsEqual(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8242))).ToString(), ResourceStrings.ResourceStrings.GetString(8254))
                    && !IsTextEmpty(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8260)))))
                {
                    SetEcoHeavyweights(by, ParseDecimal(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8268)))));
                }
                if (AreStringsEqual(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8276))).ToString(), ResourceStrings.ResourceStrings.GetString(8288))
                    && !IsTextEmpty(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8294)))))
                {
                    SetTechHeavyweights(by, ParseDecimal(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8302)))));
                }
                if (AreStringsEqual(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8310))).ToString(), ResourceStrings.ResourceStrings.GetString(8322))
                    && !IsTextEmpty(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8328)))))
                {
                    SetZhongHeHeavyweights(by, ParseDecimal(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8336)))));
                }
                if (AreStringsEqual(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8344))).ToString(), ResourceStrings.ResourceStrings.GetString(8356))
                    && !IsTextEmpty(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8362)))))
                {
                    SetQiTaHeavyweights(by, ParseDecimal(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8370)))));
                }
            }
            #endregion

            // The parameter row is inserted before any scoring point. The in-memory entity stays
            // in use afterwards, because the scoring-point loops read its Pws fields.
            InsertEntity(by, GetDBOptBase(ziEvalHelper));

            #region 评分点
            // This second guid-based command runs before the scoring-point inserts, following the
            // same build pattern as the one for the parameter row.
            ExecuteNonQueryCommand(GetDBOptBase(ziEvalHelper), ConcatThreeStrings(ResourceStrings.ResourceStrings.GetString(8378), m_sBiaoDuanGuid, ResourceStrings.ResourceStrings.GetString(8472)));
            // For this group, the type is not fixed. Every child of a matching element becomes a
            // scoring-point row whose type is parsed as an integer from an attribute on the parent
            // element. The row's name comes from an attribute on the child itself, with an empty
            // string as the default.
            foreach (XmlNode node in (XmlNodeList)GetXmlElementsByTag(doc, ResourceStrings.ResourceStrings.GetString(8478)))
            {
                foreach (XmlNode node2 in (XmlNodeList)GetChildNodes(node))
                {
                    // ReadPfdInfoNode builds the base scoring-point entity from the node. The loop
                    // then only overrides the type and name before inserting.
                    var wk = (PingBiao_PFD)ReadPfdInfoNode(this, node2);
                    SetPfdType(wk, ParseInt(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8490)))));
                    SetPfdName(wk, CommonFunctions.GetAttributeName(node2, ResourceStrings.ResourceStrings.GetString(8506), ""));
                    InsertEntity(wk, GetDBOptBase(ziEvalHelper));
                }
            }

            // Elements with this tag become type 1 scoring points. The Pws override in this loop
            // is tied to the parameter entity's EconomicPws.
            foreach (XmlNode node in (XmlNodeList)GetXmlElementsByTag(doc, ResourceStrings.ResourceStrings.GetString(8518)))
            {
                var pfd = (PingBiao_PFD)ReadPfdInfoNode(this, node);
                SetPfdType(pfd, 1);
                // DangCi is set only when the attribute exists and its value is non-null.
                // Otherwise it stays as ReadPfdInfoNode left it.
                if (GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8542)) != null
                    && GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8564))) != null)
                {
                    SetPfdDangCi(pfd, GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8586))));
                }
                // Pws becomes -100 when the attribute is missing or its text is empty, and the
                // parsed integer otherwise. For example, a value of "5" gives 5, while an empty
                // value gives -100.
                SetPfdPws(pfd, GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8608)) == null || IsTextEmpty(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8634)))) ? -100 : ParseInt(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8660)))));
                // If the section-level EconomicPws equals either of two resource values, every
                // type 1 row gets Pws -100, whatever its own attribute held. Using the earlier
                // example, a row that parsed to 5 still ends up as -100.
                if (AreStringsEqual(GetEconomicPws(by), ResourceStrings.ResourceStrings.GetString(8686)) || AreStringsEqual(GetEconomicPws(by), ResourceStrings.ResourceStrings.GetString(8692)))
                {
                    SetPfdPws(pfd, -100);
                }
                InsertEntity(pfd, GetDBOptBase(ziEvalHelper));
            }

            // Type 2 scoring points follow the same DangCi and Pws rules as type 1. Here the
            // forced -100 depends on the entity's TechPws, which is the later of the two TechPws
            // assignments when both were present.
            foreach (XmlNode node in (XmlNodeList)GetXmlElementsByTag(doc, ResourceStrings.ResourceStrings.GetString(8700)))
            {
                var pfd = (PingBiao_PFD)ReadPfdInfoNode(this, node);
                SetPfdType(pfd, 2);
                if (GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8716)) != null
                    && GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8738))) != null)
                {
                    SetPfdDangCi(pfd, GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8760))));
                }
                SetPfdPws(pfd, GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8782)) == null || IsTextEmpty(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8800)))) ? -100 : ParseInt(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8818)))));
                // Each scoring-point row is checked against the parameter entity's TechPws, not
                // anything on its own node.
                if (AreStringsEqual(GetTechPws(by), ResourceStrings.ResourceStrings.GetString(8836)) || AreStringsEqual(GetTechPws(by), ResourceStrings.ResourceStrings.GetString(8842)))
                {
                    SetPfdPws(pfd, -100);
                }
                InsertEntity(pfd, GetDBOptBase(ziEvalHelper));
            }

            // Type 3 scoring points use the same per-node rules. Their forced -100 depends on
            // ZhPws, which was read without a presence check.
            foreach (XmlNode node in (XmlNodeList)GetXmlElementsByTag(doc, ResourceStrings.ResourceStrings.GetString(8850)))
            {
                var pfd = (PingBiao_PFD)ReadPfdInfoNode(this, node);
                SetPfdType(pfd, 3);
                if (GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8862)) != null
                    && GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8884))) != null)
                {
                    SetPfdDangCi(pfd, GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8906))));
                }
                SetPfdPws(pfd, GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8928)) == null || IsTextEmpty(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8942)))) ? -100 : ParseInt(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8956)))));
                // Comparing ZhPws against two resource values decides whether every type 3 row in
                // this section loses its own Pws value.
                if (AreStringsEqual(GetZhPws(by), ResourceStrings.ResourceStrings.GetString(8970)) || AreStringsEqual(GetZhPws(by), ResourceStrings.ResourceStrings.GetString(8976)))
                {
                    SetPfdPws(pfd, -100);
                }
                InsertEntity(pfd, GetDBOptBase(ziEvalHelper));
            }

            // Elements with this tag are stored with type code 9. Their Pws override is tied to
            // QtPws, which is set only if its attribute passed the earlier presence check.
            foreach (XmlNode node in (XmlNodeList)GetXmlElementsByTag(doc, ResourceStrings.ResourceStrings.GetString(8984)))
            {
                var pfd = (PingBiao_PFD)ReadPfdInfoNode(this, node);
                SetPfdType(pfd, 9);
                if (GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(8996)) != null
                    && GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(9018))) != null)
                {
                    SetPfdDangCi(pfd, GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(9040))));
                }
                SetPfdPws(pfd, GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(9062)) == null || IsTextEmpty(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(9076)))) ? -100 : ParseInt(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(9090)))));
                // When QtPws was never set, the entity keeps its default, and these comparisons
                // run against that default.
                if (AreStringsEqual(GetQtPws(by), ResourceStrings.ResourceStrings.GetString(9104)) || AreStringsEqual(GetQtPws(by), ResourceStrings.ResourceStrings.GetString(9110)))
                {
                    SetPfdPws(pfd, -100);
                }
                InsertEntity(pfd, GetDBOptBase(ziEvalHelper));
            }

            // A second element tag is also stored as type 9, under the same QtPws rule, so rows
            // from both tags share one type code in the table.
            foreach (XmlNode node in (XmlNodeList)GetXmlElementsByTag(doc, ResourceStrings.ResourceStrings.GetString(9118)))
            {
                var pfd = (PingBiao_PFD)ReadPfdInfoNode(this, node);
                SetPfdType(pfd, 9);
                if (GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(9130)) != null
                    && GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(9152))) != null)
                {
                    SetPfdDangCi(pfd, GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(9174))));
                }
                SetPfdPws(pfd, GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(9196)) == null || IsTextEmpty(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(9210)))) ? -100 : ParseInt(GetNodeValue(GetAttributeByName(GetAttributes(node), ResourceStrings.ResourceStrings.GetString(9224)))));
                // This is the same QtPws check as in the previous loop, but it uses its own pair
                // of resource ids for the compared values.
                if (AreStringsEqual(GetQtPws(by), ResourceStrings.ResourceStrings.GetString(9238)) || AreStringsEqual(GetQtPws(by), ResourceStrings.ResourceStrings.GetString(9244)))
                {
                    SetPfdPws(pfd, -100);
                }
                // Each scoring point is inserted one at a time inside its loop. If an insert fails
                // partway, the rows written before it stay in place unless the database helper
                // undoes them.
                InsertEntity(pfd, GetDBOptBase(ziEvalHelper));
            }
            #endregion
        }
    }
}
