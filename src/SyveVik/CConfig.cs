/*
 * Connects the configuration service to the host application and answers its configuration events.
 * On connection it locates the main config file, clears its read-only flag, and opens it together
 * with a sibling ".User" file. It then loads the list of paths that belong to the user file and
 * applies the environment variables the main file defines. Each config event is dispatched by
 * type. Read, enumerate, save, clear, delete and exist requests for a user path go to the user
 * file first and fall back to the main file when that call returns false; all other paths go only
 * to the main file.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using SyveVik;
using DesktopHelp;
using DesktopHelp.Security;


namespace SyveVik
{
    /// <summary>
    /// Config Class
    /// </summary>
    public class CConfig : IExtensibility, IDealEvent
    {
        #region Define Needed Regist Method
        #region Regist Destkop Event

        #region Define Executive Method
        /// <summary>
        /// Handles only the "Config.Option" command; any other command name returns false so the
        /// host can treat it as unhandled.
        /// </summary>
        private bool DealCommand(ICommandControl vCmd)
        {
            switch (vCmd.Name)
            {
                case "Config.Option":
                    return ShowOption();
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Opens the options form over the main config file only; the user file is not passed to
        /// it.
        /// </summary>
        private bool ShowOption()
        {
            Config.FormOption frmShow = new Config.FormOption();
            frmShow.ShowOption(this.m_ConfigFile, this.m_DicPropertyPage);
            return true;
        }
        #endregion
        #endregion
        #endregion

        #region IExtensibility
        private string m_strConfigFileName;//<<配置文件名..config.xml
        private string m_strConfigFileNameUser;

        private CConfigFile m_ConfigFile;
        private CConfigFile m_UserConfigFile;
        private Dictionary<string, IPageSheet> m_DicPropertyPage = new Dictionary<string, IPageSheet>(); //Config.xml 界面

        /// <summary>
        /// Used as a set of path prefixes whose settings live in the user file; the bool values are
        /// always true.
        /// </summary>
        private Dictionary<string,bool> m_DicListUserPath = new Dictionary<string,bool>();

        internal static CDesktopHelp m_Help;

        internal static CEncryption m_Code = new CEncryption();

        bool IExtensibility.OnConnection(object appObj, string szAddInName)
        {
            m_Code.Key = "ENCRYPTION_KEY_PLACEHOLDER";

            m_Help = new CDesktopHelp(appObj as IApplication, szAddInName);

            string defaultConfigValue = "";
            // A host-supplied CONFIGFILE entry in the object cache overrides the default relative
            // location.
            if (m_Help.m_App.ObjectCache.Exists("CONFIGFILE"))
            {
                defaultConfigValue = m_Help.m_App.ObjectCache["CONFIGFILE"].ToString();
            }

            //<<1.读取配置文件
            m_strConfigFileName = string.IsNullOrEmpty(defaultConfigValue) ? m_Help.AbsoluteFile(@"..\data\config\DradeVioDesktopConfig.xml") : defaultConfigValue;

            //<清除只读属性
            System.IO.FileAttributes attr = System.IO.File.Exists(m_strConfigFileName) ? System.IO.File.GetAttributes(m_strConfigFileName) : System.IO.FileAttributes.Normal;
            // The read-only flag is cleared because the file is later opened for read/write with
            // exclusive sharing and saved back.
            if (CDesktopHelp.CheckBitMask(attr, System.IO.FileAttributes.ReadOnly))
            {
                System.IO.File.SetAttributes(m_strConfigFileName, attr & ~System.IO.FileAttributes.ReadOnly);
            }

            m_ConfigFile = new CConfigFile(this.m_strConfigFileName, m_Help);


            System.IO.FileInfo info = new System.IO.FileInfo(this.m_strConfigFileName);
            // The user file sits beside the main one with ".User" before the extension, for
            // example "DradeVioDesktopConfig.xml" becomes "DradeVioDesktopConfig.User.xml".
            m_strConfigFileNameUser = info.FullName.Replace(info.Extension, ".User" + info.Extension);
            m_UserConfigFile = new CConfigFile(this.m_strConfigFileNameUser, m_Help);

            // The user-path list must be loaded after m_ConfigFile exists, since both loaders read
            // from the main file.
            LoadUserConfigPath();

            LoadEnvironmentVariant();
            return true;
        }

        private void LoadEnvironmentVariant()
        {
            // Passing false to AnchorNode means a missing section is left absent instead of being
            // created.
            System.Xml.XmlNode node = this.m_ConfigFile.AnchorNode("Config\\EnvironmentVariant", false);
            if (node == null)
            {
                return;
            }
            foreach (System.Xml.XmlNode child in node.ChildNodes)
            {
                System.Xml.XmlNode nodeValue = child.SelectSingleNode("Value");
                if (nodeValue != null) 
                {
                    // Sets each child's Name attribute to its Value text as a process environment
                    // variable; children without a Value element are ignored.
                    System.Environment.SetEnvironmentVariable(CDesktopHelp.XMLAtt<string>(child, "Name", ""), nodeValue.InnerText);
                }
            }
        }

        private void LoadUserConfigPath()
        {
            this.m_DicListUserPath.Clear();

            // Each child's Value text becomes one user path, and duplicates collapse into a single
            // key.
            System.Xml.XmlNode nodeList = this.m_ConfigFile.AnchorNode("Config\\UserConfigPath", false);
            if (nodeList == null)
            {
                return;
            }

            foreach (System.Xml.XmlNode child in nodeList.ChildNodes)
            {
                System.Xml.XmlNode nodeValue = child.SelectSingleNode("Value");
                if (nodeValue != null) 
                {
                    this.m_DicListUserPath[nodeValue.InnerText] = true;
                }
            }
        }

        bool IExtensibility.OnDisconnection()
        {
            m_Help = null;
            m_ConfigFile = null;
            m_Help = null;
            return true;
        }

        bool IExtensibility.OnInstanceCreated(object appObj, object ObjList, string szInstanceName)
        {
            return true;
        }

        bool IExtensibility.OnInstanceDestroyed()
        {
            return true;
        }

        bool IExtensibility.OnStartupComplete(object appObj) { return true; }
        #endregion

        #region Regist Desktop Event
        /// <summary>
        /// Decides whether a request targets the user file. The path comes from a dictionary's
        /// "Path" entry, or otherwise from the object's string form. It matches when it equals a
        /// registered path or lies beneath one. For example, with "A\B" registered, "A\B\C" matches
        /// but "A\BC" does not, because the prefix must be followed by a backslash.
        /// </summary>
        private bool IsUserConfig(object vObjConfig)
        {
            if (vObjConfig == null)
            {
                return false;
            }
            string path = "";

            if (CDesktopHelp.CheckNullAndType(vObjConfig, typeof(IDictionary)))
            {
                IDictionary dic = vObjConfig as IDictionary;
                path = CDesktopHelp.DicValue<string>(dic, "Path", "");
            }
            else 
            { 
                path = vObjConfig.ToString();
            }
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            if (this.m_DicListUserPath.ContainsKey(path))
            {
                return true;
            }
            foreach (KeyValuePair<string, bool> item in this.m_DicListUserPath)
            {
                if (path.Length >= item.Key.Length)
                {
                    if (string.Compare(path, item.Key) == 0)
                    {
                        return true;
                    }
                    if (path.StartsWith(item.Key + "\\"))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Each of these handlers prefers the user file for user paths. A false result from the
        /// user file means "not handled there", so the main file is tried next.
        /// </summary>
        public bool ReadValue(IDesktopEvent pEvent)
        {
            if (this.IsUserConfig(pEvent.EventValue))
            {
                if (m_UserConfigFile.ReadValue(pEvent))
                {
                    return true;
                }
            }
            return m_ConfigFile.ReadValue(pEvent);
        }

        public bool EnumChild(IDesktopEvent pEvent)
        {
            if (this.IsUserConfig(pEvent.EventValue))
            { 
                if (m_UserConfigFile.EnumChild(pEvent))
                {
                    return true;
                }
            }
            return m_ConfigFile.EnumChild(pEvent);
        }

        public bool SaveValue(IDesktopEvent pEvent)
        {
            if (this.IsUserConfig(pEvent.EventValue))
            {
                if (m_UserConfigFile.SaveValue(pEvent))
                {
                    return true;
                }
            }
            return m_ConfigFile.SaveValue(pEvent);
        }

        public bool ClearChild(IDesktopEvent pEvent)
        {
            if (this.IsUserConfig(pEvent.EventValue))
            {
                if (m_UserConfigFile.ClearChild(pEvent))
                {
                    return true;
                }
            }
            return m_ConfigFile.ClearChild(pEvent);
        }

        public bool DeleteConfig(IDesktopEvent pEvent)
        {
            if (this.IsUserConfig(pEvent.EventValue))
            {
                if (m_UserConfigFile.DeleteConfig(pEvent))
                {
                    return true;
                }
            }
            return m_ConfigFile.DeleteConfig(pEvent);
        }

        public bool CheckExistConfig(IDesktopEvent pEvent)
        {
            if (this.IsUserConfig(pEvent.EventValue))
            {
                if (m_UserConfigFile.CheckExistConfig(pEvent))
                {
                    return true;
                }
            }
            return m_ConfigFile.CheckExistConfig(pEvent);
        }


        /// <summary>
        /// Both files are saved; only the main file's result is returned to the host.
        /// </summary>
        private bool SaveChanges()
        {
            m_UserConfigFile.SaveChanges();
            return m_ConfigFile.SaveChanges();
        }
        #endregion

        /// <summary>
        /// Exit triggers saving both files; the config event types are routed to the matching
        /// handler and anything else is reported as not handled.
        /// </summary>
        bool IDealEvent.DealEvent(IDesktopEvent pEvent)
        {
            switch (pEvent.Type)
            {
                case geoEventType.geoECommand:
                    return this.DealCommand(pEvent.EventValue as ICommandControl);
                case geoEventType.geoEExit:                 //=64,0x00000040
                    return SaveChanges();
                case geoEventType.geoEConfigReadValue:      //=20000
                    return this.ReadValue(pEvent);
                case geoEventType.geoEConfigFindAndEnumChild:      //=20001
                    return this.EnumChild(pEvent);
                case geoEventType.geoEConfigSaveValue:             //=21000
                    return this.SaveValue(pEvent);
                case geoEventType.geoEConfigClearChild:           //=21001
                    return this.ClearChild(pEvent);
                case geoEventType.geoEConfigDelete:          //=21002
                    return this.DeleteConfig(pEvent);
                case geoEventType.geoEConfigCheckExist:               //=20002
                    return this.CheckExistConfig(pEvent);
                default:
                    return false;
            }
        }
    }
}
