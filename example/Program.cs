/*
 * The host's part, and no more: creates the application stand-in, connects SyveVik.CConfig and
 * sends it one event for each command read from standard input. Usage: Example.exe [CONFIGFILE]
 */
using System;
using System.Collections;
using DesktopHelp;
using DesktopHost;

static class Program
{
    /// <summary>
    /// Every call below must use this name: the host finds add-ins by it, and Send returns null for
    /// a name that is not connected.
    /// </summary>
    const string AddIn = "Config";

    [STAThread]
    static void Main(string[] args)
    {
        HostApplication app = new HostApplication();
        if (args.Length > 0)
        {
            // Stored before Connect, so the add-in finds the file name while it connects; with no
            // argument the key is never set.
            app.ObjectCache["CONFIGFILE"] = args[0];
        }
        app.Connect(AddIn, new SyveVik.CConfig());
        Console.WriteLine("Connected. Commands: option, read|enum|exists|clear|delete PATH, save PATH VALUE [TYPE], exit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A count of 4 keeps everything after the third word in the fourth: "save A\B hello
            // world" stores the value hello with Type world, so a value can't contain spaces.
            // RemoveEmptyEntries drops the gaps left by repeated spaces.
            string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "exit")
            {
                break;
            }
            // Null for an unknown command or a save with too few words, which Send has already
            // reported.
            DesktopEvent evt = Send(app, words);
            if (evt != null)
            {
                Console.WriteLine("{0}: {1}", evt.Handled ? "handled" : "not handled", Show(evt.Result));
            }
        }
        // Exit goes out while the add-in is still connected; after Disconnect, Send would return
        // null and reading Handled would throw.
        Console.WriteLine("exit: {0}", app.Send(AddIn, geoEventType.geoEExit, null).Handled ? "saved" : "not saved");
        app.Disconnect(AddIn);
    }

    static DesktopEvent Send(HostApplication app, string[] words)
    {
        // A command given without a path sends the empty string.
        string path = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "option": return app.Send(AddIn, geoEventType.geoECommand, new CommandControl("Config.Option"));
            case "read": return app.Send(AddIn, geoEventType.geoEConfigReadValue, path);
            case "enum": return app.Send(AddIn, geoEventType.geoEConfigFindAndEnumChild, path);
            case "exists": return app.Send(AddIn, geoEventType.geoEConfigCheckExist, path);
            case "clear": return app.Send(AddIn, geoEventType.geoEConfigClearChild, path);
            case "delete": return app.Send(AddIn, geoEventType.geoEConfigDelete, path);
            case "save":
                // A save needs at least a path and a value; otherwise it falls out of the switch
                // to the unknown-command message and nothing is sent.
                if (words.Length < 3)
                {
                    break;
                }
                // Value is always a string here; the add-in takes Type, when given, as the third
                // argument of the save.
                IDictionary dic = app.CreateDictionary();
                dic["Path"] = path;
                dic["Value"] = words[2];
                if (words.Length > 3)
                {
                    dic["Type"] = words[3];
                }
                return app.Send(AddIn, geoEventType.geoEConfigSaveValue, dic);
        }
        Console.WriteLine("? " + string.Join(" ", words));
        return null;
    }

    /// <summary>
    /// Flattens a result onto one line: dictionary entries as Key=Value joined by "; ", list items
    /// joined by ", ", and null as "null".
    /// </summary>
    static string Show(object value)
    {
        if (value is IDictionary)
        {
            string text = "";
            foreach (DictionaryEntry entry in (IDictionary)value)
            {
                // The separator is skipped only while text is still empty, that is, before the
                // first entry.
                text += string.Format("{0}{1}={2}", text.Length == 0 ? "" : "; ", entry.Key, entry.Value);
            }
            return text;
        }
        if (value is IList)
        {
            string text = "";
            foreach (object item in (IList)value)
            {
                text += (text.Length == 0 ? "" : ", ") + item;
            }
            return text;
        }
        return value == null ? "null" : value.ToString();
    }
}
