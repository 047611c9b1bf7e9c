/*
 * Stand-in for the host SDK's helper class DesktopHelp.CDesktopHelp: XML attribute and dictionary
 * readers, paths relative to the host program, logging, and messages to other add-ins, which the
 * host stand-in (DesktopHost.HostApplication) delivers.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Xml;

namespace DesktopHelp
{
    public class CDesktopHelp
    {
        public IApplication m_App;
        private readonly string m_strAddInName;

        public CDesktopHelp(IApplication vApp, string strAddInName)
        {
            m_App = vApp;
            m_strAddInName = strAddInName;
        }

        private static T ConvertTo<T>(object vValue, T vDefault)
        {
            if (vValue is T)
            {
                return (T)vValue;
            }
            try
            {
                return (T)Convert.ChangeType(vValue, typeof(T), CultureInfo.InvariantCulture);
            }
            catch
            {
                return vDefault;
            }
        }

        /// <summary>The attribute converted to T; the default when it is missing or does not convert.</summary>
        public static T XMLAtt<T>(XmlNode vNode, string strName, T vDefault)
        {
            XmlAttribute att = vNode == null || vNode.Attributes == null ? null : vNode.Attributes[strName];
            return att == null ? vDefault : ConvertTo(att.Value, vDefault);
        }

        /// <summary>The entry converted to T; the default for a null dictionary, a missing entry or a null value.</summary>
        public static T DicValue<T>(IDictionary vDic, string strKey, T vDefault)
        {
            if (vDic == null || !vDic.Contains(strKey) || vDic[strKey] == null)
            {
                return vDefault;
            }
            return ConvertTo(vDic[strKey], vDefault);
        }

        public static bool CheckNullAndType(object vObj, Type vType)
        {
            return vObj != null && vType.IsInstanceOfType(vObj);
        }

        public static bool CheckBitMask(Enum vValue, Enum vMask)
        {
            long mask = Convert.ToInt64(vMask);
            return (Convert.ToInt64(vValue) & mask) == mask;
        }

        public static void AppendXmlAttribute(XmlDocument vDoc, XmlNode vNode, string strName, string strValue)
        {
            XmlAttribute att = vDoc.CreateAttribute(strName);
            att.Value = strValue;
            vNode.Attributes.Append(att);
        }

        /// <summary>Sets the attribute, creating it when it is missing.</summary>
        public void AppendXmlAtt(XmlNode vNode, string strName, string strValue)
        {
            XmlAttribute att = vNode.Attributes[strName];
            if (att == null)
            {
                AppendXmlAttribute(vNode.OwnerDocument, vNode, strName, strValue);
                return;
            }
            att.Value = strValue;
        }

        /// <summary>A path relative to the host program's folder, in this system's separators.</summary>
        public string AbsoluteFile(string strRelative)
        {
            string strPath = strRelative.Replace('\\', Path.DirectorySeparatorChar);
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strPath));
        }

        public void Log(Exception e)
        {
            Console.Error.WriteLine("[{0}] {1}: {2}", m_strAddInName, e.GetType().Name, e.Message);
        }

        /// <summary>Sends an event to the add-in connected under strOwner; its Result, or null where there is none.</summary>
        public object SendMessage(geoEventType vType, string strOwner, object vValue)
        {
            DesktopHost.HostApplication host = m_App as DesktopHost.HostApplication;
            if (host == null)
            {
                return null;
            }
            IDesktopEvent evt = host.Send(strOwner, vType, vValue);
            return evt == null ? null : evt.Result;
        }
    }
}
