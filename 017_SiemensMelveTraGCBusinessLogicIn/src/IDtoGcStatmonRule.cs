/*
 * Read-only rule record: a numbered rule of one RuleType, with an optional factor, application id
 * and alarm id.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcStatmonRule
    {
        int Id { get; }
        int RuleNumber { get; }
        RuleType RuleType { get; }
        Double? Factor1 { get; }
        Int32? ApplicationId { get; }
        Int32? AlarmId { get; }
    }
}
