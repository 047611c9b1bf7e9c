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
        const string Items = "<ConfigItems><Config Name=\"D\"><Config Name=\"Title\" Caption=\"Window title\"><Value>Desk</Value></Config>"
            + "<Config Name=\"Bar\"><Value>1</Value></Config></Config></ConfigItems>";
        const string Domains = "<Domains><Domain Name=\"YesNo\" DomainType=\"KeyValueMap\" Type=\"System.String\">"
            + "<KeyValuePair Key=\"Yes\"><Value>1</Value></KeyValuePair><KeyValuePair Key=\"No\"><Value>0</Value></KeyValuePair></Domain></Domains>";
        const string Basic = "<Config Name=\"Basic\" UI=\"FormEnvBasic\"><Properties><Property ConfigPath=\"D\\Title\" Category=\"Window\"/>"
            + "<Property ConfigPath=\"D\\Bar\" Category=\"Window\" Domain=\"YesNo\"/></Properties></Config>";

        static string Xml(string tree)
        {
            return "<ConfigRoot>" + Items + "<ConfigUI><Config Name=\"FunctionTree\">" + tree + "</Config></ConfigUI>" + Domains + "</ConfigRoot>";
        }

        /// <summary>A page that an owner add-in hands out; it counts what the dialog does with it.</summary>
        class OwnerPage : IPageSheet
        {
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
            public object Answer;
            public readonly List<object> Asked = new List<object>();
            public bool DealEvent(IDesktopEvent pEvent)
            {
                if (pEvent.Type != geoEventType.EVT_SETTING_GET_PAGE) return false;
                Asked.Add(pEvent.EventValue);
                pEvent.Result = Answer;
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
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "FormOption" && f.Visible);
                if (form == null) return;
                timer.Stop();
                try { act(form); }
                catch (Exception e) { failure = e; }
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
            return (T)parent.Controls.Find(name, true).Single();
        }

        static Control Page(Form form)
        {
            return Find<Panel>(form, "PageContainer").Controls.Cast<Control>().Single();
        }

        static PropertyDescriptor Row(Form form, string name, out object component)
        {
            component = Find<PropertyGrid>(form, "PropertyGridCtrl").SelectedObject;
            return TypeDescriptor.GetProperties(component)[name];
        }

        static void Click(Form form, TreeNode node, MouseButtons button)
        {
            TreeView tree = Find<TreeView>(form, "TreeFunction");
            typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(node, button, 1, 0, 0) });
        }

        [Fact]
        public void OptionCommandOpensTheDialogAndAGridEditIsSavedOnExit()
        {
            using (TestHost host = new TestHost(Xml(Basic)))
            {
                WithDialog(host, form =>
                {
                    Assert.Equal("Basic", Find<TreeView>(form, "TreeFunction").Nodes[0].Text);
                    object component;
                    PropertyDescriptor title = Row(form, "Title", out component);
                    Assert.Equal("Window title", title.DisplayName);
                    Assert.Equal("Window", title.Category);
                    title.SetValue(component, "Edited");
                    Find<Button>(form, "ButtonOK").PerformClick();
                });
                Assert.True(host.Send(geoEventType.geoEExit, null).Handled);
                Assert.Contains("<Value>Edited</Value>", File.ReadAllText(host.File));
            }
        }
    }
}
