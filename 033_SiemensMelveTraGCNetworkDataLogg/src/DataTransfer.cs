/*
 * Defines the objects exchanged with the data logger service: a filter for querying logged rows, a
 * cycle record with its method, channel, chromatogram, result and alarm data, and a nullable time
 * wrapper used for run times. LoggerDataFilter builds a LINQ expression for any row type that
 * carries the expected property names. A CycleData received without its method pulls the bulky
 * binary data lazily. The first read of Method, Results, Alarms or Chromatograms calls the service
 * at DataLoggerAddress and copies the answer into the same object. It also links every
 * chromatogram to its channel, after which ChromData reads the channel-level arrays through that
 * link.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.ServiceModel;

using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Network.DataLogger.Contracts
{
    /// <summary>
    /// Data transfer-object containing all the filter criteria to get requested data.
    /// </summary>
    [DataContract]
    public class LoggerDataFilter
    {
        [DataMember]
        public String SerialNumber
        {
            get;
            set;
        }

        [DataMember]
        public Int32 ApplicationId
        {
            get;
            set;
        }

        [DataMember]
        public Int32 StreamId
        {
            get;
            set;
        }

        [DataMember]
        public Int32 MethodId
        {
            get;
            set;
        }

        [DataMember]
        public List<Int32> ResultIds
        {
            get;
            set;
        }
        
        [DataMember]
        public DateTime LogTime
        {
            get;
            set;
        }

        [DataMember]
        public DateTime StartingTime
        {
            get;
            set;
        }

        [DataMember]
        public DateTime EndingTime
        {
            get;
            set;
        }

        /// <summary>
        /// Maximum number of records to fetch for this filter.
        /// </summary>
        [DataMember]
        public Int32 RecordCount
        {
            get;
            set;
        }

        [DataMember]
        public Boolean IncludeArchive
        {
            get;
            set;
        }

        /// <summary>
        /// The filter as a condition on a logged row of type TEntity: its serial number, a log time
        /// from StartingTime to EndingTime, the application, stream and method where set above 0
        /// and the row has them, and the result indexes where a list is given and the row has
        /// ResultIndex. RecordCount is left to the caller.
        /// </summary>
        public Expression<Func<TEntity, bool>> GetPredicate<TEntity>()
        {
            // The single parameter is shared by every clause, so all conditions test the same row.
            var e = Expression.Parameter(typeof(TEntity), "e");
            // The constant is typed as String so the comparison stays valid when SerialNumber is
            // null. Expression.Property throws ArgumentException when TEntity lacks SerialNumber
            // or LogTime, so every entity type passed here must have both.
            Expression body = Expression.Equal(Expression.Property(e, "SerialNumber"), Expression.Constant(SerialNumber, typeof(String)));
            // Both bounds are inclusive: a row logged exactly at StartingTime or at EndingTime
            // matches.
            body = Expression.AndAlso(body, Expression.GreaterThanOrEqual(Expression.Property(e, "LogTime"), Expression.Constant(StartingTime)));
            body = Expression.AndAlso(body, Expression.LessThanOrEqual(Expression.Property(e, "LogTime"), Expression.Constant(EndingTime)));
            // Each id is checked with reflection before use, so types without that property are
            // still accepted. Example: ApplicationId 3, StreamId 0 and MethodId 5 on a type with
            // all three properties adds e.ApplicationId == 3 && e.MethodId == 5. A value of 0 or
            // below adds nothing and so means any.
            var ids = new Dictionary<String, Int32> { { "ApplicationId", ApplicationId }, { "StreamId", StreamId }, { "MethodId", MethodId } };
            foreach (var id in ids.Where(id => id.Value > 0 && typeof(TEntity).GetProperty(id.Key) != null))
                body = Expression.AndAlso(body, Expression.Equal(Expression.Property(e, id.Key), Expression.Constant(id.Value)));
            // A null list means no result restriction. An empty but non-null list still adds the
            // Contains test, which no row can pass, so the whole filter then matches nothing.
            if (ResultIds != null && typeof(TEntity).GetProperty("ResultIndex") != null)
                body = Expression.AndAlso(body, Expression.Call(Expression.Constant(ResultIds), typeof(List<Int32>).GetMethod("Contains"), Expression.Property(e, "ResultIndex")));
            return Expression.Lambda<Func<TEntity, bool>>(body, e);
        }

        /// <summary>
        /// Null ResultIds prints as &lt;null&gt;, and ids are joined with +, so a list of 2 and 7
        /// shows as 2+7.
        /// </summary>
        public override string ToString()
        {
            return String.Format("[SNO/App/Stream/Method/Results={0}/{1}/{2}/{3}/{4} From/To={5}/{6} MaxRecs={7}]",
                this.SerialNumber, this.ApplicationId, this.StreamId,
                this.MethodId, this.ResultIds == null ? "<null>" : String.Join("+", ResultIds.Select(r => r.ToString()).ToArray()),
                this.StartingTime, this.EndingTime, this.RecordCount);
        }
    }


    /// <summary>
    /// Wraps an optional DateTime, and only the nullable field is serialized. An empty value maps
    /// to default DateTime (year 1) or to null, depending on which conversion or property is used.
    /// </summary>
    [DataContract]
    [TypeConverter(typeof(DateTimeUnitConverter))]
    public class DateTimeUnit : IComparable
    {
        [DataMember]
        private DateTime? dateTime;

        public DateTimeUnit(DateTime? dt) { dateTime = dt; }

        public DateTimeUnit() { ; }

        /// <summary>
        /// Returns the UTC value, or default DateTime when empty. ToUniversalTime treats a value of
        /// Unspecified kind as local time.
        /// </summary>
        public static implicit operator DateTime(DateTimeUnit x)
        {
            if (!x.dateTime.HasValue) return new DateTime();
            return x.dateTime.Value.ToUniversalTime();
        }

        /// <summary>
        /// Keeps emptiness as null instead of collapsing it to year 1.
        /// </summary>
        public static implicit operator DateTime?(DateTimeUnit x)
        {
            if (!x.dateTime.HasValue) return null;
            return x.dateTime.Value.ToUniversalTime();
        }

        /// <summary>
        /// Lets a DateTime or null be assigned directly; the value is stored as given and converted
        /// only on the way out.
        /// </summary>
        public static implicit operator DateTimeUnit(DateTime? dt)
        {
            return new DateTimeUnit(dt);
        }

        public DateTime LocalTime
        {
            get {
                if (!dateTime.HasValue) return new DateTime();
                return ((DateTime)dateTime).ToLocalTime();
            }
        }

        public DateTime UtcTime
        {
            get {
                if (!dateTime.HasValue) return new DateTime();
                return ((DateTime)dateTime).ToUniversalTime();
            }
        }

        /// <summary>
        /// Changes this instance in place and returns it, so every holder of the same reference
        /// sees the shift. An empty value stays empty.
        /// </summary>
        public DateTimeUnit AddSeconds(Int32 sec)
        {
            if (dateTime.HasValue) dateTime = dateTime.Value.AddSeconds(sec);
            return this;
        }

        /// <summary>
        /// Year 1 is the empty marker produced by LocalTime, so an empty unit prints as null. A
        /// time from today prints with the long time pattern only, and any other day prints with
        /// the general date and time pattern, both in the current culture.
        /// </summary>
        public override String ToString()
        {
            DateTime localTime = this.LocalTime;
            if (localTime.Year == 1) return null;
            if (localTime.Date == DateTime.Today)
                return localTime.ToString(@"T");
            else
                return localTime.ToString(@"G");
        }

        /// <summary>
        /// An empty value sorts before any set time and equals another empty one. Example: empty
        /// against a set morning time gives -1, and the reverse gives 1. The argument must be a
        /// DateTimeUnit, or the cast throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            DateTimeUnit dtu = (DateTimeUnit)obj;
            if (!dateTime.HasValue)
            {
                if (dtu.dateTime.HasValue) return -1; else return 0;
            }
            else
            {
                if (!dtu.dateTime.HasValue) return 1;
            }
            return dateTime.Value.CompareTo(dtu.dateTime.Value);
        }
    } // DateTimeUnit

    /// <summary>
    /// Turns a string into a DateTimeUnit by parsing it with the current culture and storing the
    /// result as UTC. Other source types go to the base converter.
    /// </summary>
    public class DateTimeUnitConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return (sourceType == typeof(string) || base.CanConvertFrom(context, sourceType));
        }
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                return new DateTimeUnit(DateTime.Parse(value as string, CultureInfo.CurrentCulture).ToUniversalTime());
            }
            return base.ConvertFrom(context, culture, value);
        }
    } // DateTimeUnitConverter

    /// <summary>
    /// One analysis cycle: summary columns plus binary detail fetched on demand. The detail lists
    /// and their counts are refreshed together by LoadMbd.
    /// </summary>
    [DataContract]
    public class CycleData
    {
        [DataMember]
        public Int32 Id
        {
            get;
            set;
        }

        [DataMember]
        public DateTime LogTime
        {
            get;
            set;
        }

        [DataMember]
        public String SerialNumber
        {
            get;
            set;
        }

        [DataMember]
        public Int32 ApplicationId
        {
            get;
            set;
        }

        [DataMember]
        public Int32 StreamId
        {
            get;
            set;
        }

        [DataMember]
        public Int32 MethodId
        {
            get;
            set;
        }

        [DataMember]
        public String ApplicationName
        {
            get;
            set;
        }

        [DataMember]
        public String StreamName
        {
            get;
            set;
        }

        [DataMember]
        public String MethodName
        {
            get;
            set;
        }

        [DataMember]
        public DateTimeUnit Runtime
        {
            get;
            set;
        }

        [DataMember]
        public Int32 CycleLength
        {
            get;
            set;
        }

        [DataMember]
        public Byte[] CompressedBinHdr
        {
            get;
            set;
        }

        [DataMember]
        public Int32 ErrorId
        {
            get;
            set;
        }

        [DataMember]
        public Int32 WarningId
        {
            get;
            set;
        }

        [DataMember]
        public Int32 AlarmCount
        {
            get;
            set;
        }

        [DataMember]
        public Int32 ChromCount
        {   
            get;
            set;
        }

        [DataMember]
        public Int32 ResultCount
        {
            get;
            set;
        }

        /// <summary>
        /// The backing fields are the serialized members, so serialization reads them directly and
        /// does not trigger the fetch in the property getters.
        /// </summary>
        [DataMember]
        private List<ResultData> results = null;

        /// <summary>
        /// Each of the four detail getters calls LoadMbd first, so reading any of them may cause a
        /// service round trip.
        /// </summary>
        public List<ResultData> Results
        {
            get
            {
                LoadMbd();
                return results;
            }
            set
            {
                results = value;
            }
        }

        [DataMember]
        private MethodData method = null;

        public MethodData Method
        {
            get
            {
                LoadMbd();
                return method;
            }
            set
            {
                method = value;
            }
        }

        [DataMember]
        private List<AlarmData> alarms = null;

        public List<AlarmData> Alarms
        {
            get
            {
                LoadMbd();
                return alarms;
            }
            set
            {
                alarms = value;
            }
        }

        [DataMember]
        private List<ChromData> chromatograms = null;

        public List<ChromData> Chromatograms
        {
            get
            {
                LoadMbd();
                return chromatograms;
            }
            set
            {
                chromatograms = value;
            }
        }

        /// <summary>
        /// This is not a standard data member, and it is not serialized.
        /// </summary>
        public String DataLoggerAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Makes sure the entire MethodBinaryData structure is in memory.
        /// If one or more fields in that structure are null, fetch it.
        /// </summary>
        public void LoadMbd()
        {
            // Only method serves as the loaded marker: once it is non-null no further call is
            // made. Without an address the fields are returned as they stand, possibly null.
            if (method == null && DataLoggerAddress != null)
            {
                var c = OBJECT.CS3Trace(this);

                // The service receives this cycle and returns a cycle whose detail fields are
                // copied over. The counts are replaced as well, so they agree with the lists just
                // loaded.
                CycleData mbd = Service<IDataLoggerDataContract>.Call(DataLoggerAddress, svc => svc.GetMbd(this));
                method = mbd.method;
                results = mbd.results;
                ResultCount = mbd.ResultCount;
                chromatograms = mbd.chromatograms;
                ChromCount = mbd.ChromCount;
                alarms = mbd.alarms;
                AlarmCount = mbd.AlarmCount;
                c.Info(GetMbd => String.Format("Results/Chroms/Alarms={0}/{1}/{2}", ResultCount, ChromCount, AlarmCount));
                // Links each chromatogram to the channel of the method with the same id. First
                // throws when no channel matches, or when chromatograms, the method or Channels is null.
                chromatograms.ForEach(chrom => chrom.Channel = method.Channels.First(ch => ch.ChannelId == chrom.ChannelId));
            }
        }

        /// <summary>
        /// Not a data member, so this flag stays local and is not carried through serialization.
        /// </summary>
        public Boolean IsObjectModified
        {
            get;
            set;
        }

        public override String ToString()
        {
            return String.Format("<Cycle {0}>", Ident());
        }

        /// <summary>
        /// Runtime is formatted through DateTimeUnit.ToString, so a cycle from today shows only a
        /// time. A null Runtime leaves that slot empty.
        /// </summary>
        public String Ident()
        {
            return String.Format(@"{0} {1}/{2}/{3}", Runtime, ApplicationName, StreamName, MethodName);
        }
    } // CycleData


    /// <summary>
    /// Method-level blobs of one cycle. Channels is the list LoadMbd searches by ChannelId to
    /// attach each chromatogram.
    /// </summary>
    [DataContract]
    public class MethodData
    {
        [DataMember]
        public Int32 Id
        {
            get;
            set;
        }

        [DataMember]
        public DateTime LogTime
        {
            get;
            set;
        }

        [DataMember]
        public Int32 MethodId
        {
            get;
            set;
        }

        [DataMember]
        public String MethodName
        {
            get;
            set;
        }

        [DataMember]
        public Byte[] CompressedBinCfg
        {
            get;
            set;
        }

        [DataMember]
        public Byte[] CompressedBinRun
        {
            get;
            set;
        }

        [DataMember]
        public Byte[] CompressedBinCyc
        {
            get;
            set;
        }

        [DataMember]
        public Byte[] CompressedBinBlf
        {
            get;
            set;
        }

        [DataMember]
        public Byte[] CompressedBinBlh
        {
            get;
            set;
        }

        [DataMember]
        public List<ChannelData> Channels
        {
            get;
            set;
        }
    }


    /// <summary>
    /// Per-channel blobs shared by every chromatogram of that channel; ChromData forwards two of
    /// them rather than holding copies.
    /// </summary>
    [DataContract]
    public class ChannelData
    {
        [DataMember]
        public Int32 ChannelId
        {
            get;
            set;
        }

        [DataMember]
        public Byte[] CompressedBinInt
        {
            get;
            set;
        }

        [DataMember]
        public Byte[] CompressedBinMif
        {
            get;
            set;
        }

        [DataMember]
        public Byte[] CompressedBinNpk
        {
            get;
            set;
        }

        [DataMember]
        public Byte[] CompressedBinGrp
        {
            get;
            set;
        }

        [DataMember]
        public Byte[] CompressedBinPrf
        {
            get;
            set;
        }

        [DataMember]
        public Byte[] CompressedBinMap
        {
            get;
            set;
        }

        [DataMember]
        public Byte[] CompressedBinSmo
        {
            get;
            set;
        }

        [DataMember]
        public Byte[] CompressedBinSds
        {
            get;
            set;
        }

        [DataMember]
        public Byte[] CompressedBinBln
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Chromatogram-level blobs of one channel in a cycle, matched to its ChannelData through
    /// ChannelId.
    /// </summary>
    [DataContract]
    public class ChromData
    {
        [DataMember]
        public Int32 ChannelId
        {
            get;
            set;
        }

        [DataMember]
        public Byte[] CompressedBinTrc
        {
            get;
            set;
        }

        [DataMember]
        public Byte[] CompressedBinPkr
        {
            get;
            set;
        }

        [DataMember]
        public Byte[] CompressedBinGrr
        {
            get;
            set;
        }

        [DataMember]
        public Byte[] CompressedBinSdr
        {
            get;
            set;
        }

        [DataMember]
        public Byte[] CompressedBinUsm
        {
            get;
            set;
        }

        [DataMember]
        public Byte[] CompressedBinTxt
        {
            get;
            set;
        }

        /// <summary>
        /// Not a data member: CycleData.LoadMbd sets it after a fetch, so it is null on an object
        /// just received or deserialized.
        /// </summary>
        public ChannelData Channel
        {
            get;
            set;
        }

        /// <summary>
        /// Reading either forwarding property throws NullReferenceException until Channel has been
        /// set.
        /// </summary>
        public Byte[] CompressedBinNpk { get { return Channel.CompressedBinNpk; } }

        public Byte[] CompressedBinGrp { get { return Channel.CompressedBinGrp; } }
    }

    /// <summary>
    /// One logged result value. ResultIndex is the property GetPredicate matches against ResultIds,
    /// and the application, stream and method ids let the same predicate narrow the rows further.
    /// </summary>
    [DataContract]
    public class ResultData
    {
        [DataMember]
        public Int32 Id
        {
            get;
            set;
        }

        [DataMember]
        public String SerialNumber
        {
            get;
            set;
        }

        [DataMember]
        public DateTime LogTime
        {
            get;
            set;
        }

        [DataMember]
        public Int32 ApplicationId
        {
            get;
            set;
        }

        [DataMember]
        public String ApplicationName
        {
            get;
            set;
        }

        [DataMember]
        public Int32 MethodId
        {
            get;
            set;
        }

        [DataMember]
        public String MethodName
        {
            get;
            set;
        }

        [DataMember]
        public Int32 StreamId
        {
            get;
            set;
        }

        [DataMember]
        public String StreamName
        {
            get;
            set;
        }

        [DataMember]
        public Int32 ErrorId
        {
            get;
            set;
        }

        [DataMember]
        public Int32 WarningId
        {
            get;
            set;
        }

        [DataMember]
        public Int32? ChannelId
        {
            get;
            set;
        }

        [DataMember]
        public Int32 ResultIndex
        {
            get;
            set;
        }

        [DataMember]
        public String ResultName
        {
            get;
            set;
        }

        [DataMember]
        public Double? SavedValue
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? SavedTime
        {
            get;
            set;
        }

        [DataMember]
        public Double? BufferedValue
        {
            get;
            set;
        }

        [DataMember]
        public String ValueUnits
        {
            get;
            set;
        }

        [DataMember]
        public DateTimeUnit CycleRuntime
        {
            get;
            set;
        }

        [DataMember]
        public Double? PeakHeight
        {
            get;
            set;
        }

        [DataMember]
        public Double? RetentionTime
        {
            get;
            set;
        }

        [DataMember]
        public Double? Resolution
        {
            get;
            set;
        }

        [DataMember]
        public Double? PeakArea
        {
            get;
            set;
        }

        [DataMember]
        public Double? CompareValue
        {
            get;
            set;
        }

        [DataMember]
        public Double? CompareMargin
        {
            get;
            set;
        }

        [DataMember]
        public Double? CompareDevPercent
        {
            get;
            set;
        }

        [DataMember]
        public Int32? CompareState
        {
            get;
            set;
        }

        /// <summary>
        /// Kept local like the CycleData flag: it has no DataMember attribute and is not
        /// serialized.
        /// </summary>
        public Boolean IsObjectModified
        {
            get;
            set;
        }
    }


    /// <summary>
    /// One logged alarm. It has SerialNumber, LogTime, ApplicationId and StreamId but no MethodId,
    /// so a predicate built for AlarmData skips the method clause.
    /// </summary>
    [DataContract]
    public class AlarmData
    {
        [DataMember]
        public Int32 Id
        {
            get;
            set;
        }

        [DataMember]
        public String AnalyzerIpAddr
        {
            get;
            set;
        }

        [DataMember]
        public String SerialNumber
        {
            get;
            set;
        }

        [DataMember]
        public DateTime LogTime
        {
            get;
            set;
        }

        [DataMember]
        public Int32 ApplicationId
        {
            get;
            set;
        }

        [DataMember]
        public String ApplicationName
        {
            get;
            set;
        }

        [DataMember]
        public Int32 StreamId
        {
            get;
            set;
        }

        [DataMember]
        public String StreamName
        {
            get;
            set;
        }

        [DataMember]
        public DateTime PostTime
        {
            get;
            set;
        }

        [DataMember]
        public Int32 AlarmCode
        {
            get;
            set;
        }

        [DataMember]
        public String AlarmType
        {
            get;
            set;
        }

        [DataMember]
        public String AlarmText
        {
            get;
            set;
        }

        [DataMember]
        public Int32? AlarmCount
        {
            get;
            set;
        }

        [DataMember]
        public Int32? Status
        {
            get;
            set;
        }

        [DataMember]
        public Double? CycleTime
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? CheckTime
        {
            get;
            set;
        }

        [DataMember]
        public String Param3
        {
            get;
            set;
        }

        [DataMember]
        public String Param4
        {
            get;
            set;
        }

        [DataMember]
        public String Param5
        {
            get;
            set;
        }

        [DataMember]
        public String Param6
        {
            get;
            set;
        }

        [DataMember]
        public String Param7
        {
            get;
            set;
        }

        [DataMember]
        public String Param8
        {
            get;
            set;
        }

        [DataMember]
        public String Param9
        {
            get;
            set;
        }

        public Boolean IsObjectModified
        {
            get;
            set;
        }
    }


    /// <summary>
    /// Named list type with its own collection contract, so a list of alarms travels as one
    /// contract type rather than a generic list.
    /// </summary>
    [CollectionDataContract]
    public class AlarmDataCollection : List<AlarmData>
    {
    }


    /// <summary>
    /// Same pattern for results: a named list that carries a collection contract of its own.
    /// </summary>
    [CollectionDataContract]
    public class ResultDataCollection : List<ResultData>
    {
    }
}
