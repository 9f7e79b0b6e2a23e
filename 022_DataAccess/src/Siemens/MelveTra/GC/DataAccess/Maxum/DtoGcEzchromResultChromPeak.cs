/*
 * Holds one peak from a chromatogram result, keyed by application, stream, method, channel and
 * peak index. It carries the peak name, concentration, area and height percentages, front, back
 * and retention times, raw and corrected area, peak height and cycle run time.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcEzchromResultChromPeak : IDtoGcEzchromResultChromPeak
    {
        #region IDtoGcEzchromResultChromPeak Members

        public int ApplicationId { get; set; }

        public int StreamId { get; set; }

        public int MethodId { get; set; }

        public int ChannelId { get; set; }

        /// <summary>
        /// The key fields are non-nullable ints that default to 0 when unset, while every measured
        /// value is nullable.
        /// </summary>
        public int PeakIndex { get; set; }

        public string PeakName { get; set; }

        public double? Concentration { get; set; }

        public double? AreaPercent { get; set; }

        public double? HeightPercent { get; set; }

        public double? FrontTime { get; set; }

        public double? BackTime { get; set; }

        public double? RetentionTime { get; set; }

        public double? RawArea { get; set; }

        public double? CorrectedArea { get; set; }

        public double? PeakHeight { get; set; }

        public DateTime? CycleRuntime { get; set; }
        #endregion
    }
}
