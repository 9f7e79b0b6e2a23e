/*
 * Holds the values of one row of the 'gc_realtime_buffer' table in typed fields, one per column,
 * with a property to read and write each. Every setter stores the value and then passes the
 * column's database name to AddUsedField, inherited from DaoGcBase. Getters only return the stored
 * field, so reading a property never reports a column. Callers therefore set exactly the columns
 * they mean to use. A column that is never assigned is not reported, even though its field still
 * holds a default. ToString gives a short label built from the id alone.
 */
using System;

using Siemens.MelveTra.GC.DataAccess.Generic;
using Siemens.MelveTra.GC.Framework;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Data access object class for table 'gc_realtime_buffer'.
    /// </summary>
    internal class DaoGcRealtimeBuffer : DaoGcBase
    {
        /// <summary>
        /// Plain int, not nullable, so until Id is set it reads 0, which cannot be told apart by
        /// value from a real id of 0.
        /// </summary>
        private int _id;
        /// <summary>
        /// Nullable fields start as null, so a getter returns null both for a column never set and
        /// for one set to null. Only the AddUsedField calls made by the setters tell these two
        /// cases apart.
        /// </summary>
        private Nullable<int> _interval = null;
        private Nullable<int> _ticktime = null;
        private Nullable<int> _counter = null;
        private Nullable<bool> _active = null;
        private Nullable<bool> _continuous = null;
        private Nullable<int> _buffer_id = null;
        private Nullable<int> _detectorapp = null;
        private Nullable<int> _detectorref = null;
        private Nullable<double> _sample_interval = null;
        /// <summary>
        /// Array reference with no initializer, so Points reads null until it is assigned.
        /// </summary>
        private byte[] _points;
        private Nullable<int> _in_ptr = null;
        private Nullable<int> _out_ptr = null;
        private Nullable<int> _statup_delay = null;
        private Nullable<int> _x_full_scale = null;
        private Nullable<int> _x_offset = null;
        private Nullable<int> _y_full_scale = null;
        private Nullable<int> _y_offset = null;

        /// <summary>
        /// accessor for column 'id'
        /// </summary>
        public int Id
        {
            set
            {
                _id = value;
                // Runs after the store on every assignment, including null or a repeat of the same
                // value, so setting Id twice calls AddUsedField("id") twice.
                AddUsedField("id");
            }
            get
            {
                return _id;
            }
        }

        /// <summary>
        /// accessor for column 'interval'
        /// </summary>
        public Nullable<int> Interval
        {
            set
            {
                _interval = value;
                // The string passed is the table's column name in lower case, not the property
                // name.
                AddUsedField("interval");
            }
            get
            {
                return _interval;
            }
        }

        /// <summary>
        /// accessor for column 'ticktime'
        /// </summary>
        public Nullable<int> Ticktime
        {
            set
            {
                _ticktime = value;
                AddUsedField("ticktime");
            }
            get
            {
                return _ticktime;
            }
        }

        /// <summary>
        /// accessor for column 'counter'
        /// </summary>
        public Nullable<int> Counter
        {
            set
            {
                _counter = value;
                AddUsedField("counter");
            }
            get
            {
                return _counter;
            }
        }

        /// <summary>
        /// accessor for column 'active'
        /// </summary>
        public Nullable<bool> Active
        {
            set
            {
                _active = value;
                AddUsedField("active");
            }
            get
            {
                return _active;
            }
        }

        /// <summary>
        /// accessor for column 'continuous'
        /// </summary>
        public Nullable<bool> Continuous
        {
            set
            {
                _continuous = value;
                AddUsedField("continuous");
            }
            get
            {
                return _continuous;
            }
        }

        /// <summary>
        /// accessor for column 'buffer_id'
        /// </summary>
        public Nullable<int> Buffer_id
        {
            set
            {
                _buffer_id = value;
                AddUsedField("buffer_id");
            }
            get
            {
                return _buffer_id;
            }
        }

        /// <summary>
        /// accessor for column 'detectorapp'
        /// </summary>
        public Nullable<int> Detectorapp
        {
            set
            {
                _detectorapp = value;
                AddUsedField("detectorapp");
            }
            get
            {
                return _detectorapp;
            }
        }

        /// <summary>
        /// accessor for column 'detectorref'
        /// </summary>
        public Nullable<int> Detectorref
        {
            set
            {
                _detectorref = value;
                AddUsedField("detectorref");
            }
            get
            {
                return _detectorref;
            }
        }

        /// <summary>
        /// accessor for column 'sample_interval'
        /// </summary>
        public Nullable<double> Sample_interval
        {
            set
            {
                // Sample_interval is the only double column, and its value is stored as given with
                // no rounding or range check.
                _sample_interval = value;
                AddUsedField("sample_interval");
            }
            get
            {
                return _sample_interval;
            }
        }

        /// <summary>
        /// accessor for column 'points'
        /// </summary>
        public byte[] Points
        {
            set
            {
                // Stores the caller's array reference itself, so later changes the caller makes to
                // that array show through Points.
                _points = value;
                AddUsedField("points");
            }
            get
            {
                return _points;
            }
        }

        /// <summary>
        /// accessor for column 'in_ptr'
        /// </summary>
        public Nullable<int> In_ptr
        {
            set
            {
                // In_ptr and Out_ptr are stored independently, and no check ties them to each
                // other or to the length of Points.
                _in_ptr = value;
                AddUsedField("in_ptr");
            }
            get
            {
                return _in_ptr;
            }
        }

        /// <summary>
        /// accessor for column 'out_ptr'
        /// </summary>
        public Nullable<int> Out_ptr
        {
            set
            {
                _out_ptr = value;
                AddUsedField("out_ptr");
            }
            get
            {
                return _out_ptr;
            }
        }

        /// <summary>
        /// accessor for column 'statup_delay'
        /// </summary>
        public Nullable<int> Statup_delay
        {
            set
            {
                // The column name reported is "statup_delay", spelled the same as the property and
                // field.
                _statup_delay = value;
                AddUsedField("statup_delay");
            }
            get
            {
                return _statup_delay;
            }
        }

        /// <summary>
        /// accessor for column 'x_full_scale'
        /// </summary>
        public Nullable<int> X_full_scale
        {
            set
            {
                _x_full_scale = value;
                AddUsedField("x_full_scale");
            }
            get
            {
                return _x_full_scale;
            }
        }

        /// <summary>
        /// accessor for column 'x_offset'
        /// </summary>
        public Nullable<int> X_offset
        {
            set
            {
                _x_offset = value;
                AddUsedField("x_offset");
            }
            get
            {
                return _x_offset;
            }
        }

        /// <summary>
        /// accessor for column 'y_full_scale'
        /// </summary>
        public Nullable<int> Y_full_scale
        {
            set
            {
                _y_full_scale = value;
                AddUsedField("y_full_scale");
            }
            get
            {
                return _y_full_scale;
            }
        }

        /// <summary>
        /// accessor for column 'y_offset'
        /// </summary>
        public Nullable<int> Y_offset
        {
            set
            {
                _y_offset = value;
                AddUsedField("y_offset");
            }
            get
            {
                return _y_offset;
            }
        }


        public override string ToString()
        {
            // Only _id is included, so for Id set to 7 this returns "DaoGcRealtimeBuffer: id=7, ",
            // and an unset id shows as 0.
            return "DaoGcRealtimeBuffer: id=" + _id + ", ";
        }
    }
}
