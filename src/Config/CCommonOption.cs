/*
 * Turns a list of XML "Property" entries into property descriptors that show selected
 * configuration values in a property grid. The constructor walks each entry and calls
 * CreateProperty, which reads the entry's ConfigPath, Category and Domain attributes. It looks the
 * path up in the supplied config file and resolves the named domain under the domain node. Each
 * entry that resolves becomes a CConfigProperty and is added to the inherited property collection.
 * The descriptors keep the config file and path, not the values, so later reads and writes go
 * straight to the file's XML.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Drawing.Design;

using DesktopHelp;
using DesktopHelp.CustomProperty;
using SyveVik;
using DesktopHelp.Security;

namespace Config
{
    class CCommonOption : CCustomProperty
    {
        private XmlNode m_NodeProperties;
        private XmlNode m_NodeDomain;

        public CCommonOption(CConfigFileBase vBaseFile,XmlNode vNodeProperties,XmlNode vNodeDomain)
        {
            m_NodeProperties = vNodeProperties;
            m_NodeDomain = vNodeDomain;

            // Only direct "Property" children are used, and entries for which CreateProperty
            // returns null are dropped without notice, so the grid may show fewer rows than there
            // are entries.
            foreach (XmlNode item in vNodeProperties.SelectNodes("Property"))
            {
                PropertyDescriptor property = CreateProperty(vBaseFile, item,vNodeDomain);
                if (property != null)
                {
                    this.m_PropertyColl.Add(property);
                }
            }
        }

        /// <summary>
        /// Looks up the Domain child whose Name attribute equals strName; an empty name or an
        /// unknown name falls back to a plain CDomain.
        /// </summary>
        private CDomain CreateDomain(string strName,XmlNode vNodeDomain)
        {
            XmlNode node = vNodeDomain.SelectSingleNode(string.Format("Domain[@Name='{0}']", strName));
            if (node == null) 
            {
                // A plain CDomain converts values to string and shows them unchanged, so
                // properties without a matching domain still display their raw text.
                return new CDomain();
            }
            // Returns null for any DomainType other than the one the factory knows;
            // CConfigProperty then treats the value as an unconverted string.
            return CDomain.CreateDomain(node);
        }

        private PropertyDescriptor CreateProperty(CConfigFileBase vBaseFile,XmlNode vNode,XmlNode vNodeDomain)
        {
            // An entry without a ConfigPath cannot be bound to any config node and is skipped.
            string path = CDesktopHelp.XMLAtt<string>(vNode, "ConfigPath", "");
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            // ReadValue returns null when the path does not exist in the file, so properties are
            // only created for nodes that are already present.
            IDictionary dic = vBaseFile.ReadValue(path);
            if (dic == null)
            {
                return null;
            }

            string strCat = CDesktopHelp.XMLAtt<string>(vNode, "Category", "");

            string strDomain = CDesktopHelp.XMLAtt<string>(vNode, "Domain", "");
            CDomain domain = CreateDomain(strDomain, vNodeDomain);

            string vVariantType = CDesktopHelp.DicValue<string>(dic, "VariantType", "System.String");
            // Type.GetType resolves the stored VariantType name such as "System.Int32"; a name it
            // cannot resolve yields a null type rather than an exception.
            Type vType = Type.GetType(vVariantType);

            return new CConfigProperty(CDesktopHelp.DicValue<string>(dic, "Name", ""), vType, strCat, path, vBaseFile, domain);
        }
    }    
}
