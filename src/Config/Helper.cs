/*
 * Holds one ULTCONFIGURATIONLib.ConfigureClass instance, created in the constructor and shared by
 * both methods, to read time zone biases and the domain list as strings.
 */
using System;

namespace Config
{
    public class Helper
    {
        #region Domain
        ULTCONFIGURATIONLib.ConfigureClass oConfig;
        public Helper()
        {
            oConfig = new ULTCONFIGURATIONLib.ConfigureClass();
        }

        public void GetTimeZoneInformation(out int lBias, out int lStandardBias, out int lDayLightBias)
        {
            byte Flags = 0;
            int tzi = 0;
            // C# requires the out values to be assigned before passing them by ref; they stay zero
            // unless the component writes them.
            lBias = lStandardBias = lDayLightBias = 0;
            oConfig.GetTimeZoneInformation(Flags, tzi, ref lBias, ref lStandardBias, ref lDayLightBias);
        }

        /// <summary>
        /// 获取域
        /// </summary>
        public string[] GetDomains()
        {
            byte dbcsConversion = 0;
            string[] exportData = null;
            int loginServer = 0;

            Array domains = (Array)oConfig.GetDomains(dbcsConversion, loginServer);
            // An empty result returns null rather than an empty array, so callers must check.
            if (domains.Length > 0)
            {
                exportData = new string[domains.Length];
                for (int i = 0; i < domains.Length; i++)
                {
                    exportData[i] = domains.GetValue(i).ToString();
                }
            }
            return exportData;
        }
        #endregion Domain
    }
}
