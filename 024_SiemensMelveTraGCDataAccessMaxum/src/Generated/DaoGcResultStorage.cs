using System;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
	/// <summary>
	///This class represents a record of the table GC_RESULT.
	///
	///This file has been generated, including 
	///-	all the properties described by their respective columns.
	/// </summary>	
	internal class DaoGcResultStorage : DaoGcBase
	{ 
        #region Member Properties 
		
        /// <summary>
        /// Fields start at their type defaults (0, null, DateTime.MinValue) without being marked as
        /// used. Only a setter calls AddUsedField, so a column whose setter is never called stays
        /// out of the written set.
        /// </summary>
        private Int32 _application_id;
        /// <summary>
        /// Gets or sets the property application_id.
        /// </summary>
        public Int32 Application_id
        {
			get
            {
    			return _application_id;
            }
			set
			{
    			_application_id = value;
                // The mark happens on every assignment, even when the new value equals the old one
                // or the default. The lower-case literal, not the property name, is what gets
                // recorded.
                AddUsedField("application_id");
			}
        }
        
 
        /// <summary>
        /// Until assigned, the getter returns DateTime.MinValue rather than null, because this
        /// column is not nullable here.
        /// </summary>
        private DateTime _cycle_runtime = DateTime.MinValue ;
        /// <summary>
        /// Gets or sets the property cycle_runtime.
        /// </summary>
        public DateTime Cycle_runtime
        {
			get
            {
    			return _cycle_runtime;
            }
			set
			{
    			_cycle_runtime = value;
                AddUsedField("cycle_runtime");
			}
        }
        
 
        private Int32 _result_index;
        /// <summary>
        /// Gets or sets the property result_index.
        /// </summary>
        public Int32 Result_index
        {
			get
            {
    			return _result_index;
            }
			set
			{
    			_result_index = value;
                AddUsedField("result_index");
			}
        }
        
 
        private Int32? _channel = null;
        /// <summary>
        /// Gets or sets the property channel.
        /// </summary>
        public Int32? Channel
        {
			get
            {
    			return _channel;
            }
			set
			{
    			// Assigning null still marks the column as used, so the null is among the columns
    			// written. Leaving the property untouched is the only way to keep the column out.
    			_channel = value;
                AddUsedField("channel");
			}
        }
        
 
        private Int32? _result_type = null;
        /// <summary>
        /// Gets or sets the property result_type.
        /// </summary>
        public Int32? Result_type
        {
			get
            {
    			return _result_type;
            }
			set
			{
    			_result_type = value;
                AddUsedField("result_type");
			}
        }
        
 
        /// <summary>
        /// Nullable here, though DaoGcResultPrimaryKey takes Stream_id as a plain Int32.
        /// </summary>
        private Int32? _stream_id = null;
        /// <summary>
        /// Gets or sets the property stream_id.
        /// </summary>
        public Int32? Stream_id
        {
			get
            {
    			return _stream_id;
            }
			set
			{
    			_stream_id = value;
                AddUsedField("stream_id");
			}
        }
        
 
        private Int32? _method_id = null;
        /// <summary>
        /// Gets or sets the property method_id.
        /// </summary>
        public Int32? Method_id
        {
			get
            {
    			return _method_id;
            }
			set
			{
    			_method_id = value;
                AddUsedField("method_id");
			}
        }
        
 
        private Int32? _program_id = null;
        /// <summary>
        /// Gets or sets the property program_id.
        /// </summary>
        public Int32? Program_id
        {
			get
            {
    			return _program_id;
            }
			set
			{
    			_program_id = value;
                AddUsedField("program_id");
			}
        }
        
 
        private string _result_name;
        /// <summary>
        /// Gets or sets the property result_name.
        /// </summary>
        public string Result_name
        {
			get
            {
    			return _result_name;
            }
			set
			{
    			_result_name = value;
                AddUsedField("result_name");
			}
        }
        
 
        private string _value_units;
        /// <summary>
        /// Gets or sets the property value_units.
        /// </summary>
        public string Value_units
        {
			get
            {
    			return _value_units;
            }
			set
			{
    			_value_units = value;
                AddUsedField("value_units");
			}
        }
        
 
        private Double? _saved_value = null;
        /// <summary>
        /// Gets or sets the property saved_value.
        /// </summary>
        public Double? Saved_value
        {
			get
            {
    			return _saved_value;
            }
			set
			{
    			_saved_value = value;
                AddUsedField("saved_value");
			}
        }
        
 
        private Double? _buffered_value = null;
        /// <summary>
        /// Gets or sets the property buffered_value.
        /// </summary>
        public Double? Buffered_value
        {
			get
            {
    			return _buffered_value;
            }
			set
			{
    			_buffered_value = value;
                AddUsedField("buffered_value");
			}
        }
        

		#endregion 

		#region Methods

        /// <summary>
        /// Only application_id, cycle_runtime and result_index appear, read straight from the
        /// fields, so unset ones show 0 or DateTime.MinValue. For example, 3 and 7 give
        /// "DaoGcResultStorage: application_id=3, cycle_runtime=&lt;date&gt;, result_index=7, "
        /// with a trailing comma and space. The date text follows the current culture.
        /// </summary>
        public override string ToString()
        {
            return "" + 
                "DaoGcResultStorage: " + 
                "application_id=" + _application_id + ", " + "cycle_runtime=" + _cycle_runtime + ", " + "result_index=" + _result_index + ", " + 
                "";
        }
		#endregion
	}
}
