//
// This file is part of the Generated Data Access Code (V5.20.15.407)
//

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.DbAccess;

using System;
using System.Data.Odbc;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Collects selection values for sixteen columns through write-only properties: each setter
    /// passes a fixed name string and the assigned value to AddProperty, so a property that is
    /// never assigned is never recorded, and nothing can be read back from this object.
    /// </summary>
    internal class DaoGcSequenceEntryPrimaryKey : SelectionKeyBase
    {
        /// <summary>
        /// Application_id, Id and Sqid are plain int, so assigning them always records a number, 0
        /// included; the other properties are nullable or string, and assigning null to them still
        /// calls AddProperty with null as the value.
        /// </summary>
        public int Application_id
        {
            // Assigning the same property twice calls AddProperty twice with the same name.
            set { AddProperty("Application_id", value); }
        }
        public int Id
        {
            set { AddProperty("Id", value); }
        }
        public int Sqid
        {
            set { AddProperty("Sqid", value); }
        }
        public bool? Enable
        {
            set { AddProperty("Enable", value); }
        }
        public int? Method_id
        {
            set { AddProperty("Method_id", value); }
        }
        public int? Interrupt
        {
            set { AddProperty("Interrupt", value); }
        }
        public int? State
        {
            set { AddProperty("State", value); }
        }
        public int? Stream_state
        {
            set { AddProperty("Stream_state", value); }
        }
        public string Screenstatus
        {
            set { AddProperty("Screenstatus", value); }
        }
        public int? Curr_cal
        {
            set { AddProperty("Curr_cal", value); }
        }
        public int? Run_type
        {
            set { AddProperty("Run_type", value); }
        }
        public int? Stream_app
        {
            set { AddProperty("Stream_app", value); }
        }
        public int? Stream_id
        {
            set { AddProperty("Stream_id", value); }
        }
        public int? Smapp
        {
            set { AddProperty("Smapp", value); }
        }
        public int? Smstream
        {
            set { AddProperty("Smstream", value); }
        }
        public int? Smmethod
        {
            set { AddProperty("Smmethod", value); }
        }
    }
}
