namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads and writes IDtoGcStatmonRule records.
    /// </summary>
    public interface IDtoGcStatmonRuleAccessor : IDtoAccessor<IDtoGcStatmonRule, DtoGcStatmonRuleCriteria>
    {
    }
}
