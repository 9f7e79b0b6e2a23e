/*
 * Each write-only property hands its own name, spelled as the property, and the given value to
 * AddProperty in SelectionKeyBase. Only properties the caller assigns become part of the key.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// The DaoGcAlarmhandlerPrimaryKey implements the selection key of an alarm handler entry.
    /// </summary>
    internal class DaoGcAlarmhandlerPrimaryKey : SelectionKeyBase
    {
	    /// <summary>
	    /// There are no getters, so values cannot be read back through this class. The name strings
	    /// keep the property's capitalisation, unlike the lowercase names used by DaoGcAlarmLog.
	    /// </summary>
	    public Int32 Application_id {
		    set { base.AddProperty("Application_id", value); } }
    	
	    public Int32 Alarm_code {
		    set { base.AddProperty("Alarm_code", value); } }
    	
	    /// <summary>
	    /// Nullable setters pass a null value straight on to AddProperty.
	    /// </summary>
	    public Nullable<Boolean> Enable {
		    set { base.AddProperty("Enable", value); } }
    	
	    public Nullable<Int32> Programid {
		    set { base.AddProperty("Programid", value); } }
    	
	    public String Text {
		    set { base.AddProperty("Text", value); } }
    	
	    public Nullable<Boolean> Dosetting {
		    set { base.AddProperty("Dosetting", value); } }
    	
	    public Nullable<Int32> Doapp {
		    set { base.AddProperty("Doapp", value); } }
    	
	    public Nullable<Int32> Doref {
		    set { base.AddProperty("Doref", value); } }
    	
	    public Nullable<Int32> Stream_flag {
		    set { base.AddProperty("Stream_flag", value); } }
    	
    } // end of class DaoGcAlarmhandlerPrimaryKey
} // end of namespace
