/*
 * Holds one host connection setting with id, name, loop, unit, address, host type, enable and
 * log-transmission flags, scale factor, analyzer id and last-used time. Every value-type field
 * except Id and Type is nullable.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcHostSetting : IDtoGcHostSetting
    {
        #region IDtoGcHostSetting Members

        public int Id { get; set; }
        public string Name { get; set; }
        public int? Loop { get; set; }
        public int? Unit { get; set; }
        public string Address { get; set; }
        public HostType Type { get; set; }
        public bool? Enabled { get; set; }
        public bool? LogTransmission { get; set; }
        public double? ScaleFactor { get; set; }
        public int? AnalyzerId { get; set; }
        public DateTime? LastUsed { get; set; }

        #endregion
    }
}
