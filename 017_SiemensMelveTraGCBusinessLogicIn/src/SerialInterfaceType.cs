/*
 * Serial interface variants with implicit codes 0 to 2.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum SerialInterfaceType
    {
        MicroSAM41,
        MaxumPesos2,
        MaxumCac4
    }
}
