/*
 * Holds one group result from a chromatogram run, keyed by application, stream, method, channel
 * and group id. It carries name and type, concentration values and units, a quantize setting, flag
 * and error enums, area and height percentages, areas and CurrentRF.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcEzchromResultGroup : IDtoGcEzchromResultGroup
    {
        #region IDtoGcEzchromResultGroup Members

        public int ApplicationId { get; set; }

        public int StreamId { get; set; }

        public int MethodId { get; set; }

        public int ChannelId { get; set; }

        public int GroupId { get; set; }

        public DateTime? CycleRuntime { get; set; }

        public string GroupName { get; set; }

        public GroupType GroupType { get; set; }

        public string ConcentrationUnits { get; set; }

        public int? Quantize { get; set; }

        /// <summary>
        /// ConcentrationFlags, FitError and ConcentrationError are non-nullable enums, so each
        /// takes its enum's default member when unset while the numeric results stay null.
        /// </summary>
        public ConcentrationFlagType ConcentrationFlags { get; set; }

        public double? Concentration { get; set; }

        public double? NormalConcentration { get; set; }

        public double? GroupQValue { get; set; }

        public FitErrorType FitError { get; set; }

        public ConcentrationErrorType ConcentrationError { get; set; }

        public double? AreaPercent { get; set; }

        public double? HeightPercent { get; set; }

        public double? CorrectedArea { get; set; }

        public double? GroupArea { get; set; }

        public double? CurrentRF { get; set; }


        #endregion
    }
}
