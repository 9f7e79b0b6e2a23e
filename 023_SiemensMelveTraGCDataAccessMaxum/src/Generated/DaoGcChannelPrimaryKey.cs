/*
 * Builds a selection key for a GC channel record out of write-only properties. Each setter passes
 * its own property name, with the same casing, and the assigned value to the inherited
 * AddProperty. A key therefore carries only the properties a caller actually assigned. The class
 * keeps no state of its own; storing and using the pairs is left to SelectionKeyBase.
 */
using System;
using Siemens.MelveTra.GC.DataAccess.Maxum.SysCommon;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcChannelPrimaryKey : SelectionKeyBase
    {
	    /// <summary>
	    /// These properties have setters but no getters, so values go into the base key and cannot
	    /// be read back through this type.
	    /// </summary>
	    public Int32 Application_id
        {
            set { base.AddProperty("Application_id", value); }
        }
	    public Int32 Method_id
        {
            set { base.AddProperty("Method_id", value); }
        }
	    public Int32 Channel
        {
            set { base.AddProperty("Channel", value); }
        }
	    /// <summary>
	    /// Nullable types let a caller assign null explicitly. That null is still passed to
	    /// AddProperty, which is not the same as never setting the property, where no call is made
	    /// at all.
	    /// </summary>
	    public Int32? Detectorapp
        {
            set { base.AddProperty("Detectorapp", value); }
        }
	    public Int32? Detectorref
        {
            set { base.AddProperty("Detectorref", value); }
        }
	    public Int32? Trace_id
        {
            set { base.AddProperty("Trace_id", value); }
        }
	    public Boolean? Enable
        {
            set { base.AddProperty("Enable", value); }
        }
	    public Double? Sample_rate
        {
            set { base.AddProperty("Sample_rate", value); }
        }
	    public Double? Acquisition_delay
        {
            set { base.AddProperty("Acquisition_delay", value); }
        }
	    /// <summary>
	    /// The String properties take null as well, and a null is passed on unchanged, just as with
	    /// the nullable value types.
	    /// </summary>
	    public String Meas_units
        {
            set { base.AddProperty("Meas_units", value); }
        }
	    public Double? Multiplier
        {
            set { base.AddProperty("Multiplier", value); }
        }
	    public Double? Run_duration
        {
            set { base.AddProperty("Run_duration", value); }
        }
	    public Double? Balance_limit
        {
            set { base.AddProperty("Balance_limit", value); }
        }
	    public String Devtype
        {
            set { base.AddProperty("Devtype", value); }
        }
	    public Int32? Xmit_enable
        {
            set { base.AddProperty("Xmit_enable", value); }
        }
	    public Int32? Full_unzip
        {
            set { base.AddProperty("Full_unzip", value); }
        }
	    public Int32? Full_results
        {
            set { base.AddProperty("Full_results", value); }
        }
	    public Boolean? New_blends
        {
            set { base.AddProperty("New_blends", value); }
        }
	    public Boolean? Unzip_needed
        {
            set { base.AddProperty("Unzip_needed", value); }
        }
	    public Boolean? Apply_baseline
        {
            set { base.AddProperty("Apply_baseline", value); }
        }
        /// <summary>
        /// The constructor only chains to the base, so a new key has no properties until its
        /// setters are used.
        /// </summary>
        public DaoGcChannelPrimaryKey()
            : base()
        {
            
        }
    }
}
