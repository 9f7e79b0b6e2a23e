/*
 * Builds a selection key from named values. Each property is write-only, and its setter passes the
 * assigned value, under the property's own name, to AddProperty inherited from SelectionKeyBase.
 * Only properties that a caller actually assigns reach AddProperty, so a key carries just the
 * values it was given.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{   
    /// <summary>
    /// The key names passed to AddProperty are capitalised literals matching the property names,
    /// unlike the lowercase column names that DaoGcAppdo reports.
    /// </summary>
    internal class DaoGcAppdiPrimaryKey : SelectionKeyBase
    {
        public int Application_id
        {
            set
                { base.AddProperty("Application_id", value); }
        }

        public int Id
        {
            set
                { base.AddProperty("Id", value); }
        }

        public string Name
        {
            set
                { base.AddProperty("Name", value); }
        }

        /// <summary>
        /// A null assignment to a nullable property is forwarded unchanged, so explicitly setting
        /// null still records the name through AddProperty.
        /// </summary>
        public int? Io_status
        {
            set
                { base.AddProperty("Io_status", value); }
        }

        public bool? Enable
        {
            set
                { base.AddProperty("Enable", value); }
        }

        public string Hrdwr_id
        {
            set
                { base.AddProperty("Hrdwr_id", value); }
        }

        public bool? Value
        {
            set
                { base.AddProperty("Value", value); }
        }

        public string Text0
        {
            set
                { base.AddProperty("Text0", value); }
        }

        public string Text1
        {
            set
                { base.AddProperty("Text1", value); }
        }

        public int? Limitapp
        {
            set
                { base.AddProperty("Limitapp", value); }
        }

        public int? Limitref
        {
            set
                { base.AddProperty("Limitref", value); }
        }

        public int? Hrdwrapp
        {
            set
                { base.AddProperty("Hrdwrapp", value); }
        }

        public int? Hrdwrref
        {
            set
                { base.AddProperty("Hrdwrref", value); }
        }

    }
}
