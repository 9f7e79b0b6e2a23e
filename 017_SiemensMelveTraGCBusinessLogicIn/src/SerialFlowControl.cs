/*
 * Flow control: None 0, the default, or Hardware 1.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum SerialFlowControl
    {
        None,
        Hardware
    }
}
