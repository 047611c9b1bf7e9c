/*
 * Wraps an XML configuration document loaded from a file or stream. Settings live as nested
 * "Config" elements under a "ConfigItems" node, each named by a Name attribute. A
 * backslash-separated path is resolved one segment at a time. Read, save, delete and clear work on
 * the node a path resolves to, and values in "EncryptString" nodes pass through the shared CConfig
 * encryptor. Opening uses an exclusive, retried file stream, and a document that fails to load is
 * replaced by an empty default layout. A file watcher reports size changes through
 * ConfigFileChanged, and it is muted while the class itself writes the file.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Collections;
using System.Threading;
using System.IO;

using DesktopHelp;
using DesktopHelp.Security;

namespace SyveVik
{
    public class CConfigFileBase
    {
        #region 包涵文件操作
        #region Define Internal Variant
        #region Normal Use
        public XmlDocument m_Doc;
        protected FileSystemWatcher m_Watcher;
        protected CDesktopHelp m_Help;
        protected string m_strConfigFile;

        /// <summary>
        /// Set only for the duration of Save so that the watcher's change event, if it still fires,
        /// is ignored for the class's own writes.
        /// </summary>
        private bool m_bSaving;
        public bool Saving
        {
            get { return m_bSaving; }
            set { m_bSaving = value; }
        }

        /// <summary>
        /// 最大缓存容量
        /// </summary>
        public int MaxCacheAction { get; set; }

        #endregion
        #endregion

        /// <summary>
        /// Releases the file watcher when the object is collected, since nothing else in this class
        /// disposes it.
        /// </summary>
        ~CConfigFileBase()
        {
            if (this.m_Watcher != null)
            {
                this.m_Watcher.Dispose();
                this.m_Watcher = null;
            }
        }

        /// <summary>
        /// Loads from an already open stream; no file name is kept, so no watcher is started in
        /// this case.
        /// </summary>
        public CConfigFileBase(System.IO.FileStream vStream, CDesktopHelp vHelp)
        {
            this.MaxCacheAction = 100;
            this.m_Help = vHelp;
            this.OpenConfig(vStream);
        }

        public CConfigFileBase(string strFile, CDesktopHelp vHelp)
        {
            this.MaxCacheAction = 100;
            this.m_Help = vHelp;

            this.m_strConfigFile = strFile;

            //<2.Open file
            FileStream vStream = this.OpenFileStream(strFile, FileMode.OpenOrCreate);
            // If the file cannot be opened, the constructor returns with no document loaded and no
            // watcher.
            if (vStream == null)
            {
                return;
            }
            if (!this.OpenConfig(vStream)) 
            {
                return;
            }

            // The stream is closed after loading, so later saves must open the file again.
            vStream.Close();

            WatchFile();
        }

        /// <summary>
        /// Base implementation ignores external changes; derived classes override it to react to
        /// edits made outside this object.
        /// </summary>
        public virtual bool ConfigFileChanged()
        {
            return true;                 
        }

        private void WatchFile()
        {
            m_Watcher = new FileSystemWatcher();
            FileInfo fileInfo = new FileInfo(this.m_strConfigFile);
            m_Watcher.Path = fileInfo.Directory.FullName;
            m_Watcher.Filter = fileInfo.Name;
            // Only size changes are watched, so an external edit that leaves the file length
            // unchanged raises no event.
            m_Watcher.NotifyFilter = NotifyFilters.Size;
            m_Watcher.Changed += new FileSystemEventHandler(m_Watcher_Changed);
            m_Watcher.EnableRaisingEvents = true;
        }

        private void m_Watcher_Changed(object sender, FileSystemEventArgs e)
        {
            if (this.Saving)
            {
                return;
            }
            ConfigFileChanged();
        }

        /// <summary>
        /// Rewrites the whole stream. It seeks to the start and truncates so that a shorter
        /// document leaves no trailing bytes from the old content. Watcher events are turned off
        /// around the write.
        /// </summary>
        public bool Save(FileStream vStream)
        {
            vStream.Seek(0, SeekOrigin.Begin);
            vStream.SetLength(0);

            if (m_Watcher != null)
            {
                m_Watcher.EnableRaisingEvents = false;
            }

            this.Saving = true;
            m_Doc.Save(vStream);
            vStream.Flush();
            this.Saving = false;

            if (m_Watcher != null)
            {
                m_Watcher.EnableRaisingEvents = true;
            }
            return true;
        }
        #endregion

        #region 操作
        public XmlNode AnchorNode(string strConfigPath,bool bCreateNodeExist)
        {
            string[] strArr = strConfigPath.Split(new char[] { '\\' });
            XmlNode ret = null;
            XmlNode parentNode = m_Doc.DocumentElement.SelectSingleNode("//ConfigItems");
            foreach (string name in strArr)
            {
                // A name containing an apostrophe is quoted with double quotes so the XPath
                // literal stays well formed.
                string quote = name.Contains("'") ? "\"" : "'";
                string xpath = "Config[@Name=" + quote;
                xpath += name;
                xpath += quote + "]";
                ret = FindOrCreateNode(parentNode, xpath, name,bCreateNodeExist);
                if (ret == null)
                {
                    return null;
                }
                parentNode = ret;
            }

            return ret;
        }

        /// <summary>
        /// Creates the path if needed, overwrites the descriptive attributes, then writes the
        /// value. The node is changed only in memory; nothing here writes the file.
        /// </summary>
        public virtual bool SaveValue(string strPath, bool bVisible, string strType, string strVariantType, string strDesc, string strCaption, object vValue)
        {
            System.Xml.XmlNode node = this.AnchorNode(strPath, true);
            if (node == null)
            {
                return false;
            }

            this.m_Help.AppendXmlAtt(node, "Visible", bVisible.ToString());
            this.m_Help.AppendXmlAtt(node, "Type", strType);
            this.m_Help.AppendXmlAtt(node, "VariantType", strVariantType);
            this.m_Help.AppendXmlAtt(node, "Description", strDesc);
            this.m_Help.AppendXmlAtt(node, "Caption", strCaption);
            return this.SaveConfigValue(node, vValue, strType);
        }

        /// <summary>
        /// Returns null for a missing path; otherwise a dictionary from the host's object factory
        /// holding the node's attributes and its decrypted value text.
        /// </summary>
        public IDictionary ReadValue(string strPath)
        {
            System.Xml.XmlNode node = this.AnchorNode(strPath, false);
            if (node == null)
            {
                return null;
            }
            IDictionary dic = (m_Help.m_App as IObjectFactory).CreateDictionary();
            dic["Path"] = strPath;
            dic["Visible"] = CDesktopHelp.XMLAtt<bool>(node, "Visible", false);
            dic["Type"] = CDesktopHelp.XMLAtt<string>(node, "Type", "System.String");
            dic["VariantType"] = CDesktopHelp.XMLAtt<string>(node, "VariantType", "System.String");
            dic["Description"] = CDesktopHelp.XMLAtt<string>(node, "Description", "");
            // Caption falls back to the node's Name when no Caption attribute is set.
            dic["Caption"] = CDesktopHelp.XMLAtt<string>(node, "Caption", CDesktopHelp.XMLAtt<string>(node,"Name",""));
            dic["Name"] = CDesktopHelp.XMLAtt<string>(node, "Name", "");
            dic["Value"] = this.ReadConfigValue(node, (string)dic["Type"]);
            return dic;
        }

        public bool DeleteConfig(string strPath)
        {
            XmlNode node = this.AnchorNode(strPath, false);
            if (node == null)
            {
                return false;
            }
            // Removes the node together with all its descendants.
            node.ParentNode.RemoveChild(node);
            return true;
        }

        public bool ClearChild(string strPath)
        {
            XmlNode node = this.AnchorNode(strPath, false);
            if (node == null)
            {
                return false;
            }

            // Only child "Config" elements are removed; the node's own Value element and
            // attributes stay.
            foreach (XmlNode childN in node.SelectNodes("Config"))
            {
                node.RemoveChild(childN);
            }
            return true;
        }
        #endregion

        #region 使用和通用方法

        /// <summary>
        /// Makes sure a Value element exists before anything else, so even a null value leaves the
        /// node with an empty Value child. A null value keeps any existing text unchanged.
        /// </summary>
        private bool SaveConfigValue(XmlNode vNode, object vObj, string strType) 
        {
            XmlNode nodeValue = vNode.SelectSingleNode("Value");
            if (nodeValue == null)
            {
                nodeValue = m_Doc.CreateElement("Value");
                vNode.AppendChild(nodeValue);
            }
            if (vObj == null)
            {
                return true;
            }
            string strValue = vObj.ToString();

            // Encryption is chosen by the node's Type attribute, not by VariantType.
            switch (strType)
            {
                case "EncryptString":
                    strValue = CConfig.m_Code.Encryp(strValue);
                    break;
                default:
                    break;
            }
            nodeValue.InnerText = strValue;
            return true;
        }

        private string ReadConfigValue(XmlNode vNode, string strType)
        {
            // A node without a Value element reads as null, and an empty value is returned as-is
            // without passing through decryption.
            XmlNode nodeValue = vNode.SelectSingleNode("Value");
            if (nodeValue == null)
            {
                return null;
            }
            string strValue = nodeValue.InnerText;
            if (string.IsNullOrEmpty(strValue))
            {
                return strValue;
            }
            switch (strType)
            {
                case "EncryptString":
                    strValue = CConfig.m_Code.Decryp(strValue);
                    break;
                default:
                    break;
            }
            return strValue;
        }

        #region File Manual
        /// <summary>
        /// 打开XMLDoc
        /// </summary>
        protected bool OpenConfig(FileStream vStream)
        {
            // Disabling the resolver keeps Load from fetching external DTDs or entities referenced
            // by the file.
            m_Doc = new XmlDocument();
            m_Doc.XmlResolver = null;

            //Operate Config File Stream
            try
            {
                vStream.Seek(0, SeekOrigin.Begin);
                m_Doc.Load(vStream);
                return true;
            }
            catch(Exception e) 
            {
                // A failed load is logged and then replaced by a default document instead of
                // failing the constructor.
                m_Help.Log(e);
            }

            //Failed..We Load A Default Config File Xml for user.
            #region Load A Default Config File Xml
            //定义默认的配置文件数据
            m_Doc = new XmlDocument();
            // The default layout is a ConfigRoot element with an AutoSaveSecond attribute of 300,
            // plus empty ConfigItems and ConfigUI children; it is saved over the unreadable
            // content right away.
            XmlNode defaultConfig = m_Doc.AppendChild(m_Doc.CreateElement("ConfigRoot"));
            
            CDesktopHelp.AppendXmlAttribute(m_Doc, defaultConfig, "AutoSaveSecond", "300");

            defaultConfig.AppendChild(m_Doc.CreateElement("ConfigItems"));
            defaultConfig.AppendChild(m_Doc.CreateElement("ConfigUI"));

            Save(vStream);
            #endregion
            return true;
        }
        /// <summary>
        /// 打开FileStream
        /// </summary>
        protected FileStream OpenFileStream(string strFile, FileMode vOpenMode)
        {
            // Opens with FileShare.None, retrying on any failure except a missing directory. That
            // is up to 1000 attempts with a 100 ms pause after each, about 100 seconds, before
            // giving up with null.
            int index = 0;
            FileStream vStream;

            while (true)
            {
                index++;
                if (index > 1000)
                {
                    return null;
                }
                try
                {
                    vStream = new FileStream(strFile, vOpenMode, FileAccess.ReadWrite, FileShare.None);
                    break;
                }
                catch (DirectoryNotFoundException)
                {
                    return null;
                }
                catch
                {
                }

                Thread.Sleep(100);
            }
            return vStream;
        }

        protected XmlNode FindOrCreateNode(XmlNode vParentNode, string strXPath, string strNodeName,bool bCreateNodeExist)
        {
            XmlNode node = null;
            try
            {
                // An XPath that fails to evaluate, or a null parent, is caught here and treated as
                // no match.
                node = vParentNode.SelectSingleNode(strXPath);
            }
            catch { }



            if (node != null) return node;
            if (!bCreateNodeExist)
            {
                return null;
            }

            // A null parent, which happens when the document has no ConfigItems element, cannot
            // receive a new node, so null is returned even when creation was requested.
            if (vParentNode == null)
            {
                return null;
            }

            // New levels are created as Config elements of type ConfigFolder named after the path
            // segment, so a later lookup by the same XPath finds them.
            XmlElement elem = m_Doc.CreateElement("Config");
            CDesktopHelp.AppendXmlAttribute(m_Doc, elem, "Name", strNodeName);
            CDesktopHelp.AppendXmlAttribute(m_Doc, elem, "Type", "ConfigFolder");

            vParentNode.AppendChild(elem);
            return elem;
        }
        #endregion
        
        #endregion
    }
}
