/*
 * Stand-in for the COM component ULTCONFIGURATIONLib behind Config.Helper: reads this machine's
 * time zone biases (the Windows convention, bias = UTC - local, in minutes) and its domain names.
 */
using System;
using System.Net.NetworkInformation;

namespace ULTCONFIGURATIONLib
{
    public class ConfigureClass
    {
        public void GetTimeZoneInformation(byte Flags, int tzi, ref int lBias, ref int lStandardBias, ref int lDayLightBias)
        {
            TimeZoneInfo zone = TimeZoneInfo.Local;
            lBias = -(int)zone.BaseUtcOffset.TotalMinutes;
            lStandardBias = 0;
            lDayLightBias = 0;
            foreach (TimeZoneInfo.AdjustmentRule rule in zone.GetAdjustmentRules())
            {
                if (DateTime.Today <= rule.DateEnd && rule.DaylightDelta != TimeSpan.Zero)
                {
                    lDayLightBias = -(int)rule.DaylightDelta.TotalMinutes;
                    break;
                }
            }
        }

        /// <summary>The machine's domain names; empty where it has none.</summary>
        public object GetDomains(byte dbcsConversion, int loginServer)
        {
            string domain = IPGlobalProperties.GetIPGlobalProperties().DomainName;
            return string.IsNullOrEmpty(domain) || domain == "(none)" ? new string[0] : new string[] { domain };
        }
    }
}
