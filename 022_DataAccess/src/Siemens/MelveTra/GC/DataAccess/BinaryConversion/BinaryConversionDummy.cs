/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
namespace Siemens.MelveTra.GC.DataAccess.BinaryConversion
{
    public class BinaryConversionDummy
    {
        public BinaryConversionDummy()
        {
        }
    }
}
