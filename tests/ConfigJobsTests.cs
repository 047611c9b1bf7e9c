using System;
using System.Collections;
using System.IO;
using DesktopHelp;
using Xunit;

namespace SyveVik.Tests
{
    public class ConfigJobsTests
    {
        /// <summary>
        /// The smallest working document: Config\UserConfigPath\U holds User, which the user-file
        /// test shows becomes the root routed to the user file, and A has exactly two children, B
        /// and C, for the read, enumerate, clear and delete tests.
        /// </summary>
        const string Plain = "<ConfigRoot><ConfigItems>"
            + "<Config Name=\"Config\"><Config Name=\"UserConfigPath\"><Config Name=\"U\"><Value>User</Value></Config></Config></Config>"
            + "<Config Name=\"A\"><Config Name=\"B\"><Value>b</Value></Config><Config Name=\"C\"><Value>c</Value></Config></Config>"
            + "</ConfigItems><ConfigUI/></ConfigRoot>";

        [Fact]
        public void ConnectsOnTheShippedFileAndReadsAValue()
        {
            using (TestHost host = new TestHost())
            {
                // A read answers a dictionary with the node's value, its other data and its Name;
                // Visible must compare equal to the bool true, so it comes back typed rather than
                // as text.
                IDictionary value = host.Read("Desktop\\Title");
                Assert.Equal("Desktop", value["Value"]);
                Assert.Equal("Window title", value["Caption"]);
                Assert.Equal(true, value["Visible"]);
                Assert.Equal("Title", value["Name"]);
            }
        }

        [Fact]
        public void ConnectClearsReadOnlyCreatesTheUserFileAndSetsTheEnvironment()
        {
            string folder = Path.Combine(Path.GetTempPath(), "syvevik-ro-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "Desktop.xml");
            // The value is escaped in the file; the environment variable must hold the parsed
            // text, on & off, not on &amp; off.
            File.WriteAllText(file, "<ConfigRoot><ConfigItems><Config Name=\"Config\"><Config Name=\"EnvironmentVariant\">"
                + "<Config Name=\"SYVEVIK_TEST_VAR\"><Value>on &amp; off</Value></Config></Config></Config></ConfigItems></ConfigRoot>");
            // Connect must still succeed on a read-only file and leave the flag cleared.
            File.SetAttributes(file, FileAttributes.ReadOnly);
            DesktopHost.HostApplication app = new DesktopHost.HostApplication();
            app.ObjectCache["CONFIGFILE"] = file;

            CConfig addIn = new CConfig();
            Assert.True(app.Connect("Config", addIn));

            Assert.False((File.GetAttributes(file) & FileAttributes.ReadOnly) != 0);
            // The user file's name is the main file's name with .User inserted before the
            // extension: Desktop.xml gives Desktop.User.xml.
            Assert.True(File.Exists(Path.Combine(folder, "Desktop.User.xml")));
            Assert.Equal("on & off", Environment.GetEnvironmentVariable("SYVEVIK_TEST_VAR"));
            TestHost.ReleaseWaits(addIn);
            app.Disconnect("Config");

            // A file that isn't there yet is created with the default document.
            app.ObjectCache["CONFIGFILE"] = Path.Combine(folder, "New.xml");
            addIn = new CConfig();
            Assert.True(app.Connect("Config", addIn));
            // Connect writes the default document at once, so the new file exists and already
            // carries AutoSaveSecond="300" on disk.
            Assert.Contains("AutoSaveSecond=\"300\"", File.ReadAllText(Path.Combine(folder, "New.xml")));
            TestHost.ReleaseWaits(addIn);
            app.Disconnect("Config");
        }

        [Fact]
        public void ConnectOpensTheDefaultFileBesideTheHostProgram()
        {
            // With no CONFIGFILE in the cache, Connect opens DradeVioDesktopConfig.xml in
            // ..\data\config, taken from the host program's folder.
            string folder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "data", "config"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "DradeVioDesktopConfig.xml"), Plain);
            try
            {
                DesktopHost.HostApplication app = new DesktopHost.HostApplication();
                CConfig addIn = new CConfig();
                Assert.True(app.Connect("Config", addIn));
                Assert.Equal("b", ((IDictionary)app.Send("Config", geoEventType.geoEConfigReadValue, "A\\B").Result)["Value"]);
                TestHost.ReleaseWaits(addIn);
                app.Disconnect("Config");
            }
            finally
            {
                // Deletes the data folder, the parent of config, so everything the test created
                // goes with it.
                Directory.Delete(Path.GetDirectoryName(folder), true);
            }
        }

