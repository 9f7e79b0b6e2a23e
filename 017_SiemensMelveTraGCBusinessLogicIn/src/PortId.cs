/*
 * Port identifiers: NoPort is 0, then COM1 1 up to Port8 9 by implicit numbering.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum PortId
    {
        NoPort = 0,
        COM1,
        COM2,
        RS_232,
        RS_485,
        Port1,
        Port2,
        Port3,
        Port4,
        Port8
    }
}
