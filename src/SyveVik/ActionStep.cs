/*
 * Pairs a configuration path with an action type as a simple value record.
 */
using DesktopHelp;

namespace SyveVik
{
    public struct ActionStep
    {
        public string mstrPath;
        public ActionType enumType;

        public ActionStep(string strPath, ActionType type)
        {
            this.mstrPath = strPath;
            this.enumType = type;
        }
    }
}
