/*
 * Shows a modal options dialog. On the left is a tree built from the Config elements under the
 * FunctionTree node of the configuration document. On the right is the settings page for the
 * clicked category. A page is found in three ways, in this order: from the page dictionary by the
 * category's UI attribute, from the category's Owner through a message, or from the built-in
 * pages; once found it is cached in that dictionary. Every page shown is recorded, and the buttons
 * and closing of the form act on those recorded pages.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using DesktopHelp;
using SyveVik;

namespace Config
{
    internal partial class FormOption : Form
    {
        /// <summary>
        /// Pages keyed by UI name. ShowOption replaces this with the caller's dictionary, so pages
        /// cached later land in the caller's dictionary too.
        /// </summary>
        private Dictionary<string, IPageSheet> m_DicPropertyPage = new Dictionary<string, IPageSheet>();
        /// <summary>
        /// Category of the last built-in page shown. Clicking that category again leaves the page
        /// as it is.
        /// </summary>
        private XmlNode m_CurrentPropertyPageNode;
        private CConfigFileBase m_ConfigFile;
        /// <summary>
        /// Pages shown since the last OK, Cancel or close, keyed by UI name, so a page shown twice
        /// is recorded once.
        /// </summary>
        private Dictionary<string, IPageSheet> m_DicDisplayedPropertyPage = new Dictionary<string, IPageSheet>();
        public FormOption()
        {
            InitializeComponent();
        }
        /// <summary>
        /// A Config child whose Visable attribute is false is skipped together with its whole
        /// subtree. A ConfigFolder type, compared case-insensitively, gets its children added
        /// before it is expanded. Tag keeps the XML element so a click can find its page. Always
        /// returns true.
        /// </summary>
        private bool AddNode(TreeNode vParentNode, XmlNode vNode)
        {
            XmlNodeList NodeList = vNode.SelectNodes("Config");
            foreach (XmlNode Node in NodeList)
            {
                TreeNode ChildNode;
                if (CDesktopHelp.XMLAtt<bool>(Node, "Visable", true))
                {
                    ChildNode = vParentNode.Nodes.Add(CDesktopHelp.XMLAtt<string>(Node, "Name", ""));
                    if (String.Compare("ConfigFolder", CDesktopHelp.XMLAtt<string>(Node, "Type", ""), true) == 0)
                    {
                        AddNode(ChildNode, Node);
                        if (CDesktopHelp.XMLAtt<bool>(Node, "Expanded", false))
                        {
                            ChildNode.Expand();
                        }
                    }
                    ChildNode.Tag = Node;
                }
            }
            return true;
        }
        /// <summary>
        /// Same walk as the overload above, but it adds nodes at the tree's root.
        /// </summary>
        private bool AddNode(XmlNode vNode)
        {
            XmlNodeList NodeList = vNode.SelectNodes("Config");
            foreach (XmlNode Node in NodeList)
            {
                TreeNode ChildNode;
                if (CDesktopHelp.XMLAtt<bool>(Node, "Visable", true))
                {
                    ChildNode = TreeFunction.Nodes.Add(CDesktopHelp.XMLAtt<string>(Node, "Name", ""));
                    if (String.Compare("ConfigFolder", CDesktopHelp.XMLAtt<string>(Node, "Type", ""), true) == 0)
                    {
                        AddNode(ChildNode, Node);
                        if (CDesktopHelp.XMLAtt<bool>(Node, "Expanded", false))
                        {
                            ChildNode.Expand();
                        }
                    }
                    ChildNode.Tag = Node;
                }
            }
            return true;
        }

        public bool ShowOption(CConfigFileBase vFile, Dictionary<string, IPageSheet> vPageList)
        {
            m_DicPropertyPage = vPageList;
            m_ConfigFile = vFile;
            // The "//" path searches the whole document for any ConfigUI element. It takes the
            // first match.
            XmlNode FunctionTreeNode = vFile.m_Doc.DocumentElement.SelectSingleNode("//ConfigUI/Config[@Name='FunctionTree']");
            if (FunctionTreeNode == null) { return false; }

            // The click handler is attached here rather than in the designer, so tree clicks only
            // take effect after this call.
            TreeFunction.NodeMouseClick += new TreeNodeMouseClickEventHandler(TreeFunction_NodeMouseClick);
            if (!AddNode(FunctionTreeNode)) { return false; }
            TreeFunction.SelectedNode = TreeFunction.Nodes[0];
            ShowPropertyPage(TreeFunction.SelectedNode);

            // The result is not used: saving happens in the button handlers.
            if (this.ShowDialog() == System.Windows.Forms.DialogResult.OK) { };
            return true;
        }

        /// <summary>
        /// The page receives the outer XML of the category's Value child, or null when there is
        /// none. For example, &lt;Value a="1"/&gt; reaches the page as that string.
        /// </summary>
        private void ShowPropertyPage(string strName, IPageSheet vPage, XmlNode vValueNode)
        {
            string XmlValue = null;
            if (vValueNode != null)
            {
                XmlValue = vValueNode.OuterXml;
            }
            vPage.PageData = XmlValue;
            PageContainer.Controls.Add(vPage.PageObject as Control);
            m_DicDisplayedPropertyPage[strName] = vPage;
        }
        /// <summary>
        /// Clearing the container only removes the controls. Pages shown earlier stay recorded, so
        /// OK still applies their edits.
        /// </summary>
        private void ShowPropertyPage(TreeNode vNode)
        {
            XmlNode Node = vNode.Tag as XmlNode;
            if (m_CurrentPropertyPageNode != null)
            {
                if (m_CurrentPropertyPageNode == Node)
                {
                    return;
                }
            }
            PageContainer.Controls.Clear();
            // Cleared first because only the built-in path sets it again.
            m_CurrentPropertyPageNode = null;
            ShowPropertyPage(Node);
            return;
        }
        private IPageSheet GetPageSheet(string strOwner,string strPageName)
        {
            object Value;
            // The owner's reply counts only if it is a non-null IPageSheet. Otherwise null is
            // returned.
            Value = CConfig.m_Help.SendMessage(geoEventType.EVT_SETTING_GET_PAGE, strOwner, strPageName);
            if (!CDesktopHelp.CheckNullAndType(Value, typeof (IPageSheet))){ return null; }
            return Value as IPageSheet;
        }

        private void ShowPropertyPage(XmlNode vXmlNode)
        {
            string UI = CDesktopHelp.XMLAtt<string>(vXmlNode, "UI", "");
            if (m_DicPropertyPage.ContainsKey(UI))
            {
                ShowPropertyPage(UI, m_DicPropertyPage[UI], vXmlNode.SelectSingleNode("Value"));
            }
            else
            {
                IPageSheet PageSheet = null;
                string PageOwner = CDesktopHelp.XMLAtt<string>(vXmlNode, "Owner", "");
                if (!String.IsNullOrEmpty(PageOwner))
                {
                    PageSheet = GetPageSheet(PageOwner, UI);
                    if (PageSheet != null)
                    {
                        m_DicPropertyPage[UI] = PageSheet;
                        ShowPropertyPage(UI, PageSheet, vXmlNode.SelectSingleNode("Value"));
                        return;
                    }
                }
                switch (UI)
                {
                    case "FormEnvBasic":
                        PageSheet = new FormEnvBasic(m_ConfigFile, vXmlNode);
                        break;
                    default:
                    	// A category with no known page shows the page of its first Config child
                    	// instead, recursing down. PageSheet stays null, so the method returns at
                    	// the null check.
                    	XmlNodeList NodeList = vXmlNode.SelectNodes("Config");
                        if(NodeList == null){ return; }
                        if(NodeList.Count == 0){ return; }
                        ShowPropertyPage(NodeList.Item(0));
                        break;
                }
                if(PageSheet == null){ return; }
                // Cached so the next click on this category takes the dictionary branch.
                m_DicPropertyPage[UI] = PageSheet;
                m_CurrentPropertyPageNode = vXmlNode;
                ShowPropertyPage(UI, PageSheet, vXmlNode.SelectSingleNode("Value"));
            }
        }

        private void TreeFunction_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only left clicks switch pages.
            if (e.Button != MouseButtons.Left) { return; }
            ShowPropertyPage(e.Node);
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // DialogResult is set last, as Mono raises FormClosing as soon as it is set. Because the
            // record is cleared first, FormClosing then finds it empty and does not call Close on
            // applied pages.
            foreach (KeyValuePair<string, IPageSheet> Kvp in m_DicDisplayedPropertyPage)
            {
                Kvp.Value.Apply();
            }
            m_DicDisplayedPropertyPage.Clear();
            this.DialogResult = DialogResult.OK;
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            // FormClosing runs after this with an empty record, so each page is closed once.
            foreach (KeyValuePair<string, IPageSheet> Kvp in m_DicDisplayedPropertyPage)
            {
                Kvp.Value.Close();
            }
            m_DicDisplayedPropertyPage.Clear();
        }

        /// <summary>
        /// Handles closes that bypass the buttons, such as the title bar, by discarding every
        /// recorded page.
        /// </summary>
        private void FormOption_FormClosing(object sender, FormClosingEventArgs e)
        {
            foreach (KeyValuePair<string, IPageSheet> Kvp in m_DicDisplayedPropertyPage)
            {
                Kvp.Value.Close();
            }
            m_DicDisplayedPropertyPage.Clear();
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // The record is kept, so a later OK applies the pages again, or Cancel or closing
            // still closes them.
            foreach (KeyValuePair<string, IPageSheet> Kvp in m_DicDisplayedPropertyPage)
            {
                Kvp.Value.Apply();
            }
        }
    }
}
