using System;
using System.Collections;
using System.IO;
using DesktopHelp;
using DesktopHost;
using Xunit;

// CConfig keeps its helper and cipher in static fields, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyveVik.Tests
{
    /// <summary>A host on a config file in a folder of its own: a copy of the shipped one, or the XML given.</summary>
    public sealed class TestHost : IDisposable
    {
        public const string AddIn = "Config";
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "syvevik-" + Guid.NewGuid().ToString("N"));
        public readonly string File;
        public readonly HostApplication App = new HostApplication();
        public readonly CConfig AddInObject = new CConfig();

        static TestHost()
        {
            // Under Mono each config file's registered wait holds a pool thread; the tests open many files.
            System.Threading.ThreadPool.SetMinThreads(100, 100);
        }

        public TestHost(string xml = null)
        {
            Directory.CreateDirectory(Folder);
            File = Path.Combine(Folder, "Desktop.xml");
            if (xml == null)
            {
                System.IO.File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DradeVioDesktopConfig.xml"), File);
            }
            else
            {
                System.IO.File.WriteAllText(File, xml);
            }
            App.ObjectCache["CONFIGFILE"] = File;
            Assert.True(App.Connect(AddIn, AddInObject));
        }

        public string UserFile { get { return Path.Combine(Folder, "Desktop.User.xml"); } }

        public DesktopEvent Send(geoEventType type, object value)
        {
            return App.Send(AddIn, type, value);
        }

        public IDictionary Read(string path)
        {
            return Send(geoEventType.geoEConfigReadValue, path).Result as IDictionary;
        }

        /// <summary>The Result of geoEConfigCheckExist for the path.</summary>
        public object Exists(string path)
        {
            return Send(geoEventType.geoEConfigCheckExist, path).Result;
        }

        public DesktopEvent Save(string path, object value, string type = null)
        {
            IDictionary dic = App.CreateDictionary();
            dic["Path"] = path;
            dic["Value"] = value;
            if (type != null)
            {
                dic["Type"] = type;
            }
            return Send(geoEventType.geoEConfigSaveValue, dic);
        }

        /// <summary>Waits up to ten seconds for the file on disk to hold the text.</summary>
        public static bool FileHolds(string file, string text)
        {
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    if (System.IO.File.Exists(file) && System.IO.File.ReadAllText(file).Contains(text))
                    {
                        return true;
                    }
                }
                catch (IOException) { }
                System.Threading.Thread.Sleep(100);
            }
            return false;
        }

        public void Dispose()
        {
            App.Disconnect(AddIn);
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
