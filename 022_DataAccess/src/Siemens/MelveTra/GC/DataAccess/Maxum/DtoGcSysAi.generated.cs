/*
 * Property bag implementing IDtoGcSysAi with no logic. Nullable values stay null when unset, and
 * the enum-typed fields start at their enums' zero value.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using global::System.Collections.Generic;
    using global::System.Data;
    using global::Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using global::Siemens.MelveTra.GC.DataAccess.Maxum.DataMapper;
    using global::Siemens.MelveTra.GC.DbAccess;

    public class DtoGcSysAi : IDtoGcSysAi
    {
        public string HardwareId { get; set; }

        public IoType Type { get; set; }

        public IoStatus Status { get; set; }

        public int? ChanFormat { get; set; }

        public double? FractionFullScale { get; set; }

        public IoDataType DataType { get; set; }

        public bool? Scanenable { get; set; }

        public int? Scanrate { get; set; }

        public System.DateTime? Timestamp { get; set; }

        /// <summary>
        /// Fixed at true with no setter, so every instance reports that it supports writing a
        /// value.
        /// </summary>
        public bool SupportsWriteValue
        {
            get
            {
                return true;
            }
        }

        public bool? Exclusive { get; set; }
    }
}
