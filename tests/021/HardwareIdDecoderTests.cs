/*
 * Tests that HardwareIdDecoder splits a hardware id string into the analyzer, box, slot, module,
 * submodule, PIC and channel fields, and that a malformed id stays undecoded.
 */
using Siemens.MelveTra.GC.CommonUtilities;
using Xunit;

namespace Tests.CommonUtilities
{
    public class HardwareIdDecoderTests
    {
        [Fact]
        public void RemoteIdSplitsIntoAnalyzerBoxModuleAndChannel()
        {
            // Every field below is checked against this one id string.
            var decoder = new HardwareIdDecoder("5-12:2-2.3-1.8.2");

            Assert.True(decoder.IsDecoded);
            Assert.Equal(5, decoder.AnalyzerId);
            Assert.Equal(1, decoder.BoxId);
            Assert.Equal(2, decoder.SneSlotId);
            Assert.Equal(HardwareModuleType.EPC, decoder.ModuleType);
            Assert.Equal(HardwareSubmoduleType.PressureController, decoder.SubmoduleType);
            Assert.Equal(3, decoder.ModuleSlot);
            Assert.Equal(1, decoder.PicNumber);
            Assert.Equal(HardwareChannelType.PressureController, decoder.ChannelType);
            Assert.Equal(2, decoder.ChannelId);
        }

        [Fact]
        public void MalformedIdIsNotDecoded()
        {
            // The non-numeric "x" where a number is expected leaves IsDecoded false and ModuleType
            // Undefined.
            var decoder = new HardwareIdDecoder("12:x-2.3");

            Assert.False(decoder.IsDecoded);
            Assert.Equal(HardwareModuleType.Undefined, decoder.ModuleType);
        }
    }
}
