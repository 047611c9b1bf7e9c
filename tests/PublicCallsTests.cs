/*
 * Checks the Config helper and ApplicationConfig's static members directly, without a host. The
 * helper's time zone bias and domain list are compared with what .NET reports for this machine.
 * SetUserInfo is checked for the user fields and the database path and connection string built
 * from them. Two validation patterns are tried on sample text.
 */
using System;
using System.Net.NetworkInformation;
using Xunit;
using YouaAssistant.Config;

namespace SyveVik.Tests
{
    public class PublicCallsTests
    {
        [Fact]
        public void HelperGivesThisMachinesTimeZoneBiasAndDomains()
        {
            Config.Helper helper = new Config.Helper();
            int bias, standardBias, daylightBias;
            helper.GetTimeZoneInformation(out bias, out standardBias, out daylightBias);
            // Bias is the negated base UTC offset in minutes, so UTC+8 gives -480; daylight saving
            // is not part of this value.
            Assert.Equal(-(int)TimeZoneInfo.Local.BaseUtcOffset.TotalMinutes, bias);

            string domain = IPGlobalProperties.GetIPGlobalProperties().DomainName;
            string[] domains = helper.GetDomains();
            // A missing domain or "(none)" means the helper is expected to return null rather than
            // an empty array.
            if (string.IsNullOrEmpty(domain) || domain == "(none)")
            {
                Assert.Null(domains);
            }
            else
            {
                Assert.Equal(new[] { domain }, domains);
            }
        }

        [Fact]
        public void ApplicationConfigLoadsAndSetsTheUsersInfo()
        {
            // One CJK character counting two bytes shows the default encoding is not UTF-8, which
            // takes three.
            Assert.Equal(2, ApplicationConfig.DEFAULT_ENCODING.GetByteCount("\u4e2d"));

            // This writes static fields, which is safe to assert on only because the assembly runs
            // tests one at a time.
            ApplicationConfig.SetUserInfo("ann", "sid", 3);

            Assert.Equal("ann", ApplicationConfig.USER_NAME);
            Assert.Equal(3, ApplicationConfig.USER_STATUS);
            Assert.StartsWith(ApplicationConfig.SYSTEM_START_DIR, ApplicationConfig.PATH_DB_USER);
            Assert.EndsWith("ann", ApplicationConfig.PATH_DB_USER);
            Assert.Equal("data source= " + ApplicationConfig.PATH_DB_USER, ApplicationConfig.DB_U_CONNECTION_STR);
        }

        /// <summary>
        /// The empty string matches both patterns, so an empty field passes this check.
        /// </summary>
        [Theory]
        [InlineData("0", true), InlineData("99999", true), InlineData("", true)]
        [InlineData("012", false), InlineData("100000", false), InlineData("-1", false), InlineData("1.5", false)]
        public void IntegerPatternAcceptsUpToFiveDigitsWithoutALeadingZero(string text, bool accepted)
        {
            Assert.Equal(accepted, ApplicationConfig.REGEX_INTEGER.IsMatch(text));
        }

        [Theory]
        [InlineData("0.5", true), InlineData("999999.99", true), InlineData("12", true), InlineData("", true)]
        [InlineData("1.234", false), InlineData("1000000", false), InlineData("01", false), InlineData("a", false)]
        public void CurrencyPatternAcceptsUpToSixDigitsAndTwoDecimals(string text, bool accepted)
        {
            Assert.Equal(accepted, ApplicationConfig.REGEX_CURRENCY.IsMatch(text));
        }
    }
}
