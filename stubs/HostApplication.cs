/*
 * Stand-in for the host program: its application object, which is both IApplication and
 * IObjectFactory, holds the object cache, connects add-ins under a name and delivers events to
 * them. The real host (its windows, menus and commands) is not rebuilt.
 */
using System.Collections;
using System.Collections.Generic;
using DesktopHelp;

namespace DesktopHost
{
    public class DesktopEvent : IDesktopEvent
    {
        public DesktopEvent(geoEventType vType, object vValue)
        {
            Type = vType;
            EventValue = vValue;
        }
        public geoEventType Type { get; private set; }
        public object EventValue { get; private set; }
        public object Result { get; set; }
        /// <summary>What the add-in's DealEvent returned.</summary>
        public bool Handled { get; set; }
    }

    public class CommandControl : ICommandControl
    {
        public CommandControl(string strName) { Name = strName; }
        public string Name { get; private set; }
    }

    public class ObjectCache : IObjectCache
    {
        private readonly Dictionary<string, object> m_Objects = new Dictionary<string, object>();
        public bool Exists(string strName) { return m_Objects.ContainsKey(strName); }
        public object this[string strName]
        {
            get { return m_Objects[strName]; }
            set { m_Objects[strName] = value; }
        }
    }

    public class HostApplication : IApplication, IObjectFactory
    {
        private readonly Dictionary<string, IExtensibility> m_AddIns = new Dictionary<string, IExtensibility>();
        private readonly ObjectCache m_Cache = new ObjectCache();

        public IObjectCache ObjectCache { get { return m_Cache; } }

        public IList CreateList() { return new ArrayList(); }

        public IDictionary CreateDictionary() { return new Dictionary<string, object>(); }

        /// <summary>Connects the add-in under strName, then tells it that start-up is complete.</summary>
        public bool Connect(string strName, IExtensibility vAddIn)
        {
            if (!vAddIn.OnConnection(this, strName))
            {
                return false;
            }
            m_AddIns[strName] = vAddIn;
            vAddIn.OnStartupComplete(this);
            return true;
        }

        public bool Disconnect(string strName)
        {
            IExtensibility addIn;
            if (!m_AddIns.TryGetValue(strName, out addIn))
            {
                return false;
            }
            m_AddIns.Remove(strName);
            return addIn.OnDisconnection();
        }

        /// <summary>Delivers an event to the add-in connected under strName; null where there is none.</summary>
        public DesktopEvent Send(string strName, geoEventType vType, object vValue)
        {
            IExtensibility addIn;
            if (strName == null || !m_AddIns.TryGetValue(strName, out addIn) || !(addIn is IDealEvent))
            {
                return null;
            }
            DesktopEvent evt = new DesktopEvent(vType, vValue);
            evt.Handled = ((IDealEvent)addIn).DealEvent(evt);
            return evt;
        }
    }
}
