/*
 * Train element kinds. After NULL 0 and Unknown 1 the rest count up implicitly, from Ai 2 to
 * DbFunction 13.
 */
namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public enum TrainElementType
    {
        NULL = 0,
        Unknown = 1,
        Ai,
        Ao,
        Di,
        Do,
        Program,
        Temperature,
        Detector,
        Pressure,
        Column,
        Stream,
        Method,
        DbFunction,
    }
}
