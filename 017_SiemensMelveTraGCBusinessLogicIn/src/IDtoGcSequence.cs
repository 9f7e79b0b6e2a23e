/*
 * Declares a sequence record read-only; ids use names such as Application_id, and StopAtEnd and
 * Default_flag are nullable.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcSequence
    {
        int Application_id { get; }
        int Id { get; }
        string Name { get; }
        SequenceType Type { get; }
        bool? StopAtEnd { get; }
        int? Return_app { get; }
        int? Return_sequence { get; }
        int? Default_flag { get; }
    }
}
