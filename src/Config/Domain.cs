/*
 * Holds the concrete domain types. CKeyValueType reads KeyValuePair entries from its XML node into
 * a key-to-typed-value dictionary. It builds a list editor from that dictionary and maps stored
 * values back to their keys for display. CListDomain is the shared base for list-style domains and
 * adds nothing to CDomain.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing.Design;
using System.Windows.Forms.Design;

using DesktopHelp;
using DesktopHelp.CustomProperty;

namespace Config
{
    class CListDomain : CDomain
    {
        public CListDomain(XmlNode vNode): base(vNode) 
        {
            
        }
        
    }
    class CKeyValueType : CListDomain
    {
        /// <summary>
        /// Maps each display key to its value, already converted to m_ValueType, so lookups in
        /// ToDisplayValue compare typed values.
        /// </summary>
        private Dictionary<string, object> m_Dic = new Dictionary<string, object>();
        public CKeyValueType(XmlNode vNode)
            : base(vNode)
        { 
            //<Domain Name="System.String" DomainType="KeyValueMap" Type="System.String">
            //<KeyValuePair Key="是" >
            //    <Value>是</Value>
            //</KeyValuePair >
            //<KeyValuePair Key="否" >
            //    <Value>否</Value>
            //</KeyValuePair >
            //</Domain >
            m_ValueType = System.Type.GetType(CDesktopHelp.XMLAtt<string>(vNode, "Type", "System.String"));
            // Each pair is read independently. A pair without a Value child, or whose text cannot
            // be converted to the domain type, throws inside the try and is skipped. A repeated
            // Key overwrites the earlier entry.
            foreach (XmlNode node in vNode.SelectNodes("KeyValuePair"))
            {
                try
                {
                    XmlNode nodeValue = node.SelectSingleNode("Value");
                    // A pair with no Key attribute is stored under the literal key "Key".
                    m_Dic[CDesktopHelp.XMLAtt<string>(node, "Key", "Key")] = Convert.ChangeType(nodeValue.InnerXml, m_ValueType);
                }
                catch 
                {
                }
            }

            // The editor receives the same dictionary instance, so the grid's choices are exactly
            // the pairs that loaded successfully.
            Editor = new CListPropertyEditor(m_Dic);
        }

        /// <summary>
        /// Reverse lookup: returns the first key whose value equals the input, or the input itself
        /// when no pair matches. The comparison uses Equals, so the input must already have the
        /// domain's type.
        /// </summary>
        public override object ToDisplayValue(object vValue)
        {
            foreach (var item in this.m_Dic)
            {
                if (vValue == null && item.Value == null)
                {
                    return item.Key;
                }
                if (item.Value != null && item.Value.Equals(vValue))
                {
                    return item.Key;
                }
            }
            return vValue;
        }
    }
    class CRangeDoman : CDomain 
    {
    }
}
