/*
 * Gathers an analyzer application's hardware into seven child lists: detectors, temperature and
 * pressure controllers, and analog and digital inputs and outputs. Each is a CSLA managed property
 * that its getter loads on first read through a static factory on the list type, using the parent
 * analyzer and application. Child_Fetch loads nothing, so an object returned by
 * GetApplicationHardware has no lists until a property is read. Child_Update passes each list to
 * CheckedUpdateChild. GetNameById builds a display name by searching only the detector, pressure
 * controller and temperature controller lists.
 */
using System;
using Csla;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// A list of hardware associated with an analyzer application.
    /// </summary>
    [Serializable()]
    public class GcApplicationHardware : GcBusinessBase<GcApplicationHardware>
    {
        #region Property Backers

        /// <summary>
        /// Each property is registered once for the type. A getter treats the field's presence in
        /// FieldManager as the flag that its list has already been loaded.
        /// </summary>
        private static PropertyInfo<GcDetectorList> detectorListProperty = 
            RegisterProperty<GcDetectorList>(typeof(GcApplicationHardware), new PropertyInfo<GcDetectorList>("DetectorList"));

        private static PropertyInfo<GcTemperatureControllerList> temperatureListProperty =
            RegisterProperty<GcTemperatureControllerList>(typeof(GcApplicationHardware), new PropertyInfo<GcTemperatureControllerList>("TemperatureList"));

        private static PropertyInfo<GcPressureControllerList> pressureListProperty =
            RegisterProperty<GcPressureControllerList>(typeof(GcApplicationHardware), new PropertyInfo<GcPressureControllerList>("PressureList"));

        private static PropertyInfo<GcAnalogInputList> analogInputListProperty =
            RegisterProperty<GcAnalogInputList>(typeof(GcApplicationHardware), new PropertyInfo<GcAnalogInputList>("AnalogInputList"));

        private static PropertyInfo<GcAnalogOutputList> analogOutputListProperty =
            RegisterProperty<GcAnalogOutputList>(typeof(GcApplicationHardware), new PropertyInfo<GcAnalogOutputList>("AnalogOutputList"));

        private static PropertyInfo<GcDigitalInputList> digitalInputListProperty =
            RegisterProperty<GcDigitalInputList>(typeof(GcApplicationHardware), new PropertyInfo<GcDigitalInputList>("DigitalInputList"));

        private static PropertyInfo<GcDigitalOutputList> digitalOutputListProperty =
            RegisterProperty<GcDigitalOutputList>(typeof(GcApplicationHardware), new PropertyInfo<GcDigitalOutputList>("DigitalOutputList"));

        #endregion

        #region Properties

        /// <summary>
        /// List of the detectors associated with the application.
        /// </summary>
        public GcDetectorList DetectorList
        {
            get
            {
                // The field exists only after the first LoadProperty. So the factory runs once per
                // instance, and later reads return the cached list. LoadProperty stores the value
                // without the authorization and rule checks that SetProperty would run.
                if (!FieldManager.FieldExists(detectorListProperty))
                {
                    // ParentApplication.Id is dereferenced here, so the parent analyzer and
                    // application must be reachable when this property is first read.
                    LoadProperty<GcDetectorList>(detectorListProperty, GcDetectorList.GetGcAppDetectorList(this.ParentAnalyzer, this.ParentApplication.Id));
                }
                return GetProperty<GcDetectorList>(detectorListProperty);
            }
        }
        /// <summary>
        /// List of the detector temperature controllers associated with the application.
        /// </summary>
        public GcTemperatureControllerList TemperatureControllerList
        {
            get
            {
                if (!FieldManager.FieldExists(temperatureListProperty))
                {
                    LoadProperty<GcTemperatureControllerList>(temperatureListProperty, GcTemperatureControllerList.GetGcTemperatureControllerListbyApplication(this.ParentAnalyzer, this.ParentApplication.Id));
                }
                return GetProperty<GcTemperatureControllerList>(temperatureListProperty);
            }
        }
        /// <summary>
        /// List of the pressure controllers associated with the application.
        /// </summary>
        public GcPressureControllerList PressureControllerList
        {
            get
            {
                if (!FieldManager.FieldExists(pressureListProperty))
                {
                    LoadProperty<GcPressureControllerList>(pressureListProperty, GcPressureControllerList.GcPressureControlList(this.ParentAnalyzer, this.ParentApplication.Id));
                }
                return GetProperty<GcPressureControllerList>(pressureListProperty);
            }
        }

        /// <summary>
        /// List of the analog inputs associated with the application.
        /// </summary>
        public GcAnalogInputList AnalogInputList
        {
            get
            {
                if (!FieldManager.FieldExists(analogInputListProperty))
                {
                    LoadProperty<GcAnalogInputList>(analogInputListProperty, GcAnalogInputList.GetGcAppaiListbyApplication(this.ParentAnalyzer, this.ParentApplication.Id));
                }
                return GetProperty<GcAnalogInputList>(analogInputListProperty);
            }
        }
        /// <summary>
        /// List of the analog outputs associated with the application.
        /// </summary>
        public GcAnalogOutputList AnalogOutputList
        {
            get
            {
                if (!FieldManager.FieldExists(analogOutputListProperty))
                {
                    LoadProperty<GcAnalogOutputList>(analogOutputListProperty, GcAnalogOutputList.GetGcAppaoListbyApplication(this.ParentAnalyzer, this.ParentApplication.Id));
                }
                return GetProperty<GcAnalogOutputList>(analogOutputListProperty);
            }
        }
        /// <summary>
        /// List of the digital inputs associated with the application.
        /// </summary>
        public GcDigitalInputList DigitalInputList
        {
            get
            {
                if (!FieldManager.FieldExists(digitalInputListProperty))
                {
                    // Unlike the other factories, this one receives the whole application object
                    // rather than its Id.
                    LoadProperty<GcDigitalInputList>(digitalInputListProperty, GcDigitalInputList.GetGcAppdiListbyApplication(this.ParentAnalyzer, this.ParentApplication));
                }
                return GetProperty<GcDigitalInputList>(digitalInputListProperty);
            }
        }
        /// <summary>
        /// List of the digital outputs associated with the application.
        /// </summary>
        public GcDigitalOutputList DigitalOutputList
        {
            get
            {
                if (!FieldManager.FieldExists(digitalOutputListProperty))
                {
                    LoadProperty<GcDigitalOutputList>(digitalOutputListProperty, GcDigitalOutputList.GetGcAppdoListbyApplication(this.ParentAnalyzer, this.ParentApplication.Id));
                }
                return GetProperty<GcDigitalOutputList>(digitalOutputListProperty);
            }
        }

        #endregion


        #region Factory Methods

        /// <summary>
        /// Goes through the child data portal, which calls Child_Fetch with these same two
        /// arguments. The result is a child object that is saved through its parent's update and
        /// never on its own.
        /// </summary>
        internal static GcApplicationHardware GetApplicationHardware(GcAnalyzer analyzer, GcApplication application)
        {
            return DataPortal.FetchChild<GcApplicationHardware>(analyzer, application);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public GcApplicationHardware() { }

        #endregion

        #region Data Access

        /// <summary>
        /// Updates the database when there is an update in the list.
        /// </summary>
        protected void Child_Update()
        {
            // Lists are saved in this order: detectors, pressure controllers, temperature
            // controllers, analog inputs and outputs, then digital inputs and outputs. The
            // pressure and temperature lists come in the reverse of their declaration order.
            CheckedUpdateChild<GcDetectorList>(detectorListProperty);
            CheckedUpdateChild<GcPressureControllerList>(pressureListProperty);
            CheckedUpdateChild<GcTemperatureControllerList>(temperatureListProperty);            
            CheckedUpdateChild<GcAnalogInputList>(analogInputListProperty);
            CheckedUpdateChild<GcAnalogOutputList>(analogOutputListProperty);
            CheckedUpdateChild<GcDigitalInputList>(digitalInputListProperty);
            CheckedUpdateChild<GcDigitalOutputList>(digitalOutputListProperty);
        }

        /// <summary>
        /// Called when the object is fetched through the data portal.
        /// </summary>
        protected void Child_Fetch(GcAnalyzer analyzer, GcApplication application)
        {

        }
        #endregion

        /// <summary>
        /// Looks up a hardware id in three lists, in a fixed priority order. Reading these
        /// properties loads any of those lists that were not yet loaded.
        /// </summary>
        internal string GetNameById(int appHwId)
        {
            // Stays empty when the id matches nothing. Analog and digital inputs and outputs are
            // never searched, so their ids also return an empty string.
            String name = String.Empty;

            // The detector list is checked first. If the same id appears in more than one list,
            // the detector match wins.
            GcDetector detector = DetectorList.GetDetectorById(appHwId);
            if (detector != null)
            {
                // Example: a detector named "A" with the requested id yields "A (Detector)", and
                // the other two lists are then not read.
                name = detector.Name + " (Detector)";
            }
            else
            {
                // This list is reached, and so loaded, only when no detector has this id.
                GcPressureController pressure = PressureControllerList.GetPressureControllerById(appHwId);
                if (pressure != null)
                {
                    name = pressure.Name + " (Pressure Controller)";
                }
                else
                {
                    // This list is searched last, and only after both earlier lookups returned
                    // null.
                    GcTemperatureController temperature = TemperatureControllerList.GetTemperatureControllerById(appHwId);
                    if (temperature != null)
                    {
                        name = temperature.Name + " (Temperature Controller)";
                    }
                }
            }
            // Returns either one suffixed name or String.Empty, never null.
            return name;
        }
    }
}
