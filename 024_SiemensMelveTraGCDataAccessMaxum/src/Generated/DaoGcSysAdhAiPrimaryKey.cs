/*
 * Builds a selection key for the sys adh ai record out of named values. Each property is
 * write-only, and its setter hands the property's own name and the assigned value to the inherited
 * AddProperty. Only the properties a caller actually assigns reach the key.
 */
using System;


using Siemens.MelveTra.GC.DataAccess.Maxum;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// There are no getters, so a key is filled only by assignment, and each value is handed on at
    /// once rather than stored in this class.
    /// </summary>
    class DaoGcSysAdhAiPrimaryKey : SelectionKeyBase
    {
		#region Property
		/// <summary>
		/// The name strings passed to AddProperty are spelled exactly like the property names, so
		/// renaming a property does not change the name sent unless the string is edited too.
		/// </summary>
		public string Hrdwr_id
		{
		    set 
		    {
		        AddProperty("Hrdwr_id", value);
		    }
		}			
		public int? Adhref
		{
		    set 
		    {
		        AddProperty("Adhref", value);
		    }
		}			
		public int? Status
		{
		    set 
		    {
		        AddProperty("Status", value);
		    }
		}			
		public bool? Exclusive
		{
		    set 
		    {
		        AddProperty("Exclusive", value);
		    }
		}			
		public int? Type
		{
		    set 
		    {
		        AddProperty("Type", value);
		    }
		}			
		public int? Chanformat
		{
		    set 
		    {
		        AddProperty("Chanformat", value);
		    }
		}			
		public DateTime? Timestamp
		{
		    set 
		    {
		        AddProperty("Timestamp", value);
		    }
		}			
		public double? Fracfs_value
		{
		    set 
		    {
		        AddProperty("Fracfs_value", value);
		    }
		}			
		public int? Rawvalue
		{
		    set 
		    {
		        AddProperty("Rawvalue", value);
		    }
		}			
		public int? Datatype
		{
		    set 
		    {
		        AddProperty("Datatype", value);
		    }
		}			
		public bool? Scanenable
		{
		    set 
		    {
		        AddProperty("Scanenable", value);
		    }
		}			
		public int? Scanrate
		{
		    set 
		    {
		        AddProperty("Scanrate", value);
		    }
		}			
		public int? Ouns_flag
		{
		    set 
		    {
		        AddProperty("Ouns_flag", value);
		    }
		}			
		public int? Loop
		{
		    set 
		    {
		        AddProperty("Loop", value);
		    }
		}			
		public int? Unit
		{
		    set 
		    {
		        AddProperty("Unit", value);
		    }
		}			
		public int? Slot
		{
		    set 
		    {
		        AddProperty("Slot", value);
		    }
		}			
		public int? Channel
		{
		    set 
		    {
		        AddProperty("Channel", value);
		    }
		}			
        #endregion
     }
}
