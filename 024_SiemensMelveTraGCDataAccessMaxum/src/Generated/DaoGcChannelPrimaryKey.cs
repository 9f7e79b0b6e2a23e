/*
 * Builds a selection key for channel rows by passing each assigned column value, under its column
 * name, to the inherited AddProperty, and keeps no state of its own. Every property is write-only,
 * so a caller sets only the columns it wants in the key, and a column that is never assigned is
 * never passed to AddProperty.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Primary key lookup for the GC.CHANNEL-table.
    /// </summary>
    internal class DaoGcChannelPrimaryKey : SelectionKeyBase
    {
        /// <summary>
        /// The first three columns are plain ints, so assigning them always passes a number; the
        /// nullable columns further down can pass null to AddProperty when a caller assigns null.
        /// </summary>
        public int Application_id
        {
            // The name string given to AddProperty is the same as the property name, with the same
            // casing; a new column should follow that pattern so the two stay in step.
            set { AddProperty("Application_id", value); }
        }

        public int Method_id
        {
            set { AddProperty("Method_id", value); }
        }

        public int Channel
        {
            set { AddProperty("Channel", value); }
        }

        public Nullable<int> Detectorapp
        {
            set { AddProperty("Detectorapp", value); }
        }

        public Nullable<int> Detectorref
        {
            set { AddProperty("Detectorref", value); }
        }

        public Nullable<int> Trace_id
        {
            set { AddProperty("Trace_id", value); }
        }

        public Nullable<bool> Enable
        {
            set { AddProperty("Enable", value); }
        }

        public Nullable<double> Sample_rate
        {
            set { AddProperty("Sample_rate", value); }
        }

        public Nullable<double> Acquisition_delay
        {
            set { AddProperty("Acquisition_delay", value); }
        }

        /// <summary>
        /// String columns are passed through unchanged, so null or empty text reaches AddProperty
        /// without any check here.
        /// </summary>
        public string Meas_units
        {
            set { AddProperty("Meas_units", value); }
        }

        public Nullable<double> Multiplier
        {
            set { AddProperty("Multiplier", value); }
        }

        public Nullable<double> Run_duration
        {
            set { AddProperty("Run_duration", value); }
        }

        public Nullable<double> Balance_limit
        {
            set { AddProperty("Balance_limit", value); }
        }

        public string Devtype
        {
            set { AddProperty("Devtype", value); }
        }

        public Nullable<int> Xmit_enable
        {
            set { AddProperty("Xmit_enable", value); }
        }

        public Nullable<int> Full_unzip
        {
            set { AddProperty("Full_unzip", value); }
        }

        public Nullable<int> Full_results
        {
            set { AddProperty("Full_results", value); }
        }

        public Nullable<bool> New_blends
        {
            set { AddProperty("New_blends", value); }
        }

        public Nullable<bool> Unzip_needed
        {
            set { AddProperty("Unzip_needed", value); }
        }

        public Nullable<bool> Apply_baseline
        {
            set { AddProperty("Apply_baseline", value); }
        }
    }
}
