/*
 * Collects key values for a selection through write-only properties: each setter hands a fixed
 * name string and the assigned value to the inherited AddProperty, so only the properties a caller
 * actually assigns reach the base class. No getters exist, so nothing set here can be read back
 * through this type. The names passed are capitalized like the properties, unlike the lowercase
 * names DaoGcSysSneDo passes to AddUsedField.
 */
using System;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated {
    /// <summary>
    ///  Primarykey DAO für GC_SYS_SNE_DI
    /// </summary>

    internal class DaoGcSysSneDiPrimaryKey : SelectionKeyBase {
        #region Properties

        #region Hrdwr_id public string
        /// <summary>
        ///  (write-only)
        /// </summary>
        public string Hrdwr_id {
            // AddProperty receives the string literal, not the property name, so renaming the
            // property leaves the passed name unchanged; a null string is passed on as is.
            set {
                AddProperty("Hrdwr_id", value);
            }
        }
        #endregion

        #region Adhref public int?
        /// <summary>
        ///  (write-only)
        /// </summary>
        public int? Adhref {
            // Assigning null to a nullable property still calls AddProperty, with a null value,
            // rather than being skipped.
            set {
                AddProperty("Adhref", value);
            }
        }
        #endregion

        #region Status public int?
        /// <summary>
        ///  (write-only)
        /// </summary>
        public int? Status {
            set {
                AddProperty("Status", value);
            }
        }
        #endregion

        #region Exclusive public bool?
        /// <summary>
        ///  (write-only)
        /// </summary>
        public bool? Exclusive {
            set {
                AddProperty("Exclusive", value);
            }
        }
        #endregion

        #region Type public int?
        /// <summary>
        ///  (write-only)
        /// </summary>
        public int? Type {
            set {
                AddProperty("Type", value);
            }
        }
        #endregion

        #region Chanformat public int?
        /// <summary>
        ///  (write-only)
        /// </summary>
        public int? Chanformat {
            set {
                AddProperty("Chanformat", value);
            }
        }
        #endregion

        #region Timestamp public DateTime?
        /// <summary>
        ///  (write-only)
        /// </summary>
        public DateTime? Timestamp {
            set {
                AddProperty("Timestamp", value);
            }
        }
        #endregion

        #region Value public bool?
        /// <summary>
        ///  (write-only)
        /// </summary>
        public bool? Value {
            set {
                AddProperty("Value", value);
            }
        }
        #endregion

        #region Scanenable public bool?
        /// <summary>
        ///  (write-only)
        /// </summary>
        public bool? Scanenable {
            // Scanenable has no counterpart among the DaoGcSysSneDo properties, while that class's
            // Pulse_duration, Pulse_polarity_neg and Dotimerref have none here.
            set {
                AddProperty("Scanenable", value);
            }
        }
        #endregion

        #region Scanrate public int?
        /// <summary>
        ///  (write-only)
        /// </summary>
        public int? Scanrate {
            set {
                AddProperty("Scanrate", value);
            }
        }
        #endregion

        #region Module_id public string
        /// <summary>
        ///  (write-only)
        /// </summary>
        public string Module_id {
            set {
                AddProperty("Module_id", value);
            }
        }
        #endregion

        #region Channel public int?
        /// <summary>
        ///  (write-only)
        /// </summary>
        public int? Channel {
            set {
                AddProperty("Channel", value);
            }
        }
        #endregion

        #region Pic_id public int?
        /// <summary>
        ///  (write-only)
        /// </summary>
        public int? Pic_id {
            // Each assignment makes a separate AddProperty call, so setting Pic_id twice calls it
            // twice with the same name; the base class decides what is kept in that case.
            set {
                AddProperty("Pic_id", value);
            }
        }
        #endregion

        #endregion

    }
}
