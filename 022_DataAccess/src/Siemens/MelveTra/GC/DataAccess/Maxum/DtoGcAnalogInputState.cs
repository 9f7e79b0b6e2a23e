/*
 * Carries the current state of one analog input, addressed by application id and id, as settable
 * properties. These cover I/O status, the enable flag, the value with its zero and full-scale, and
 * manual-averaging figures.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcAnalogInputState : IDtoGcAnalogInputState
    {
        #region IDtoGcAnalogInputState Members

        public int ApplicationId { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public IoStatus IoStatus { get; set; }
        public bool? Enable { get; set; }
        public string UnitText { get; set; }
        public double? Value { get; set; }
        public double? Zero { get; set; }
        public double? FullScale { get; set; }
        public bool? RunManualAverage { get; set; }
        /// <summary>
        /// The sum, count and locally calculated average are independent properties; nothing here
        /// derives one from the others, so whoever fills the object must keep them consistent.
        /// </summary>
        public double? AverageSumOfCountedValues { get; set; }
        public int? AverageNumberOfValues { get; set; }
        public double? AverageValueLocalCalculated { get; set; }
        public int? BelongsTo { get; set; }
        public bool SupportsUnitTextModification { get; set; }

        #endregion
    }
}
