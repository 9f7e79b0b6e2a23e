using System;
using Siemens.MelveTra.GC.DataAccess.Maxum;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// SelectionKeyBase implementation for table or view GC_SYS_REM_AI.
    /// </summary>
    internal class DaoGcSysRemAiPrimaryKey : SelectionKeyBase
    {
        #region Spalte(n)

		/// <summary>
        /// Gets or sets Hrdwr_id
        /// </summary>
        public string Hrdwr_id { set { base.AddProperty("Hrdwr_id", value); } }
		/// <summary>
        /// Gets or sets Adhref
        /// </summary>
        public int? Adhref { set { base.AddProperty("Adhref", value); } }
		/// <summary>
        /// Gets or sets Status
        /// </summary>
        public int? Status { set { base.AddProperty("Status", value); } }
		/// <summary>
        /// Gets or sets Exclusive
        /// </summary>
        public bool? Exclusive { set { base.AddProperty("Exclusive", value); } }
		/// <summary>
        /// Gets or sets Type
        /// </summary>
        public int? Type { set { base.AddProperty("Type", value); } }
		/// <summary>
        /// Gets or sets Chanformat
        /// </summary>
        public int? Chanformat { set { base.AddProperty("Chanformat", value); } }
		/// <summary>
        /// Gets or sets Fracfs_value
        /// </summary>
        public double? Fracfs_value { set { base.AddProperty("Fracfs_value", value); } }
		/// <summary>
        /// Gets or sets Rawvalue
        /// </summary>
        public int? Rawvalue { set { base.AddProperty("Rawvalue", value); } }
		/// <summary>
        /// Gets or sets Datatype
        /// </summary>
        public int? Datatype { set { base.AddProperty("Datatype", value); } }
		/// <summary>
        /// Gets or sets Scanenable
        /// </summary>
        public bool? Scanenable { set { base.AddProperty("Scanenable", value); } }
		/// <summary>
        /// Gets or sets Scanrate
        /// </summary>
        public int? Scanrate { set { base.AddProperty("Scanrate", value); } }
		/// <summary>
        /// Gets or sets Rem_hrdwr_id
        /// </summary>
        public string Rem_hrdwr_id { set { base.AddProperty("Rem_hrdwr_id", value); } }
		/// <summary>
        /// Gets or sets Rem_name
        /// </summary>
        public int? Rem_name { set { base.AddProperty("Rem_name", value); } }
		/// <summary>
        /// Gets or sets Polltimer
        /// </summary>
        public int? Polltimer { set { base.AddProperty("Polltimer", value); } }
		/// <summary>
        /// Gets or sets Linkref
        /// </summary>
        public string Linkref { set { base.AddProperty("Linkref", value); } }
		#endregion
    }
}
