/*
 * Drives the Options dialog that the Config.Option command opens, from inside its own message
 * loop. WithDialog starts a Windows Forms timer before sending the command; the send returns only
 * after the dialog closes, so each tick looks for the visible FormOption form, runs the test's
 * actions on it and makes sure it closes. Each document comes from Xml, which wraps a FunctionTree
 * around fixed ConfigItems and Domains. Owner stands in for another add-in that hands out pages in
 * answer to EVT_SETTING_GET_PAGE, and OwnerPage counts Apply and Close calls so the tests can see
 * what OK, Apply, Cancel and closing do to owned pages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DesktopHelp;
using DesktopHost;
using Xunit;

namespace SyveVik.Tests
{
    public class OptionDialogTests
    {
        /// <summary>
        /// Two values under D: Title, which has a Caption, and Bar, which holds 1.
        /// </summary>
        const string Items = "<ConfigItems><Config Name=\"D\"><Config Name=\"Title\" Caption=\"Window title\"><Value>Desk</Value></Config>"
            + "<Config Name=\"Bar\"><Value>1</Value></Config></Config></ConfigItems>";
        /// <summary>
        /// YesNo maps the key Yes to 1 and No to 0, so Bar's stored 1 shows as Yes.
        /// </summary>
        const string Domains = "<Domains><Domain Name=\"YesNo\" DomainType=\"KeyValueMap\" Type=\"System.String\">"
            + "<KeyValuePair Key=\"Yes\"><Value>1</Value></KeyValuePair><KeyValuePair Key=\"No\"><Value>0</Value></KeyValuePair></Domain></Domains>";
        /// <summary>
        /// A built-in page, named by UI, with two grid rows in the Window category; Bar's row takes
        /// its choices from YesNo.
        /// </summary>
        const string Basic = "<Config Name=\"Basic\" UI=\"FormEnvBasic\"><Properties><Property ConfigPath=\"D\\Title\" Category=\"Window\"/>"
            + "<Property ConfigPath=\"D\\Bar\" Category=\"Window\" Domain=\"YesNo\"/></Properties></Config>";

        static string Xml(string tree)
        {
            return "<ConfigRoot>" + Items + "<ConfigUI><Config Name=\"FunctionTree\">" + tree + "</Config></ConfigUI>" + Domains + "</ConfigRoot>";
        }

        /// <summary>A page that an owner add-in hands out; it counts what the dialog does with it.</summary>
        class OwnerPage : IPageSheet
        {
            /// <summary>
            /// PageObject hands out this panel, so tests compare it by identity with the page the
            /// dialog shows.
            /// </summary>
            public readonly Panel Panel = new Panel();
            public int Applied, Closed;
            public string PageData { get; set; }
            public object PageObject { get { return Panel; } }
            public void Apply() { Applied++; }
            public void Close() { Closed++; }
        }

        /// <summary>Another program's add-in that answers EVT_SETTING_GET_PAGE with what it is given.</summary>
        class Owner : IExtensibility, IDealEvent
        {
            public readonly Dictionary<string, object> Answers = new Dictionary<string, object>();
            public readonly List<object> Asked = new List<object>();
            public bool DealEvent(IDesktopEvent pEvent)
            {
                if (pEvent.Type != geoEventType.EVT_SETTING_GET_PAGE) return false;
                Asked.Add(pEvent.EventValue);
                object answer;
                // A UI name with no entry leaves the answer null, yet the event still counts as
                // handled.
                Answers.TryGetValue((string)pEvent.EventValue, out answer);
                pEvent.Result = answer;
                return true;
            }
            public bool OnConnection(object appObj, string szAddInName) { return true; }
            public bool OnDisconnection() { return true; }
            public bool OnInstanceCreated(object appObj, object ObjList, string szInstanceName) { return true; }
            public bool OnInstanceDestroyed() { return true; }
            public bool OnStartupComplete(object appObj) { return true; }
        }

        /// <summary>Sends Config.Option and runs act on the dialog once it shows; act ends with a button or a close.</summary>
        static void WithDialog(TestHost host, Action<Form> act)
        {
            Exception failure = null;
            // A Windows Forms timer ticks on the UI thread inside the dialog's loop; it polls
            // every 50 ms because the form only appears after Send has started.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "FormOption" && f.Visible);
                if (form == null) return;
                timer.Stop();
                try { act(form); }
                catch (Exception e) { failure = e; }
                // Closes the dialog when act left it open, so Send can return.
                if (form.Visible) form.Close();
            };
            timer.Start();
            DesktopEvent evt = host.Send(geoEventType.geoECommand, new CommandControl("Config.Option"));
            timer.Dispose();
            if (failure != null) throw new Exception("in the dialog", failure);
            Assert.True(evt.Handled);
        }

        static T Find<T>(Control parent, string name) where T : Control
        {
            // Single throws unless exactly one control anywhere below parent has that name.
            return (T)parent.Controls.Find(name, true).Single();
        }

        static Control Page(Form form)
        {
            // The page container must hold exactly one control, the page now shown.
            return Find<Panel>(form, "PageContainer").Controls.Cast<Control>().Single();
        }

        static PropertyDescriptor Row(Form form, string name, out object component)
        {
            component = Find<PropertyGrid>(form, "PropertyGridCtrl").SelectedObject;
            // Rows are read through TypeDescriptor, so they are the add-in's runtime descriptors,
            // not the component's real properties.
            return TypeDescriptor.GetProperties(component)[name];
        }

        static void Click(Form form, TreeNode node, MouseButtons button)
        {
            TreeView tree = Find<TreeView>(form, "TreeFunction");
            // Calls the protected OnNodeMouseClick by reflection, which raises NodeMouseClick with
            // the chosen button and needs no real mouse input.
            typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(node, button, 1, 0, 0) });
        }

        [Fact]
        public void OptionCommandOpensTheDialogAndAGridEditIsSavedOnExit()
        {
            // A Property with no path, or a path that isn't there, gets no row.
            using (TestHost host = new TestHost(Xml(Basic.Replace("</Properties>", "<Property ConfigPath=\"D\\Gone\"/><Property/></Properties>"))))
            {
                WithDialog(host, form =>
                {
                    Assert.Equal("Basic", Find<TreeView>(form, "TreeFunction").Nodes[0].Text);
                    object component;
                    PropertyDescriptor title = Row(form, "Title", out component);
                    Assert.Equal("Window title", title.DisplayName);
                    Assert.Equal("Window", title.Category);
                    // Only two rows: the Property for D\Gone and the one with no path are dropped.
                    Assert.Equal(2, TypeDescriptor.GetProperties(component).Count);
                    // The edit made in the grid must survive OK and be written by the exit that
                    // follows.
                    title.SetValue(component, "Edited");
                    Find<Button>(form, "ButtonOK").PerformClick();
                });
                Assert.True(host.Send(geoEventType.geoEExit, null).Handled);
                Assert.Contains("<Value>Edited</Value>", TestHost.ReadFile(host.File));
            }
        }
    
        [Fact]
        public void TheTreeHidesExpandsAndShowsPagesOnALeftClick()
        {
            Owner owner = new Owner();
            OwnerPage page = new OwnerPage();
            owner.Answers["Owned"] = page;
            // Hidden, with Visable="false", is left out together with its child; Folder starts
            // expanded and Shut does not.
            using (TestHost host = new TestHost(Xml("<Config Name=\"Hidden\" Visable=\"false\" Type=\"ConfigFolder\"><Config Name=\"Under\"/></Config>"
                + "<Config Name=\"Folder\" Type=\"ConfigFolder\" Expanded=\"true\">" + Basic + "</Config>"
                + "<Config Name=\"Shut\" Type=\"configfolder\"><Config Name=\"Inner\" UI=\"Owned\" Owner=\"Owner\"/></Config>")))
            {
                host.App.Connect("Owner", owner);
                WithDialog(host, form =>
                {
                    TreeNodeCollection roots = Find<TreeView>(form, "TreeFunction").Nodes;
                    Assert.Equal(new[] { "Folder", "Shut" }, roots.Cast<TreeNode>().Select(n => n.Text));
                    Assert.True(roots[0].IsExpanded);
                    Assert.False(roots[1].IsExpanded);
                    Assert.Equal("Inner", roots[1].Nodes[0].Text);
                    // The folder has no page of its own: its first child's grid shows at once.
                    Assert.IsType<PropertyGrid>(Page(form).Controls[0]);

                    // A right click must not change the page; only the left click below switches
                    // to the owner's panel.
                    Click(form, roots[1].Nodes[0], MouseButtons.Right);
                    Assert.IsType<PropertyGrid>(Page(form).Controls[0]);
                    Click(form, roots[1].Nodes[0], MouseButtons.Left);
                    Assert.Same(page.Panel, Page(form));
                    Find<Button>(form, "ButtonOK").PerformClick();
                });
            }
        }

        [Fact]
        public void TheOwnersPageIsTakenAndAWrongAnswerFallsThroughToTheBuiltInPage()
        {
            Owner owner = new Owner();
            OwnerPage page = new OwnerPage();
            owner.Answers["Owned"] = page;
            // An answer that is not an IPageSheet falls through to the built-in FormEnvBasic page.
            owner.Answers["FormEnvBasic"] = "not a page";
            using (TestHost host = new TestHost(Xml("<Config Name=\"Mine\" UI=\"Owned\" Owner=\"Owner\"><Value a=\"1\"/></Config>"
                + Basic.Replace("UI=", "Owner=\"Owner\" UI="))))
            {
                host.App.Connect("Owner", owner);
                WithDialog(host, form =>
                {
                    Assert.Same(page.Panel, Page(form));
                    // The owned page receives the Config element's inner XML, here its Value
                    // element, as PageData.
                    Assert.Equal("<Value a=\"1\" />", page.PageData);
                    Click(form, Find<TreeView>(form, "TreeFunction").Nodes[1], MouseButtons.Left);
                    object component;
                    PropertyDescriptor bar = Row(form, "Bar", out component);
                    // A KeyValueMap row shows the key of the stored value and edits through the drop-down of keys.
                    Assert.Equal("Yes", bar.GetValue(component));
                    Assert.Equal(UITypeEditorEditStyle.DropDown, ((UITypeEditor)bar.GetEditor(typeof(UITypeEditor))).GetEditStyle());
                    Find<Button>(form, "ButtonOK").PerformClick();
                });
                // The owner is asked once for each UI it owns, in tree order.
                Assert.Equal(new object[] { "Owned", "FormEnvBasic" }, owner.Asked);
            }
        }

        [Fact]
        public void ApplyKeepsOkAppliesCancelAndClosingCloseAndReopeningReusesThePages()
        {
            Owner owner = new Owner();
            OwnerPage page = new OwnerPage();
            owner.Answers["Owned"] = page;
            using (TestHost host = new TestHost(Xml("<Config Name=\"Mine\" UI=\"Owned\" Owner=\"Owner\"/>" + Basic)))
            {
                host.App.Connect("Owner", owner);
                Control grid = null;
                WithDialog(host, form =>
                {
                    Click(form, Find<TreeView>(form, "TreeFunction").Nodes[1], MouseButtons.Left);
                    grid = Page(form);
                    // Apply reaches the owned page even while the grid is shown and leaves the
                    // dialog open; OK then applies once more, so the count reaches 2.
                    Find<Button>(form, "btnApply").PerformClick();
                    Assert.Equal(1, page.Applied);
                    Assert.True(form.Visible);
                    Find<Button>(form, "ButtonOK").PerformClick();
                });
                Assert.Equal(2, page.Applied);
                Assert.Equal(0, page.Closed);

                WithDialog(host, form =>
                {
                    // On reopening, the owned panel and the grid control are the same objects as
                    // before, so pages are kept between openings.
                    Assert.Same(page.Panel, Page(form));
                    Click(form, Find<TreeView>(form, "TreeFunction").Nodes[1], MouseButtons.Left);
                    Assert.Same(grid, Page(form));
                    // Cancel closes owned pages without applying them.
                    Find<Button>(form, "ButtonCancel").PerformClick();
                });
                Assert.Equal(1, page.Closed);

                WithDialog(host, form =>
                {
                    Click(form, Find<TreeView>(form, "TreeFunction").Nodes[1], MouseButtons.Left);
                    Assert.Same(grid, Page(form));
                    Assert.NotNull(((PropertyGrid)grid.Controls[0]).SelectedObject);
                    // Closing the form counts as a Close like Cancel; Applied stays at 2, and the
                    // owner was asked only once over all three openings.
                    form.Close();
                });
                Assert.Equal(2, page.Closed);
                Assert.Equal(2, page.Applied);
                Assert.Single(owner.Asked);
            }
        }
    }
}
