/*
 * Property bag implementing IDtoGcSysDo with no logic. The pulse and scan fields are nullable and
 * stay null until set.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using global::System.Collections.Generic;
    using global::System.Data;
    using global::Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using global::Siemens.MelveTra.GC.DataAccess.Maxum.DataMapper;
    using global::Siemens.MelveTra.GC.DbAccess;

    public class DtoGcSysDo : IDtoGcSysDo
    {
        public string HardwareId { get; set; }

        public IoType Type { get; set; }

        public IoStatus Status { get; set; }

        public bool? Value { get; set; }

        public int? PulseDuration { get; set; }

        public IoPulsePolarity PulsePolarityNeg { get; set; }

        public int? Scanrate { get; set; }

        public System.DateTime? Timestamp { get; set; }

        public bool? Exclusive { get; set; }

        /// <summary>
        /// Fixed at true with no setter, so every instance reports write support regardless of the
        /// other fields.
        /// </summary>
        public bool SupportsWriteValue
        {
            get
            {
                return true;
            }
        }
    }
}
