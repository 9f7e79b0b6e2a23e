/*
 * Shared base for application temperature and pressure controllers. It adds the wait and ramp
 * flags and the device range to the AppHardware fields, and LoadApplicationTPController fills all
 * of them from one table row.
 */
using System;
using System.Data;
using Csla;

namespace Siemens.MelveTra.GC.GcModel
{
    [Serializable]
    public abstract class AppTempPressControllerBase<T> : AppHardware<T>
        where T : AppTempPressControllerBase<T>
    {
        /// <summary>
        /// The third argument sets the default to true for new objects; values loaded from a row
        /// replace it.
        /// </summary>
        protected static PropertyInfo<bool> CanWaitProperty = RegisterProperty<bool>(new PropertyInfo<bool>("CanWait", "Can be waited", true));
        public bool CanWait
        {
            get { return GetProperty(CanWaitProperty); }
            set { SetProperty(CanWaitProperty, value); }
        }

        protected static PropertyInfo<bool> CanRampProperty = RegisterProperty<bool>(new PropertyInfo<bool>("CanRamp", "Can be ramped", true));
        public bool CanRamp
        {
            get { return GetProperty(CanRampProperty); }
            set { SetProperty(CanRampProperty, value); }
        }

        protected double DeviceMin;
        protected double DeviceMax;

        /// <summary>
        /// A null equilibrate or rampable column gives false. A null devicemin or devicemax leaves
        /// the previous value, which is 0 for a fresh object.
        /// </summary>
        protected void LoadApplicationTPController(DataRow dr)
        {
            LoadApplicationHardware(dr);
            LoadProperty<bool>(CanWaitProperty, !dr.IsNull("equilibrate") && (bool)dr["equilibrate"]);
            LoadProperty<bool>(CanRampProperty, !dr.IsNull("rampable") && (bool)dr["rampable"]);

            if (!dr.IsNull("devicemin"))
                DeviceMin = (double)dr["devicemin"];

            if (!dr.IsNull("devicemax"))
                DeviceMax = (double)dr["devicemax"];
        }

        protected AppTempPressControllerBase()
        { }

    }
}
