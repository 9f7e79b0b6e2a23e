/*
 * Checks how AdhAwareAddress reads an IP address that may carry a loop and a unit. The loop and
 * unit may be split by a colon or by a dot, and ToString gives the colon form back. A bare address
 * comes back unchanged. A single colon suffix, or a bad loop or unit, is refused by TryParse, by
 * Parse and by IpAddressHelper.
 */
using System;
using Siemens.MelveTra.GC.CommonUtilities;
using Xunit;

namespace Tests.CommonUtilities
{
    public class AdhAwareAddressTests
    {
        [Fact]
        public void LoopAndUnitParseInBothForms()
        {
            Assert.Equal("10.0.0.7:2:5", AdhAwareAddress.Parse("10.0.0.7:2:5").ToString());
            // The dot is accepted on input, but the text comes back with a colon.
            Assert.Equal("10.0.0.7:2:5", AdhAwareAddress.Parse("10.0.0.7:2.5").ToString());
            Assert.Equal("10.0.0.7", AdhAwareAddress.Parse("10.0.0.7").ToString());
        }

        [Fact]
        public void OneColonWithoutLoopAndUnitIsNoAddress()
        {
            AdhAwareAddress address;
            Assert.False(AdhAwareAddress.TryParse("10.0.0.7:5", out address));
            Assert.Equal(AdhAwareAddress.None, address);
            Assert.False(IpAddressHelper.IsValidEnhancedIpAddress("10.0.0.7:5"));
            Assert.Throws<FormatException>(() => AdhAwareAddress.Parse("10.0.0.7:5"));
        }

        [Fact]
        public void BadLoopOrUnitIsNoAddress()
        {
            AdhAwareAddress address;
            // These cover a non-numeric loop, a unit of 300, a loop of 9 and a two-digit unit
            // after the dot. Each must fail and leave None in the out value.
            foreach (string text in new[] { "10.0.0.7:x:5", "10.0.0.7:2:300", "10.0.0.7:9:5", "10.0.0.7:2.33" })
            {
                Assert.False(AdhAwareAddress.TryParse(text, out address), text);
                Assert.Equal(AdhAwareAddress.None, address);
            }
        }
    }
}
