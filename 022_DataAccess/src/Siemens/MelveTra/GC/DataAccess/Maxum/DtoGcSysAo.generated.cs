/*
 * Property bag implementing IDtoGcSysAo with no logic. Unlike DtoGcSysAi it has no scan fields,
 * and nullable values stay null when unset.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using global::System.Collections.Generic;
    using global::System.Data;
    using global::Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using global::Siemens.MelveTra.GC.DataAccess.Maxum.DataMapper;
    using global::Siemens.MelveTra.GC.DbAccess;

    public class DtoGcSysAo : IDtoGcSysAo
    {
        public string HardwareId { get; set; }

        public IoType Type { get; set; }

        public IoStatus Status { get; set; }

        public int? ChanFormat { get; set; }

        public double? FractionFullScale { get; set; }

        public IoDataType DataType { get; set; }

        public System.DateTime? Timestamp { get; set; }

        /// <summary>
        /// Fixed at true with no setter, so every instance reports write support.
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
