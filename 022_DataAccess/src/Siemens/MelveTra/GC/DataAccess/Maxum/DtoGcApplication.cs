/*
 * Holds one application's configuration as settable, mostly nullable properties covering
 * autoclear, fault and warning outputs, calibration and validation sequences, cycle behaviour and
 * master settings. It also overrides ToString for diagnostic output.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcApplication : IDtoGcApplication
    {
        /// <summary>
        /// Adds the id and name on a new line after the default type name. For Id 3 and Name "A"
        /// the result is the full type name followed by "\n ID=3 Name=A\n". A null Name leaves
        /// nothing after "Name=", because concatenation treats null as empty.
        /// </summary>
        public override string ToString()
        {
            return base.ToString() + "\n ID=" + this.Id + " Name=" + this.Name + "\n";
        }
        #region IDtoGcApplication Members

        public int Id { get; set; }
        public string Name { get; set; }

        public bool? EnableAutoclear { get; set; }

        public string FaultDoId { get; set; }

        public string WarningDoId { get; set; }

        public int? CalibrationSequenceId { get; set; }

        public bool? EnableAutoCalibration { get; set; }

        public bool? EnableTransmitResult { get; set; }

        public bool? ContinuousCycle { get; set; }
        public int? CycleSynchronization { get; set; }

        public int? ValidationSequenceId { get; set; }

        public bool? SimClock { get; set; }

        public int? LocalMaster { get; set; }

        public int? RemoteMaster { get; set; }

        public int? RemoteAnalyzerRef { get; set; }

        public int? MasterSlaveDelay { get; set; }

        public int? MasterSlaveCalValWait { get; set; }

        #endregion
    }
}
