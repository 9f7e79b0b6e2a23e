/*
 * Builds the chromatograms for one cycle. It reads the chromatogram table rows that match the
 * cycle's application, stream and runtime, copies the cycle's identity into one Chromatogram per
 * row with the row's compressed binary blobs, and appends each to cyc.Chromatograms. Nothing
 * happens if chromatogram config is empty, or if alarm-only logging is on and the cycle is clean.
 */
using System;
using System.Linq;
using System.Reactive;
using System.ServiceModel;
using System.Data;
using System.Data.Linq.Mapping;
using System.Reactive.Linq;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;


namespace Siemens.MelveTra.GC.Network.DataLogger
{
    public partial class StreamObserver
    {
        private void ProcessChromatogramData(Cycle cyc)
        {
            CS3Trace cM = this.CS3Trace();
            if (!Config.ChromatogramConfig.Any())
                return;

            // With LevelOnAlarmEnabled, only cycles with a nonzero ErrorId or WarningId go on; for
            // example, ErrorId 0 and WarningId 0 return here.
            if (Config.ChromatogramConfig.LevelOnAlarmEnabled && cyc.ErrorId == 0 && cyc.WarningId == 0)
                return;

            Table lot_tbl = (Table)MDB.Tables.chromatogram;
            var rows = lot_tbl
                .Where(application_id => cyc.ApplicationId
                    , stream_id => cyc.StreamId
                    , cycle_runtime => cyc.CycleRuntime).Rows;
            if (rows.Count < 1)
                return;

            foreach (DataRow row in rows)
            {
                dynamic row_do = row.DO();
                var chrom = new Chromatogram();
                try
                {
                    chrom.SerialNumber = StringExtensions.TakeN(cyc.SerialNumber, 32);
                    chrom.LogTime = cyc.LogTime;

                    chrom.ApplicationId = cyc.ApplicationId;
                    chrom.MethodId = cyc.MethodId;
                    chrom.StreamId = cyc.StreamId;

                    chrom.ChannelId = row_do.channel;
                    chrom.Name = row_do.name.TakeN(80);
                    chrom.CycleRuntime = row_do.cycle_runtime;
                    chrom.PointCount = row_do.point_count;
                    // The as cast yields null when a column value isn't a byte array, and that
                    // null is what Compressed receives.
                    chrom.BinTrc = EX.Compressed(row_do.bin_trc as byte[]);
                    chrom.BinPkr = EX.Compressed(row_do.bin_pkr as byte[]);
                    chrom.BinGrr = EX.Compressed(row_do.bin_grr as byte[]);
                    chrom.BinSdr = EX.Compressed(row_do.bin_sdr as byte[]);
                    chrom.BinUsm = EX.Compressed(row_do.bin_usm as byte[]);

                    cyc.Chromatograms.Add(chrom);
                }
                catch (Exception ex)
                {
                    // The error is logged with the partly filled chromatogram, marked with
                    // IsYetTraced, and rethrown. This stops the remaining rows, and chromatograms
                    // already added stay on the cycle.
                    cM.Error(Error => ex.Message, xChromatogram => chrom.ToString2(true));
                    ex.Data["IsYetTraced"] = true;
                    throw;
                }
            }
        }
    }
}
