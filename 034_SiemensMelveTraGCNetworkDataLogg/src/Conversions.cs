/*
 * Maps logger entities for methods, channels, cycles, chromatograms and results onto contract data
 * objects, with one extension method per type that copies each field across. Binary members go
 * into the matching Compressed properties unchanged, and no compression or decompression happens
 * in this code. Only the method mapping nests, turning each of its channels through the channel
 * mapping.
 */
using System;
using System.Linq;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
    public static class Conversions
    {
        /// <summary>
        /// A null m throws NullReferenceException on the first property read, and a null Channels
        /// collection makes Select throw ArgumentNullException. Channels become a new list in the
        /// same order, so three channels give a three-item list and an empty collection gives an
        /// empty list.
        /// </summary>
        public static MethodData ToMethodData(this Method m)
        {
            return new MethodData()
            {
                Id = m.Id,
                LogTime = m.LogTime,
                MethodId = m.MethodId,
                MethodName = m.MethodName,
                CompressedBinCfg = m.BinCfg,
                CompressedBinRun = m.BinRun,
                CompressedBinCyc = m.BinCyc,
                CompressedBinBlf = m.BinBlf,
                CompressedBinBlh = m.BinBlh,
                Channels = m.Channels.Select(c => ToChannelData(c)).ToList()
            };
        }

        /// <summary>
        /// Only the channel id and nine binary members are carried over; no Id or log time is
        /// copied for a channel.
        /// </summary>
        public static ChannelData ToChannelData(this Channel c)
        {
            return new ChannelData()
            {
                ChannelId = c.ChannelId,
                CompressedBinInt = c.BinInt,
                CompressedBinMif = c.BinMif,
                CompressedBinNpk = c.BinNpk,
                CompressedBinGrp = c.BinGrp,
                CompressedBinPrf = c.BinPrf,
                CompressedBinMap = c.BinMap,
                CompressedBinSmo = c.BinSmo,
                CompressedBinSds = c.BinSds,
                CompressedBinBln = c.BinBln
            };
        }

        /// <summary>
        /// Names are copied alongside their ids, and CycleRuntime lands in the property called
        /// Runtime, so the two sides use different names for the same value.
        /// </summary>
        public static CycleData ToCycleData(this Cycle c)
        {
            return new CycleData()
            {
                Id = c.Id,
                LogTime = c.LogTime,
                SerialNumber = c.SerialNumber,
                ApplicationId = c.ApplicationId,
                StreamId = c.StreamId,
                MethodId = c.MethodId,

                ApplicationName = c.ApplicationName,
                StreamName = c.StreamName,
                MethodName = c.MethodName,

                CompressedBinHdr = c.BinHdr,

                Runtime = c.CycleRuntime,
                CycleLength = c.CycleLength,

                ErrorId = c.ErrorId,
                WarningId = c.WarningId,

                AlarmCount = c.AlarmCount,
                ChromCount = c.ChromCount,
                ResultCount = c.ResultCount
            };
        }

        /// <summary>
        /// Only ChannelId and five binary members are copied; no id, log time or cycle link is
        /// carried in this mapping.
        /// </summary>
        public static ChromData ToChromData(this Chromatogram c)
        {
            return new ChromData()
            {
                ChannelId = c.ChannelId,
                CompressedBinTrc = c.BinTrc,
                CompressedBinPkr = c.BinPkr,
                CompressedBinGrr = c.BinGrr,
                CompressedBinSdr = c.BinSdr,
                CompressedBinUsm = c.BinUsm
            };
        }

        /// <summary>
        /// Copies every shown field under the same name, from the ids and names through the peak
        /// figures to the compare value, margin, deviation percent and state.
        /// </summary>
        public static ResultData ToResultData(this Result r)
        {
            return new ResultData()
            {
                Id = r.Id,
                SerialNumber = r.SerialNumber,
                ApplicationId = r.ApplicationId,
                StreamId = r.StreamId,
                MethodId = r.MethodId,

                LogTime = r.LogTime,
                CycleRuntime = r.CycleRuntime,

                ChannelId = r.ChannelId,
                ResultIndex = r.ResultIndex,
                ResultName = r.ResultName,

                SavedValue = r.SavedValue,
                BufferedValue = r.BufferedValue,

                ValueUnits = r.ValueUnits,
                PeakHeight = r.PeakHeight,
                PeakArea = r.PeakArea,
                RetentionTime = r.RetentionTime,
                Resolution = r.Resolution,

                CompareValue = r.CompareValue,
                CompareMargin = r.CompareMargin,
                CompareDevPercent = r.CompareDevPercent,
                CompareState = r.CompareState
            };
        }
    }
}
