/*
 * Holds one realtime-buffer record as a set of private backing fields, each exposed through a
 * read/write property. Every setter first stores the new value and then passes that column's
 * lowercase name to the inherited AddUsedField. Getters only return the stored value. Fields that
 * are never assigned keep their defaults: zero for Id, and null for the nullable values, byte
 * arrays and the string. ToString reports only the id, so the other values are absent from any
 * text produced from it.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    // Entity imports
    using System;
    using System.Data.Linq;
    
    // Application Imports
    
    // companyname.productname.subsystem.module imports
    using Siemens.MelveTra.GC.DataAccess.Maxum;
    
    
    internal class DaoGcRealtimeBuffer : DaoGcBase
    {
        /// <summary>
        /// Id is the only non-nullable value field, so an entity whose Id was never set still
        /// reports 0. That cannot be told apart from a record whose id really is 0 except by
        /// whether the setter ran.
        /// </summary>
        private int _id = default(int);
        /// <summary>
        /// For the nullable fields, null can mean never assigned or explicitly assigned null. Only
        /// the setter's call to AddUsedField separates the two cases.
        /// </summary>
        private Nullable<int> _interval = default(Nullable<int>);
        private Nullable<int> _ticktime = default(Nullable<int>);
        private Nullable<int> _counter = default(Nullable<int>);
        /// <summary>
        /// Active and Continuous are nullable booleans, so each has three states: true, false and
        /// null.
        /// </summary>
        private Nullable<bool> _active = default(Nullable<bool>);
        private Nullable<bool> _continuous = default(Nullable<bool>);
        private Nullable<int> _buffer_id = default(Nullable<int>);
        private Nullable<int> _detectorapp = default(Nullable<int>);
        private Nullable<int> _detectorref = default(Nullable<int>);
        private Nullable<double> _sample_interval = default(Nullable<double>);
        /// <summary>
        /// The byte arrays are kept by reference, not copied. Changing the contents of an assigned
        /// array later does not go through the setter, so no further AddUsedField call is made for
        /// that change.
        /// </summary>
        private byte[] _points = null;
        private byte[] _new_points = null;
        private Nullable<int> _in_ptr = default(Nullable<int>);
        private Nullable<int> _out_ptr = default(Nullable<int>);
        private Nullable<int> _statup_delay = default(Nullable<int>);
        private Nullable<int> _x_full_scale = default(Nullable<int>);
        private Nullable<int> _x_offset = default(Nullable<int>);
        private Nullable<int> _y_full_scale = default(Nullable<int>);
        private Nullable<int> _y_offset = default(Nullable<int>);
        private string _cr_ao = null;
        
        public int Id
        {
            get
            {
                return _id;
            }
            
            set
            {
                // The assignment happens before AddUsedField, so the new value is already stored
                // when the column name is passed on. The call runs on every set, even when the
                // value equals the one already held.
                _id = value;
                AddUsedField("id");
            }
        }
        
        public Nullable<int> Interval
        {
            get
            {
                return _interval;
            }
            
            set
            {
                // As with every setter here, the string passed to AddUsedField is the lowercase
                // form of the property name and must stay in step with it; renaming one without
                // the other would report a different name.
                _interval = value;
                AddUsedField("interval");
            }
        }
        
        public Nullable<int> Ticktime
        {
            get
            {
                return _ticktime;
            }
            
            set
            {
                _ticktime = value;
                AddUsedField("ticktime");
            }
        }
        
        public Nullable<int> Counter
        {
            get
            {
                return _counter;
            }
            
            set
            {
                _counter = value;
                AddUsedField("counter");
            }
        }
        
        public Nullable<bool> Active
        {
            get
            {
                return _active;
            }
            
            set
            {
                _active = value;
                AddUsedField("active");
            }
        }
        
        public Nullable<bool> Continuous
        {
            get
            {
                return _continuous;
            }
            
            set
            {
                _continuous = value;
                AddUsedField("continuous");
            }
        }
        
        public Nullable<int> Buffer_id
        {
            get
            {
                return _buffer_id;
            }
            
            set
            {
                _buffer_id = value;
                AddUsedField("buffer_id");
            }
        }
        
        public Nullable<int> Detectorapp
        {
            get
            {
                return _detectorapp;
            }
            
            set
            {
                _detectorapp = value;
                AddUsedField("detectorapp");
            }
        }
        
        public Nullable<int> Detectorref
        {
            get
            {
                return _detectorref;
            }
            
            set
            {
                _detectorref = value;
                AddUsedField("detectorref");
            }
        }
        
        public Nullable<double> Sample_interval
        {
            get
            {
                return _sample_interval;
            }
            
            set
            {
                // Sample_interval is the only floating-point field, held as a nullable double
                // rather than an int.
                _sample_interval = value;
                AddUsedField("sample_interval");
            }
        }
        
        public byte[] Points
        {
            get
            {
                return _points;
            }
            
            set
            {
                // The array is stored exactly as given, including null, and the getter returns
                // that same instance to callers.
                _points = value;
                AddUsedField("points");
            }
        }
        
        public byte[] New_points
        {
            get
            {
                return _new_points;
            }
            
            set
            {
                _new_points = value;
                AddUsedField("new_points");
            }
        }
        
        public Nullable<int> In_ptr
        {
            get
            {
                return _in_ptr;
            }
            
            set
            {
                // In_ptr and Out_ptr are set independently of each other; nothing here checks any
                // relation between them or against the length of Points.
                _in_ptr = value;
                AddUsedField("in_ptr");
            }
        }
        
        public Nullable<int> Out_ptr
        {
            get
            {
                return _out_ptr;
            }
            
            set
            {
                _out_ptr = value;
                AddUsedField("out_ptr");
            }
        }
        
        public Nullable<int> Statup_delay
        {
            get
            {
                return _statup_delay;
            }
            
            set
            {
                _statup_delay = value;
                AddUsedField("statup_delay");
            }
        }
        
        public Nullable<int> X_full_scale
        {
            get
            {
                return _x_full_scale;
            }
            
            set
            {
                _x_full_scale = value;
                AddUsedField("x_full_scale");
            }
        }
        
        public Nullable<int> X_offset
        {
            get
            {
                return _x_offset;
            }
            
            set
            {
                _x_offset = value;
                AddUsedField("x_offset");
            }
        }
        
        public Nullable<int> Y_full_scale
        {
            get
            {
                return _y_full_scale;
            }
            
            set
            {
                _y_full_scale = value;
                AddUsedField("y_full_scale");
            }
        }
        
        public Nullable<int> Y_offset
        {
            get
            {
                return _y_offset;
            }
            
            set
            {
                _y_offset = value;
                AddUsedField("y_offset");
            }
        }
        
        public string Cr_ao
        {
            get
            {
                return _cr_ao;
            }
            
            set
            {
                // Any string is stored as given, including null and empty, with no length or
                // content check.
                _cr_ao = value;
                AddUsedField("cr_ao");
            }
        }
        
        /// <summary>
        /// Builds "DaoGcRealtimeBuffer: id=" followed by the id and a trailing comma and space; for
        /// example, id 42 gives "DaoGcRealtimeBuffer: id=42, ". Because only the id is included,
        /// two instances with equal ids but different other values produce identical text.
        /// </summary>
        public override string ToString()
        {
            return ("DaoGcRealtimeBuffer: " + ("id=" + (_id + (", "))));
        }
    }
}
