/*
 * Base for hardware items such as detectors, holding the application id, id, hardware id and name
 * as managed properties plus the EZChrom name and id. Derived constructors call
 * LoadApplicationHardware to fill these from a database row before reading their own columns.
 */
using System;
using System.Data;
using Csla;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Represents an ezchrom hardware object for an instrument.
    /// </summary>
    [Serializable()]
    public abstract class AppHardware<T> : Siemens.MelveTra.GC.GcModel.ObjectBase.GcBusinessBase<T> where T : AppHardware<T>
    {
        #region static Properties
        /// <summary>
        /// Static fields of a generic class exist once per constructed type, so each derived T
        /// registers its own set of these properties.
        /// </summary>
        private static PropertyInfo<int> ApplicationIdProperty = RegisterProperty<int>(new PropertyInfo<int>("ApplicationId"));
        private static PropertyInfo<int> IdProperty = RegisterProperty<int>(new PropertyInfo<int>("Id"));
        private static PropertyInfo<string> HardwareIdProperty = RegisterProperty<string>(new PropertyInfo<string>("HardwareId"));
        private static PropertyInfo<string> NameProperty = RegisterProperty<string>(new PropertyInfo<string>("Name"));
        #endregion

        public int ApplicationId
        {
            get { return this.GetProperty(ApplicationIdProperty); }
            private set
            {
                this.SetProperty(ApplicationIdProperty, value);
            }
        }
        public int Id
        {
            get { return this.GetProperty(IdProperty); }
            set
            {
                this.SetProperty(IdProperty, value);
            }
        }

        public string HardwareId
        {
            get { return this.GetProperty(HardwareIdProperty); }
            private set
            {
                this.SetProperty(HardwareIdProperty, value);
            }
        }

        public string Name
        {
            get { return this.GetProperty(NameProperty); }
            set
            {
                this.SetProperty(NameProperty, value);
            }
        }
        /// <summary>
        /// Set from the row's ezname and ezid columns; EzId stays -1 when ezid is null or not a
        /// number.
        /// </summary>
        protected string EzName = string.Empty;
        internal int EzId = -1;

        /// <summary>
        /// A null or non-numeric application_id or id loads as -1, since DBNull converts to an
        /// empty string that int.Parse rejects, and a null or empty name loads as "Unnamed".
        /// LoadProperty stores the values without counting them as user edits.
        /// </summary>
        protected void LoadApplicationHardware(DataRow dr)
        {

            int appId = -1;
            try { appId = int.Parse(dr["application_id"].ToString()); }
            catch { }
            this.LoadProperty(ApplicationIdProperty, appId);

            int id = -1;
            try { id = int.Parse(dr["id"].ToString()); }
            catch { }

            this.LoadProperty(IdProperty, id);

            string name = "Unnamed";
            object objName = dr["name"];
            if (objName != null && !string.IsNullOrEmpty(objName.ToString()))
            {
                name = objName.ToString();
            }

            this.LoadProperty(NameProperty, name);

            this.EzName = dr["ezname"].ToString();
            try { this.EzId = int.Parse(dr["ezid"].ToString()); }
            catch { }
        }

        #region Factory Methods
        protected AppHardware()
        {
        }

    
        #endregion
    }
}
