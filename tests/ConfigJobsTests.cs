using System.Collections;
using DesktopHelp;
using Xunit;

namespace SyveVik.Tests
{
    public class ConfigJobsTests
    {
        [Fact]
        public void ConnectsOnTheShippedFileAndReadsAValue()
        {
            using (TestHost host = new TestHost())
            {
                IDictionary value = host.Read("Desktop\\Title");
                Assert.Equal("Desktop", value["Value"]);
                Assert.Equal("Window title", value["Caption"]);
                Assert.Equal(true, value["Visible"]);
            }
        }
    }
}
