/*
 * Holds one row of GC_EZCHROM_RESULT_GROUP as typed fields and tracks which columns a caller has
 * assigned. Every property setter stores the value in its backing field and then passes the
 * lowercase column name to AddUsedField from DaoGcBase, while every getter simply returns the
 * field. Fields start at 0 for int and at null for nullable and string types, so a getter cannot
 * tell an unassigned column from one set to that default. ToString reports only the five int
 * identifying columns.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>This class represents a record of the table GC_EZCHROM_RESULT_GROUP.</summary>
    internal class DaoGcEzchromResultGroup : DaoGcBase
    {
        /// <summary>
        /// Application_id, Stream_id, Method_id, Channel and Group_id are the non-nullable ints
        /// that ToString prints; they default to 0 rather than null, so an unassigned id reads as
        /// 0.
        /// </summary>
        private int _application_id = 0;
        public int Application_id
        {
            get { return _application_id; }
            set 
			{ 
                _application_id = value;
                // AddUsedField runs after the field is written and on every assignment, even when
                // the new value equals the old one or the default, so setting Application_id to 0
                // still passes "application_id".
                AddUsedField("application_id");
            }
        }
        private int _stream_id = 0;
        public int Stream_id
        {
            get { return _stream_id; }
            set 
			{ 
                _stream_id = value;
                AddUsedField("stream_id");
            }
        }
        private int _method_id = 0;
        public int Method_id
        {
            get { return _method_id; }
            set 
			{ 
                _method_id = value;
                AddUsedField("method_id");
            }
        }
        private int _channel = 0;
        public int Channel
        {
            get { return _channel; }
            set 
			{ 
                _channel = value;
                AddUsedField("channel");
            }
        }
        /// <summary>
        /// Group_id is the last column ToString includes; none of the columns declared after it
        /// appear in that output.
        /// </summary>
        private int _group_id = 0;
        public int Group_id
        {
            get { return _group_id; }
            set 
			{ 
                _group_id = value;
                AddUsedField("group_id");
            }
        }
        private DateTime? _cycle_runtime = default(DateTime?);
        public DateTime? Cycle_runtime
        {
            get { return _cycle_runtime; }
            set 
			{ 
                _cycle_runtime = value;
                AddUsedField("cycle_runtime");
            }
        }
        /// <summary>
        /// Strings default to null; assigning null or an empty string stores it as given and still
        /// passes "group_name" to AddUsedField.
        /// </summary>
        private string _group_name = null;
        public string Group_name
        {
            get { return _group_name; }
            set 
			{ 
                _group_name = value;
                AddUsedField("group_name");
            }
        }
        /// <summary>
        /// Nullable columns such as Group_type start as null, so a null from the getter means
        /// either never assigned or explicitly set to null, and only the AddUsedField call differs
        /// between those two cases.
        /// </summary>
        private int? _group_type = default(int?);
        public int? Group_type
        {
            get { return _group_type; }
            set 
			{ 
                _group_type = value;
                AddUsedField("group_type");
            }
        }
        private string _conc_units = null;
        public string Conc_units
        {
            get { return _conc_units; }
            set 
			{ 
                _conc_units = value;
                AddUsedField("conc_units");
            }
        }
        private int? _quantize = default(int?);
        public int? Quantize
        {
            get { return _quantize; }
            set 
			{ 
                _quantize = value;
                AddUsedField("quantize");
            }
        }
        private int? _conc_flags = default(int?);
        public int? Conc_flags
        {
            get { return _conc_flags; }
            set 
			{ 
                _conc_flags = value;
                AddUsedField("conc_flags");
            }
        }
        private double? _concentration = default(double?);
        public double? Concentration
        {
            get { return _concentration; }
            set 
			{ 
                _concentration = value;
                AddUsedField("concentration");
            }
        }
        private double? _norm_conc = default(double?);
        public double? Norm_conc
        {
            get { return _norm_conc; }
            set 
			{ 
                _norm_conc = value;
                AddUsedField("norm_conc");
            }
        }
        private double? _group_qvalue = default(double?);
        public double? Group_qvalue
        {
            get { return _group_qvalue; }
            set 
			{ 
                _group_qvalue = value;
                AddUsedField("group_qvalue");
            }
        }
        private int? _fit_error = default(int?);
        public int? Fit_error
        {
            get { return _fit_error; }
            set 
			{ 
                _fit_error = value;
                AddUsedField("fit_error");
            }
        }
        private int? _conc_error = default(int?);
        public int? Conc_error
        {
            get { return _conc_error; }
            set 
			{ 
                _conc_error = value;
                AddUsedField("conc_error");
            }
        }
        private double? _area_percent = default(double?);
        public double? Area_percent
        {
            get { return _area_percent; }
            set 
			{ 
                _area_percent = value;
                AddUsedField("area_percent");
            }
        }
        private double? _height_percent = default(double?);
        public double? Height_percent
        {
            get { return _height_percent; }
            set 
			{ 
                _height_percent = value;
                AddUsedField("height_percent");
            }
        }
        private double? _corrected_area = default(double?);
        public double? Corrected_area
        {
            get { return _corrected_area; }
            set 
			{ 
                _corrected_area = value;
                AddUsedField("corrected_area");
            }
        }
        private double? _group_height = default(double?);
        public double? Group_height
        {
            get { return _group_height; }
            set 
			{ 
                _group_height = value;
                AddUsedField("group_height");
            }
        }
        /// <summary>
        /// Current_rf is the last column; as with the others, its column-name literal is separate
        /// from the property name, so a rename must change both.
        /// </summary>
        private double? _current_rf = default(double?);
        public double? Current_rf
        {
            get { return _current_rf; }
            set 
			{ 
                _current_rf = value;
                AddUsedField("current_rf");
            }
        }

        
        /// <summary>
        /// Builds the text from the backing fields directly, not the getters, listing only the five
        /// int columns in declaration order; with ids 1, 2, 3, 4 and 5 the result is
        /// "DaoGcEzchromResultGroup: application_id=1, stream_id=2, method_id=3, channel=4,
        /// group_id=5, ", final separator included. Unset ids print as 0, and nullable or string
        /// columns never appear.
        /// </summary>
        public override string ToString()
        {
            return      "DaoGcEzchromResultGroup: "
                        +"application_id=" + this._application_id.ToString() + ", "
                        +"stream_id=" + this._stream_id.ToString() + ", "
                        +"method_id=" + this._method_id.ToString() + ", "
                        +"channel=" + this._channel.ToString() + ", "
                        +"group_id=" + this._group_id.ToString() + ", "
;
        }

    }
}
