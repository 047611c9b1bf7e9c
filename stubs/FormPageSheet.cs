/*
 * Stand-in for the host SDK's DesktopHelp.FormPageSheet: a form that is a settings page. Its
 * controls go on the protected panel PageContainer, which PageObject hands out for the Options
 * dialog to place in its own panel.
 */
using System.Windows.Forms;

namespace DesktopHelp
{
    public class FormPageSheet : Form, IPageSheet
    {
        protected Panel PageContainer;
        private string m_strPageData;

        public FormPageSheet()
        {
            PageContainer = new Panel();
            PageContainer.Dock = DockStyle.Fill;
            Controls.Add(PageContainer);
        }

        public string PageData
        {
            get { return m_strPageData; }
            set
            {
                m_strPageData = value;
                PageDataChanged();
                PageActived();
            }
        }

        public object PageObject { get { return PageContainer; } }

        public virtual void Apply() { }

        protected virtual void PageDataChanged() { }

        /// <summary>Called when the page is shown.</summary>
        protected virtual void PageActived() { }
    }
}