        [Fact]
        public void ReadEnumerateAndCheckAnswerForMissingPathsAndWrongValues()
        {
            using (TestHost host = new TestHost(Plain))
            {
                // A missing path gives a null Result rather than an empty dictionary.
                Assert.Null(host.Read("A\\Nope"));
                // Children are listed by name in document order.
                Assert.Equal(new object[] { "B", "C" }, ((IList)host.Send(geoEventType.geoEConfigFindAndEnumChild, "A").Result));
                // Enumerating is unhandled both for a missing path and for a leaf such as A\B,
                // which has no Config children.
                Assert.False(host.Send(geoEventType.geoEConfigFindAndEnumChild, "A\\Nope").Handled);
                Assert.False(host.Send(geoEventType.geoEConfigFindAndEnumChild, "A\\B").Handled);
                // Exists answers with a bool in Result: true for A\C, false for a path below a
                // leaf.
                Assert.Equal(true, host.Exists("A\\C"));
                Assert.Equal(false, host.Exists("A\\C\\D"));
                // A read takes a path, a save a dictionary.
                Assert.False(host.Send(geoEventType.geoEConfigReadValue, 5).Handled);
                // A save whose value is a string instead of a dictionary is refused, and the next
                // line shows B keeps its old value.
                Assert.False(host.Send(geoEventType.geoEConfigSaveValue, "A\\B").Handled);
                Assert.Equal("b", host.Read("A\\B")["Value"]);
            }
        }

        [Fact]
        public void SaveCreatesThePathAndEncryptsAnEncryptString()
        {
            using (TestHost host = new TestHost(Plain))
            {
                // Every missing level, X and X\Y, is created; the int 42 reads back as the string
                // "42".
                Assert.True(host.Save("X\\Y\\Z", 42).Handled);
                // The third argument is the Type; with EncryptString only ciphertext is written,
                // yet a read still answers the plain text.
                Assert.True(host.Save("A\\Secret", "open sesame", "EncryptString").Handled);
                // Markup characters are stored as text and escaped on disk, as the next asserts
                // show.
                Assert.True(host.Save("A\\Text", "a & <b>").Handled);

                Assert.Equal("42", host.Read("X\\Y\\Z")["Value"]);
                Assert.Equal("a & <b>", host.Read("A\\Text")["Value"]);
                Assert.Equal("open sesame", host.Read("A\\Secret")["Value"]);
                Assert.True(host.Send(geoEventType.geoEExit, null).Handled);
                string disk = TestHost.ReadFile(host.File);
                Assert.Contains("<Value>42</Value>", disk);
                Assert.Contains("<Value>a &amp; &lt;b&gt;</Value>", disk);
                Assert.DoesNotContain("open sesame", disk);
            }
        }

        [Fact]
        public void ClearRemovesTheChildrenAndDeleteTheNode()
        {
            using (TestHost host = new TestHost(Plain))
            {
                Assert.True(host.Send(geoEventType.geoEConfigClearChild, "A").Handled);
                Assert.Equal(true, host.Exists("A"));
                Assert.Equal(false, host.Exists("A\\B"));
                Assert.True(host.Send(geoEventType.geoEConfigDelete, "A").Handled);
                Assert.Equal(false, host.Exists("A"));
                host.Send(geoEventType.geoEExit, null);
                Assert.DoesNotContain("Name=\"A\"", TestHost.ReadFile(host.File));
            }
        }

        [Fact]
        public void PathsUnderAUserPathLiveInTheUserFile()
        {
            using (TestHost host = new TestHost(Plain))
            {
                // User\Name and User itself go to the user file, but Users\Name stays in the main
                // one: the prefix is matched by whole path segments, not characters.
                host.Save("User\\Name", "ann");
                host.Save("User", "root");
                host.Save("Users\\Name", "main");
                Assert.Equal("ann", host.Read("User\\Name")["Value"]);
                host.Send(geoEventType.geoEExit, null);
                string user = TestHost.ReadFile(host.UserFile), main = TestHost.ReadFile(host.File);
                Assert.Contains("ann", user);
                Assert.Contains("root", user);
                Assert.DoesNotContain("ann", main);
                Assert.Contains("main", main);

                // Delete and clear under the user root act on the user file; after the exit
                // neither value is left there, and no Sub node ever reached the main file.
                Assert.True(host.Send(geoEventType.geoEConfigDelete, "User\\Name").Handled);
                host.Save("User\\Sub\\Other", "other");
                Assert.True(host.Send(geoEventType.geoEConfigClearChild, "User\\Sub").Handled);
                Assert.Equal(false, host.Exists("User\\Name"));
                Assert.Equal(false, host.Exists("User\\Sub\\Other"));
                host.Send(geoEventType.geoEExit, null);
                Assert.DoesNotContain("ann", TestHost.ReadFile(host.UserFile));
                Assert.DoesNotContain("other", TestHost.ReadFile(host.UserFile));
                Assert.DoesNotContain("Sub", TestHost.ReadFile(host.File));
            }
        }

