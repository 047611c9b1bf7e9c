/*
 * Exposes a single configuration node as a property-grid property. Every getter and SetValue
 * re-reads the node through the config file's ReadValue, so the grid always reflects the current
 * XML rather than a cached copy. On the way out, a domain can convert the stored string to a typed
 * value and map it to a display key. On the way in, the node's existing attributes are read back
 * and rewritten unchanged alongside the new value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using DesktopHelp;
using DesktopHelp.CustomProperty;

using SyveVik;
using DesktopHelp.Security;

namespace Config
{
    class CConfigProperty : CCustomPropertyDescriptor
    {
        private string m_strName;
        private Type m_Type;
        private string m_strCategory;
        private string m_ConfigPath;
        private CConfigFileBase m_ConfigFile;
        private CDomain m_Domain;

        /// <summary>
        /// The component argument passed to the overrides is ignored; everything is addressed
        /// through the config file and path held here.
        /// </summary>
        public CConfigProperty(string strName, Type type, string strCategory, string path, CConfigFileBase vBaseFile,CDomain vDomain)
            : base(strName, type)
        {
            this.m_ConfigFile = vBaseFile;
            this.m_strName = strName;
            this.m_Type = type;
            this.m_strCategory = strCategory;
            this.m_ConfigPath = path;
            this.m_Domain = vDomain;
        }

        public override object GetValue(object component)
        {
            // Reads the whole node on each call, so edits made to the XML elsewhere show up the
            // next time the grid asks.
            IDictionary dic = this.m_ConfigFile.ReadValue(this.m_ConfigPath);
            if (m_Domain == null)
            {
                return CDesktopHelp.DicValue<string>(dic, "Value", "");
            }
            // The typed conversion comes before the display lookup because the domain compares
            // values with Equals. For example, with a domain of type System.Int32 holding Key="On"
            // and Value 1, the stored "1" becomes the integer 1, which matches and displays as
            // "On". The string "1" would not match.
            object value = m_Domain.StringValueToValue(CDesktopHelp.DicValue<string>(dic, "Value", ""));
            return m_Domain.ToDisplayValue(value);
        }

        public override Type PropertyType
        {
            get
            {
                return m_Type;
            }
        }
        public override void SetValue(object component, object value)
        {
            // The current attributes are read first so that SaveValue, which rewrites every
            // attribute, keeps Visible, Type, VariantType, Description and Caption as they were
            // and only changes the value.
            IDictionary dic = this.m_ConfigFile.ReadValue(this.m_ConfigPath);

            this.m_ConfigFile.SaveValue(this.m_ConfigPath, CDesktopHelp.DicValue<bool>(dic, "Visible", false),
                CDesktopHelp.DicValue<string>(dic, "Type", "System.String"),
                CDesktopHelp.DicValue<string>(dic, "VariantType", "System.String"),
                CDesktopHelp.DicValue<string>(dic, "Description", ""),
                CDesktopHelp.DicValue<string>(dic, "Caption", this.m_strName),
                value);
        }

        public override string Category
        {
            get
            {
                return this.m_strCategory;
            }
        }
        public override string DisplayName
        {
            get
            {
                // An empty caption is returned when the node has disappeared since the property
                // was built.
                IDictionary dic = this.m_ConfigFile.ReadValue(this.m_ConfigPath);
                if (dic == null)
                {
                    return "";
                }
                // Falls back to the name given at construction when the node has no Caption
                // attribute.
                return CDesktopHelp.DicValue<string>(dic, "Caption", this.m_strName);
            }
        }
        public override object GetEditor(Type editorBaseType)
        {
            // A domain's editor, such as the list editor built for key/value domains, replaces the
            // default editor for the property type.
            if (m_Domain != null && m_Domain.Editor != null)
            {
                return m_Domain.Editor;
            }
            return base.GetEditor(editorBaseType);
        }

        public override string Description
        {
            get
            {
                // Like DisplayName, this re-reads the node each time and yields an empty string
                // once the path no longer exists.
                IDictionary dic = this.m_ConfigFile.ReadValue(this.m_ConfigPath);
                if (dic == null)
                {
                    return "";
                }
                return CDesktopHelp.DicValue<string>(dic, "Description", "");
            }
        }
    }
}
