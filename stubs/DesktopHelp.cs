/*
 * Stand-in for the host's SDK (namespace DesktopHelp): the event types and the interfaces through
 * which the host connects an add-in, sends it events and hands it its objects. Written from the
 * add-in's calls; only the members that it uses.
 */
using System.Collections;

namespace DesktopHelp
{
    public enum geoEventType
    {
        geoECommand = 1,
        geoEExit = 64,
        geoEConfigReadValue = 20000,
        geoEConfigFindAndEnumChild = 20001,
        geoEConfigCheckExist = 20002,
        geoEConfigSaveValue = 21000,
        geoEConfigClearChild = 21001,
        geoEConfigDelete = 21002,
        EVT_SETTING_GET_PAGE = 30000,
    }

    public interface IExtensibility
    {
        bool OnConnection(object appObj, string szAddInName);
        bool OnDisconnection();
        bool OnInstanceCreated(object appObj, object ObjList, string szInstanceName);
        bool OnInstanceDestroyed();
        bool OnStartupComplete(object appObj);
    }

    public interface IDesktopEvent
    {
        geoEventType Type { get; }
        object EventValue { get; }
        object Result { get; set; }
    }

    public interface IDealEvent
    {
        bool DealEvent(IDesktopEvent pEvent);
    }

    public interface ICommandControl
    {
        string Name { get; }
    }

    public interface IObjectCache
    {
        bool Exists(string strName);
        object this[string strName] { get; set; }
    }

    public interface IApplication
    {
        IObjectCache ObjectCache { get; }
    }

    public interface IObjectFactory
    {
        IList CreateList();
        IDictionary CreateDictionary();
    }

    public interface IPageSheet
    {
        string PageData { get; set; }
        object PageObject { get; }
        void Apply();
        void Close();
    }
}
