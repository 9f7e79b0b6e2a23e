/*
 * Tests that AnalyzerTypeConverter maps analyzer type bytes to NetworkAnalyzerType values and
 * back.
 */
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;
using Xunit;

namespace Tests.BusinessLogicInterfaces
{
    public class AnalyzerTypeConverterTests
    {
        [Fact]
        public void TypeBytesMapByFamilyExceptThePgcCodes()
        {
            Assert.Equal(NetworkAnalyzerType.Maxum, AnalyzerTypeConverter.Convert((byte)0x15));
            Assert.Equal(NetworkAnalyzerType.MicroSAM, AnalyzerTypeConverter.Convert((byte)0x6A));
            Assert.Equal(NetworkAnalyzerType.PGC202, AnalyzerTypeConverter.Convert((byte)0x92));
            // 0x94 has no type of its own and gives Unknown.
            Assert.Equal(NetworkAnalyzerType.Unknown, AnalyzerTypeConverter.Convert((byte)0x94));
            // The reverse conversion gives back the same byte that mapped to PGC202.
            Assert.Equal((byte)0x92, AnalyzerTypeConverter.Convert(NetworkAnalyzerType.PGC202));
        }
    }
}
