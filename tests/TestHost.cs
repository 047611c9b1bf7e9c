using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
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

        /// <summary>Runs a file access again, for up to ten seconds, while a sync of the add-in holds the file unshared.</summary>
        public static T Retry<T>(Func<T> access)
        {
            for (int i = 0; ; i++)
            {
                try
                {
                    return access();
                }
                catch (IOException) when (i < 100)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public static string ReadFile(string file)
        {
            return Retry(() => System.IO.File.ReadAllText(file));
        }

        /// <summary>Waits up to ten seconds for the file on disk to hold the text.</summary>
        public static bool FileHolds(string file, string text)
        {
            for (int i = 0; i < 100; i++)
            {
                if (System.IO.File.Exists(file) && ReadFile(file).Contains(text))
                {
                    return true;
                }
                Thread.Sleep(100);
            }
            return false;
        }

        // Under Mono each registered wait holds a pool thread until it is unregistered, and the pool adds
        // threads about twice a second; the add-in never unregisters its files' waits, so each test does.
        public static void ReleaseWaits(CConfig addIn)
        {
            foreach (string field in new[] { "m_ConfigFile", "m_UserConfigFile" })
            {
                object file = typeof(CConfig).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(addIn);
                RegisteredWaitHandle wait = file == null ? null : typeof(CConfigFile).GetField("m_RegisteredWait", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(file) as RegisteredWaitHandle;
                if (wait != null)
                {
                    wait.Unregister(null);
                }
            }
        }

        public void Dispose()
        {
            ReleaseWaits(AddInObject);
            App.Disconnect(AddIn);
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
