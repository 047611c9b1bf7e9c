/*
 * Describes the set of allowed values for a configuration property. It holds the target type used
 * to convert stored strings, and optionally a UI editor. A static factory picks a subclass from a
 * domain XML node's DomainType attribute. ToDisplayValue is the hook that subclasses override to
 * show something other than the raw value.
 */
using System;
using System.Xml;
using DesktopHelp;
using System.Drawing.Design;
using DesktopHelp.CustomProperty;

namespace Config
{
    class CDomain
    {
        protected Type m_ValueType;
        protected XmlNode m_DomainNode;

        public UITypeEditor Editor { get; set; }

        /// <summary>
        /// Used when no domain is defined for a property: values convert to string and display
        /// as-is.
        /// </summary>
        public CDomain() 
        {
            m_ValueType = typeof(string);
        }

        public CDomain(XmlNode vDomainNode) 
        {
            m_DomainNode = vDomainNode;
            // The Type attribute defaults to System.String; a name Type.GetType cannot resolve
            // leaves m_ValueType null, which StringValueToValue handles by returning the input
            // string.
            m_ValueType = System.Type.GetType(CDesktopHelp.XMLAtt<string>(vDomainNode, "Type", "System.String"));
        }

        /// <summary>
        /// Converts a stored string to the domain's type with Convert.ChangeType. For example, "12"
        /// with System.Int32 becomes 12, while "abc" fails the conversion and is returned unchanged
        /// as a string.
        /// </summary>
        public object StringValueToValue(string strValue) 
        {
            object objValue;

            if (m_ValueType != null)
            {
                try
                {
                    objValue = System.Convert.ChangeType(strValue, m_ValueType);
                }
                catch
                {
                    objValue = strValue;
                }
            }
            else 
            {
                return strValue;
            }
           
            return objValue;
        }

        /// <summary>
        /// Only "KeyValueMap" produces a domain; an empty or unrecognized DomainType yields null,
        /// not a plain CDomain.
        /// </summary>
        public static CDomain CreateDomain(XmlNode vNode)
        {
            string type = CDesktopHelp.XMLAtt<string>(vNode, "DomainType","");
            switch (type)
            {
                case "KeyValueMap":
                    return new CKeyValueType(vNode);
                default:
                    return null;
            }
        }

        public virtual object ToDisplayValue(object vValue) { return vValue; }
    }
}
