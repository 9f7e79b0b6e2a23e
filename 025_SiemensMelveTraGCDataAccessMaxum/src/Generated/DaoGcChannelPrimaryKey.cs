using System;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    #region Selection key class for table gc_channel
    /// <summary>
    /// Selection key for a record in the gc_channel table.
    /// The key is used to search for and delete records, and as a
    /// base class for the key of a specific record class.
    /// Data filled according to the 'PrimaryKey' settings of the columns 
    /// in the table
    /// </summary>
    /// <example>
    /// Search for a record with the selection key class 'DaoGcChannelPrimaryKey':
    /// <code>
    ///   DaoGcChannelPrimaryKey daoKey = new DaoGcChannelPrimaryKey();
    ///   daoKey.Trace_id = 1;
    ///   DaoGcChannel daoRecord = DaoGcChannel.Fetch(daoKey);
    /// </code>
    /// Convert selection key to record key that can be used in  TreeTableView (data binding):
    /// <code>
    ///   DaoGcChannelPrimaryKey daoKey = new DaoGcChannelPrimaryKey();
    ///   daoKey.Trace_id = 1;
    ///   DaoGcChannel daoRecord = new DaoGcChannel(daoKey); // convert
    /// </code>
    /// </example>
    internal class DaoGcChannelPrimaryKey : SelectionKeyBase
    { 
        /// <summary>
        /// [Primary Key].
        /// Setter for Application_id column. Optional nullable.
        /// </summary>
        public int Application_id 
		{ set { AddProperty("Application_id", value); } }
        /// <summary>
        /// [Primary Key].
        /// Setter for Method_id column. Optional nullable.
        /// </summary>
        public int Method_id 
		{ set { AddProperty("Method_id", value); } }
        /// <summary>
        /// [Primary Key].
        /// Setter for Channel column. Optional nullable.
        /// </summary>
        public int Channel 
		{ set { AddProperty("Channel", value); } }
        /// <summary>
        /// .
        /// Setter for Detectorapp column. Optional nullable.
        /// </summary>
        public int? Detectorapp 
		{ set { AddProperty("Detectorapp", value); } }
        /// <summary>
        /// .
        /// Setter for Detectorref column. Optional nullable.
        /// </summary>
        public int? Detectorref 
		{ set { AddProperty("Detectorref", value); } }
        /// <summary>
        /// .
        /// Setter for Trace_id column. Optional nullable.
        /// </summary>
        public int? Trace_id 
		{ set { AddProperty("Trace_id", value); } }
        /// <summary>
        /// .
        /// Setter for Enable column. Optional nullable.
        /// </summary>
        public bool? Enable 
		{ set { AddProperty("Enable", value); } }
        /// <summary>
        /// .
        /// Setter for Sample_rate column. Optional nullable.
        /// </summary>
        public double? Sample_rate 
		{ set { AddProperty("Sample_rate", value); } }
        /// <summary>
        /// .
        /// Setter for Acquisition_delay column. Optional nullable.
        /// </summary>
        public double? Acquisition_delay 
		{ set { AddProperty("Acquisition_delay", value); } }
        /// <summary>
        /// .
        /// Setter for Meas_units column. Optional nullable.
        /// </summary>
        public string Meas_units 
		{ set { AddProperty("Meas_units", value); } }
        /// <summary>
        /// .
        /// Setter for Multiplier column. Optional nullable.
        /// </summary>
        public double? Multiplier 
		{ set { AddProperty("Multiplier", value); } }
        /// <summary>
        /// .
        /// Setter for Run_duration column. Optional nullable.
        /// </summary>
        public double? Run_duration 
		{ set { AddProperty("Run_duration", value); } }
        /// <summary>
        /// .
        /// Setter for Balance_limit column. Optional nullable.
        /// </summary>
        public double? Balance_limit 
		{ set { AddProperty("Balance_limit", value); } }
        /// <summary>
        /// .
        /// Setter for Devtype column. Optional nullable.
        /// </summary>
        public string Devtype 
		{ set { AddProperty("Devtype", value); } }
        /// <summary>
        /// .
        /// Setter for Xmit_enable column. Optional nullable.
        /// </summary>
        public int? Xmit_enable 
		{ set { AddProperty("Xmit_enable", value); } }
        /// <summary>
        /// .
        /// Setter for Full_unzip column. Optional nullable.
        /// </summary>
        public int? Full_unzip 
		{ set { AddProperty("Full_unzip", value); } }
        /// <summary>
        /// .
        /// Setter for Full_results column. Optional nullable.
        /// </summary>
        public int? Full_results 
		{ set { AddProperty("Full_results", value); } }
        /// <summary>
        /// .
        /// Setter for New_blends column. Optional nullable.
        /// </summary>
        public bool? New_blends 
		{ set { AddProperty("New_blends", value); } }
        /// <summary>
        /// .
        /// Setter for Unzip_needed column. Optional nullable.
        /// </summary>
        public bool? Unzip_needed 
		{ set { AddProperty("Unzip_needed", value); } }
        /// <summary>
        /// .
        /// Setter for Apply_baseline column. Optional nullable.
        /// </summary>
        public bool? Apply_baseline 
		{ set { AddProperty("Apply_baseline", value); } }
    }
    #endregion // Selection key class for table gc_channel
}
