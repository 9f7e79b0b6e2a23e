/*
 * Gives read-only access to a method record's ids, type and name.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcMethod
    {
        int ApplicationId { get; }
        int Id { get; }
        MethodType MethodType { get; }
        string Name { get; }
    }
}