        [Fact]
        public void ExitWritesBothFilesAfterABackup()
        {
            using (TestHost host = new TestHost(Plain))
            {
                host.Save("A\\B", "b2");
                host.Save("User\\Name", "ann");
                // Right after a save the file still holds the old value; only the exit writes it.
                Assert.DoesNotContain("b2", TestHost.ReadFile(host.File));

                Assert.True(host.Send(geoEventType.geoEExit, null).Handled);

                Assert.Contains("b2", TestHost.ReadFile(host.File));
                // Before writing, the exit copies the previous file to FILE.Bak, so the backup
                // still has b while the file has b2.
                Assert.Contains("<Value>b</Value>", TestHost.ReadFile(host.File + ".Bak"));
                Assert.Contains("ann", TestHost.ReadFile(host.UserFile));
                Assert.True(File.Exists(host.UserFile + ".Bak"));
                // A second round of changes saves again.
                host.Save("A\\B", "b3");
                Assert.True(host.Send(geoEventType.geoEExit, null).Handled);
                Assert.Contains("b3", TestHost.ReadFile(host.File));
            }
        }

        [Fact]
        public void TheTimerSavesPendingChanges()
        {
            // AutoSaveSecond="1" on the root lets the timer save on its own: both checks pass with
            // no exit event.
            using (TestHost host = new TestHost(Plain.Replace("<ConfigRoot>", "<ConfigRoot AutoSaveSecond=\"1\">")))
            {
                host.Save("A\\B", "timed");
                Assert.True(TestHost.FileHolds(host.File, "timed"));
                host.Save("A\\C", "again");
                Assert.True(TestHost.FileHolds(host.File, "again"));
            }
        }

        [Fact]
        public void AnOutsideEditAndThePendingChangeBothSurvive()
        {
            using (TestHost host = new TestHost(Plain))
            {
                host.Save("A\\B", "mine");
                // The outside editor rewrites the file in place: under Mono, FileMode.Create truncates the file
                // even when the sync holds it and the open then fails.
                byte[] theirs = System.Text.Encoding.UTF8.GetBytes(Plain.Replace("<Value>c</Value>", "<Value>theirs, changed outside</Value>"));
                TestHost.Retry(() =>
                {
                    using (FileStream outside = new FileStream(host.File, FileMode.Open, FileAccess.Write))
                    {
                        outside.Write(theirs, 0, theirs.Length);
                        outside.SetLength(theirs.Length);
                    }
                    return true;
                });

                // Both the pending change and the outside edit end up in the file, and C reads
                // back the outside value, so the sync reloads the file and reapplies its queued
                // change instead of overwriting it.
                Assert.True(TestHost.FileHolds(host.File, "mine"));
                Assert.Contains("theirs, changed outside", TestHost.ReadFile(host.File));
                Assert.Equal("theirs, changed outside", host.Read("A\\C")["Value"]);
            }
        }

        [Fact]
        public void MoreThanMaxCacheActionQueuedChangesAreWritten()
        {
            using (TestHost host = new TestHost(Plain))
            {
                // Indices 0 to 100 make 101 saves, enough to pass the queue limit the test is
                // named for.
                for (int i = 0; i <= 100; i++)
                {
                    host.Save("Many\\N" + i, "v" + i);
                }
                Assert.True(TestHost.FileHolds(host.File, "v100"));

                // A sync that can't open the file keeps the changes for the next save.
                Directory.Move(host.Folder, host.Folder + "-away");
                for (int i = 0; i <= 100; i++)
                {
                    host.Save("More\\N" + i, "w" + i);
                }
                System.Threading.Thread.Sleep(1000);
                Directory.Move(host.Folder + "-away", host.Folder);
                Assert.True(host.Send(geoEventType.geoEExit, null).Handled);
                Assert.Contains("w100", TestHost.ReadFile(host.File));
            }
        }
    }
}
