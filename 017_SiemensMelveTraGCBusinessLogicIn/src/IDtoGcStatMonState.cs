/*
 * Read-only record of a watched value's latest reading, time, status and action, plus running
 * statistics: counts, mean, standard deviation and high and low range. Every member except Id and
 * Name is nullable.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcStatMonState
    {
        int Id { get; }
        string Name { get; }
        Int32? StreamApplication { get; }
        Int32? StreamReference { get; }
        Double? CurrentValue { get; }
        DateTime? CurrentTime { get; }
        Int32? CurrentStatus { get; }
        Int32? Action { get; }
        Int32? MaxValues { get; }
        Int32? Counter { get; }
        Int32? NumValues { get; }
        Double? MeanValue { get; }
        Double? StandardDeviation { get; }
        Double? RangeHi { get; }
        Double? RangeLo { get; }
    }
}
