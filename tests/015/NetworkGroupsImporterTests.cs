/*
 * Tests how NetworkGroupsImporter.ReadGroups turns group file lines into named groups of parsed IP
 * addresses. Headers in brackets open groups in file order, and each group collects the valid
 * addresses that follow it.
 */
using System.Linq;
using Siemens.MelveTra.GC.PresentationLogic.Views;
using Xunit;

namespace Tests.NetworkWindow
{
    /// <summary>
    /// Reading the group file that Tools/Import Groups turns into network tabs.
    /// </summary>
    public class NetworkGroupsImporterTests
    {
        [Fact]
        public void EachHeaderStartsAGroupWithTheAddressesThatParse()
        {
            var groups = NetworkGroupsImporter.ReadGroups(new[]
            {
                "10.0.0.99",
                "[North plant]",
                "10.0.0.1",
                "; retired: 10.0.0.2",
                "",
                "  10.0.0.3  ",
                "10.0.0.1",
                "not an address",
                "[ South ]",
                "[Empty]",
                "192.168.1.20",
            });

            Assert.Equal(new[] { "North plant", "South", "Empty" }, groups.Select(g => g.Key));
            Assert.Equal(new[] { "10.0.0.1", "10.0.0.3" }, groups[0].Value.Select(a => a.ToString()));
            Assert.Empty(groups[1].Value);
            Assert.Equal(new[] { "192.168.1.20" }, groups[2].Value.Select(a => a.ToString()));
        }
    }
}
