/*
 * Builds a selection key for user records: each write-only property passes its value to
 * AddProperty under a fixed name string. A caller fills the key by assigning properties, and any
 * property left unassigned never calls AddProperty.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    using System;
    using System.Data.SqlClient;
    using Siemens.MelveTra.DataAccessBase;
    using Siemens.MelveTra.GC.DataAccessLayer.Interfaces;

    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "This class is auto generated.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1649:FileHeaderFileNameDocumentationMustMatchFileName", Justification = "This class is auto generated.")]
    internal class DaoGcUsersPrimaryKey : SelectionKeyBase
    {
        #region PROPERTIES

        public string Name
        {
            set { this.AddProperty("Name", value); }
        }

        public string Password
        {
            set { this.AddProperty("Password", value); }
        }

        public string Activities
        {
            set { this.AddProperty("Activities", value); }
        }

        public Nullable<int> Level
        {
            // Level is nullable, so assigning null still calls AddProperty, with a null value
            // under "Level".
            set { this.AddProperty("Level", value); }
        }

        public string Default_user
        {
            set { this.AddProperty("Default_user", value); }
        }

        #endregion
    }
}
