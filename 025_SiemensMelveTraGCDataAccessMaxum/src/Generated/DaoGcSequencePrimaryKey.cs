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
    /// Write-only selection values for eight columns: every setter forwards its fixed name and the
    /// assigned value to AddProperty, and properties left unassigned add nothing.
    /// </summary>
    internal class DaoGcSequencePrimaryKey : SelectionKeyBase
    {
        /// <summary>
        /// Only Application_id and Id are non-nullable, so setting them records even 0; Name and
        /// the nullable properties record null when null is assigned.
        /// </summary>
        public int Application_id
        {
            set { AddProperty("Application_id", value); }
        }
        public int Id
        {
            set { AddProperty("Id", value); }
        }
        public string Name
        {
            set { AddProperty("Name", value); }
        }
        public int? Type
        {
            set { AddProperty("Type", value); }
        }
        public bool? Stopatend
        {
            set { AddProperty("Stopatend", value); }
        }
        public int? Return_app
        {
            set { AddProperty("Return_app", value); }
        }
        public int? Return_sequence
        {
            set { AddProperty("Return_sequence", value); }
        }
        public int? Default_flag
        {
            set { AddProperty("Default_flag", value); }
        }
    }
}
