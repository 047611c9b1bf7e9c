/*
 * Shows a config node's basic environment options in a property grid that fills the page, with the
 * grid's toolbar hidden.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using DesktopHelp;
using SyveVik;
using Microsoft.Win32;

namespace Config
{
    public class FormEnvBasic : FormPageSheet
    {
        XmlNode m_Properties;
        XmlNode m_Domains;
        CCommonOption m_OptionObject = null;
        private System.ComponentModel.IContainer components = null;
        private PropertyGrid PropertyGridCtrl;

        public FormEnvBasic(CConfigFileBase vBaseFile, XmlNode vNode)
            : base()
        {
            InitializeComponent();
            m_Properties = vNode.SelectSingleNode("Properties");
            // Domains is looked up under the document's root element, not under vNode, so every
            // page built from the same document shares one Domains list.
            m_Domains = vNode.OwnerDocument.DocumentElement.SelectSingleNode("Domains");
            PropertyGridCtrl.SelectedObject = null;

            // An option object is built only when both nodes exist. If either is missing, the grid
            // stays empty and m_OptionObject stays null.
            if (m_Properties != null && m_Domains != null)
            {
                m_OptionObject = new CCommonOption(vBaseFile, m_Properties, m_Domains);
                PropertyGridCtrl.SelectedObject = m_OptionObject;
            }
        }

        protected override void PageDataChanged()
        {
        }

        protected override void PageActived()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.PropertyGridCtrl = new System.Windows.Forms.PropertyGrid();
            this.PageContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // PageContainer
            // 
            this.PageContainer.AutoScroll = true;
            this.PageContainer.Controls.Add(this.PropertyGridCtrl);
            this.PageContainer.Margin = new System.Windows.Forms.Padding(3, 18, 3, 18);
            this.PageContainer.Size = new System.Drawing.Size(602, 385);
            // 
            // PropertyGridCtrl
            // 
            this.PropertyGridCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PropertyGridCtrl.Location = new System.Drawing.Point(0, 0);
            this.PropertyGridCtrl.Name = "PropertyGridCtrl";
            this.PropertyGridCtrl.Size = new System.Drawing.Size(602, 385);
            this.PropertyGridCtrl.TabIndex = 0;
            this.PropertyGridCtrl.ToolbarVisible = false;
            // 
            // FormEnvBasic
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(602, 385);
            this.Margin = new System.Windows.Forms.Padding(3, 18, 3, 18);
            this.Name = "FormEnvBasic";
            this.Text = "FormEnvBasic";
            this.PageContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
