/*
 * Extends the hardware record with the string names of the channels a detector uses: balance AO,
 * detector channel, flame ignite and sense, gain DO and signal AI.
 */
using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    public interface IDtoGcSystemDetectorConfiguration : IDtoGcSysHardware
    {
        string BalanceAO { get; }
        string DetectorChannel { get; }
        string FlameIgniteDO { get; }
        string FlameSenseDI { get; }
        string GainDO { get; }
        string SignalAI { get; }
    }
}
