/*
 * A read-only record of one archived chromatogram cycle, held as a child object. The factory loads
 * its cycle time, stream id and source once, and no setters exist afterwards.
 */
using System;
using Csla;
using Siemens.MelveTra.GC.GcModel.ObjectBase;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// ArchivedChromCycle (child object).<br/>
    /// Describes one archived chromatogram cycle by its time, stream and source.
    /// </summary>
    [Serializable()]
    public class ArchivedChromCycle : GcBusinessBase<ArchivedChromCycle>
    {
        #region Properties

        private static PropertyInfo<DateTime> CycleTimeUtcProperty = RegisterProperty<DateTime>(new PropertyInfo<DateTime>("CycleTimeUtc", "CycleTimeUtc"));
        public DateTime CycleTimeUtc
        {
            get
            {
                return GetProperty(CycleTimeUtcProperty);
            }
        }

        /// <summary>
        /// The -1 and empty-string defaults are registered, but the factory always loads all three
        /// properties, so they appear only if a caller passes them in.
        /// </summary>
        private static PropertyInfo<int> StreamIdProperty = RegisterProperty<int>(new PropertyInfo<int>("StreamId", "StreamId",-1));
        public int StreamId
        {
            get
            {
                return GetProperty(StreamIdProperty);
            }
        }

        private static PropertyInfo<string> SourceProperty = RegisterProperty<string>(new PropertyInfo<string>("Source", "Source",string.Empty));
        public string Source
        {
            get
            {
                return GetProperty(SourceProperty);
            }
        }

        #endregion
        #region Factory 

        /// <summary>
        /// cycleTime is stored exactly as given; no conversion to UTC is done here.
        /// </summary>
        public static ArchivedChromCycle NewArchivedChromCycle(DateTime cycleTime, int streamId, string source)
        {
            return new ArchivedChromCycle(cycleTime,streamId,source);
        }

        private ArchivedChromCycle(DateTime cycleTime, int streamId, string source)
        {
            // Marks the object as a child, so it is saved through its parent. LoadProperty sets
            // each value without raising change notifications.
            MarkAsChild();
            LoadProperty(CycleTimeUtcProperty, cycleTime);
            LoadProperty(StreamIdProperty, streamId);
            LoadProperty(SourceProperty, source);
        }

        #endregion

        private ArchivedChromCycle()
        { /* require use of factory method */ }

    }

}
