/*
 * Holds a GC analyzer's system hardware lists as a CSLA child object, and derives from them the
 * set of hardware modules in use. Child_Fetch fills the detector, temperature-controller and
 * pressure-controller lists at once, while the analog and digital input and output lists are each
 * built from ParentAnalyzer the first time their getter runs. ParentAnalyzer is assigned in
 * Child_Fetch, so the object should be created through CreateGcSystemHardware before any lazy list
 * is read. HardwareConfiguration decodes each element's hardware id across all seven lists into a
 * set of modules, and Child_Update sends five of the lists back through the data portal.
 */
using Csla;
using Siemens.MelveTra.GC.CommonUtilities;
using System;
using System.Collections.Generic;
namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcSystemHardware : GcBusinessBase<GcSystemHardware>
    {
        private static PropertyInfo<GcSystemHardwareElementList> systemHardwareDetectorListProperty
            = RegisterProperty<GcSystemHardwareElementList>(c => c.SystemHardwareDetectorList);

        public GcSystemHardwareElementList SystemHardwareDetectorList
        {
            get { return GetProperty(systemHardwareDetectorListProperty); }
        }

        /// <summary>
        /// The field is registered under the string name given here, which is not the same as the
        /// public property name that exposes it.
        /// </summary>
        private static PropertyInfo<GcSystemHardwareElementList> systemHardwareTemperatureControllerListProperty
            = RegisterProperty(new PropertyInfo<GcSystemHardwareElementList>("SystemHardwareTemperatureList"));
        
        public GcSystemHardwareElementList SystemHardwareTemperatureControllerList
        {
            get { return GetProperty(systemHardwareTemperatureControllerListProperty); }
        }

        private static PropertyInfo<GcSystemHardwareElementList> systemHardwarePressureControllerListProperty
            = RegisterProperty(new PropertyInfo<GcSystemHardwareElementList>("SystemHardwarePressureList"));
                
        public GcSystemHardwareElementList SystemHardwarePressureControllerList
        {
            get { return GetProperty(systemHardwarePressureControllerListProperty); }
        }

        private static PropertyInfo<GcSystemAnalogInputList> systemAnalogInputListProperty
            = RegisterProperty<GcSystemAnalogInputList>(c => c.SystemAnalogInputList);

        ///<summary>Lazy Loading of AnalogInputList</summary>
        public GcSystemAnalogInputList SystemAnalogInputList
        {
            get
            {
                // FieldExists is false only until the first LoadProperty, so the list is built
                // once per instance and later reads return the cached list; the build uses
                // ParentAnalyzer, which must already be set.
                if(! FieldManager.FieldExists(systemAnalogInputListProperty))
                {
                    LoadProperty(systemAnalogInputListProperty, GcSystemAnalogInputList.BuildSystemAnalogInputList(ParentAnalyzer));
                }
                
                return GetProperty(systemAnalogInputListProperty);
            }
        }

        private static PropertyInfo<GcSystemAnalogOutputList> systemAnalogOutputListProperty
            = RegisterProperty<GcSystemAnalogOutputList>(c => c.SystemAnalogOutputList);

        ///<summary>Lazy Loading of AnalogOutputList</summary>
        public GcSystemAnalogOutputList SystemAnalogOutputList
        {
           
            get
            {
                if (!FieldManager.FieldExists(systemAnalogOutputListProperty))
                {
                    LoadProperty(systemAnalogOutputListProperty, GcSystemAnalogOutputList.BuildSystemAnalogOutputList(ParentAnalyzer));
                }
                
                return GetProperty(systemAnalogOutputListProperty);
            }
        }

        private static PropertyInfo<GcSystemDigitalOutputList> systemDigitalOutputListProperty
            = RegisterProperty<GcSystemDigitalOutputList>(c => c.SystemDigitalOutputList);

        ///<summary>Lazy Loading of DigitalOutput</summary>
        public GcSystemDigitalOutputList SystemDigitalOutputList
        {
            get
            {
                if (! FieldManager.FieldExists(systemDigitalOutputListProperty))
                {
                    LoadProperty(systemDigitalOutputListProperty, GcSystemDigitalOutputList.BuildSystemDigitalOutputList(ParentAnalyzer));
                }
                return GetProperty(systemDigitalOutputListProperty);
            }
        }

        private static PropertyInfo<GcSystemDigitalInputList> systemDigitalInputListProperty
            = RegisterProperty<GcSystemDigitalInputList>(c => c.SystemDigitalInputList);

        /// <summary>Lazy Loading of DigitalInput</summary>
        public GcSystemDigitalInputList SystemDigitalInputList
        {
            get
            {
                if (! FieldManager.FieldExists(systemDigitalInputListProperty))
                {                    
                    LoadProperty(systemDigitalInputListProperty, 
                        GcSystemDigitalInputList.BuildSystemDigitalInputList(ParentAnalyzer));
                }

                return GetProperty(systemDigitalInputListProperty);
            }
        }

        private static PropertyInfo<HashSet<HardwareModule>> hardwareConfigurationProperty
            = RegisterProperty<HashSet<HardwareModule>>(c => c.HardwareConfiguration);

        /// <summary>
        /// Use lazy loading to instantiate the hardware configuration
        /// Function will check if exists before creating
        /// If not exists it will create the list.
        /// </summary>
        public HashSet<HardwareModule> HardwareConfiguration
        {
            get
            {
                // The trace object records whether the configuration was freshly created or
                // derived from the hardware lists.
                var trace = this.CS3Trace();

                // The set is computed once and then cached, so elements added to the lists
                // afterward, for example through CreateDetectorConfiguration, do not change an
                // already loaded configuration.
                if (! FieldManager.FieldExists(hardwareConfigurationProperty))
                {
                    // A new object starts with an empty set; an existing object derives its set by
                    // decoding its hardware lists.
                    if(IsNew)
                    {
                        trace.Info(Msg => "LoadProperty<HardwareConfiguration>() - Lazy Creation");
                        LoadProperty(hardwareConfigurationProperty, new HashSet<HardwareModule>());
                    }
                    else
                    {
                        trace.Info(Msg => "LoadProperty<HardwareConfiguration>() - Lazy Load");
                        LoadProperty(hardwareConfigurationProperty, buildConfigurationList());
                    }
                }
                                
                var rc = GetProperty(hardwareConfigurationProperty);

                return rc;
            }
        }

        /// <summary>
        /// FetchChild makes the data portal call Child_Fetch with this analyzer, which is how the
        /// eager lists and ParentAnalyzer get populated.
        /// </summary>
        internal static GcSystemHardware CreateGcSystemHardware(GcAnalyzer gcAnalyzer)
        {
            return DataPortal.FetchChild<GcSystemHardware>(gcAnalyzer);
        }


        protected void Child_Fetch(GcAnalyzer analyzer)
        {
            // This must come before any lazy getter runs, because those getters pass
            // ParentAnalyzer to their Build methods.
            ParentAnalyzer = analyzer;

            LoadProperty(systemHardwareDetectorListProperty, GcSystemHardwareElementList.BuildSystemHardwareDetectorList(analyzer));
            LoadProperty(systemHardwareTemperatureControllerListProperty, GcSystemHardwareElementList.BuildSystemHardwareTemperatureList(analyzer));
            LoadProperty(systemHardwarePressureControllerListProperty, GcSystemHardwareElementList.BuildSystemHardwarePressureControllerList(analyzer));
            //Other Hardware is loaded via lazy loading of associated property
        }

        /// <summary>
        /// Reading the four I/O properties here runs their getters, so building the configuration
        /// also triggers their lazy loads; elements whose ids decode to the same module add one
        /// entry, since the result is a set.
        /// </summary>
        private HashSet<HardwareModule> buildConfigurationList()
        {
            HashSet<HardwareModule> result = new HashSet<HardwareModule>();
            this.lookupHardwareModule<GcSystemHardwareElementList, GcSystemHardwareElement>(SystemHardwareDetectorList, result);
            this.lookupHardwareModule<GcSystemHardwareElementList, GcSystemHardwareElement>(SystemHardwarePressureControllerList, result);
            this.lookupHardwareModule<GcSystemHardwareElementList, GcSystemHardwareElement>(SystemHardwareTemperatureControllerList, result);
            this.lookupHardwareModule<GcSystemAnalogInputList, GcSystemAnalogInput>(SystemAnalogInputList, result);
            this.lookupHardwareModule<GcSystemAnalogOutputList, GcSystemAnalogOutput>(SystemAnalogOutputList, result);
            this.lookupHardwareModule<GcSystemDigitalInputList, GcSystemDigitalInput>(SystemDigitalInputList, result);
            this.lookupHardwareModule<GcSystemDigitalOutputList, GcSystemDigitalOutput>(SystemDigitalOutputList, result);

            return result;
        }
       
        /// <summary>
        /// The type constraints let one loop walk any of the list types, as long as its items
        /// expose a HardwareId through ISystemHardwareElement.
        /// </summary>
        private void lookupHardwareModule<C,I>(C collection, HashSet<HardwareModule> result) 
            where C : ICollection<I> 
            where I : ISystemHardwareElement
        {
            foreach(var item in collection)
            {
                // Each id is decoded independently; the decoder turns it into one HardwareModule
                // value.
                HardwareIdDecoder hardwareIdDecoder = new HardwareIdDecoder(item.HardwareId);
                HardwareModule module = hardwareIdDecoder.GetHardwareModule();                
                
                // Ids that decode to HardwareModule.Nothing are left out, so the set holds only real
                // modules.
                if(module != HardwareModule.Nothing) 
                    result.Add(module);
            }
        }

        /// <summary>
        /// ReadProperty is used instead of the public getters, so saving does not start the lazy
        /// loading of lists that were never read.
        /// </summary>
        private void Child_Update()
        {
            
            var analogInputList = this.ReadProperty(systemAnalogInputListProperty);
            // UpdateChild forwards each list to the data portal, so each list handles persistence
            // of its own items.
            Csla.DataPortal.UpdateChild(analogInputList);

            var analogOutputList = this.ReadProperty(systemAnalogOutputListProperty);
            Csla.DataPortal.UpdateChild(analogOutputList);

            var digitalInputList = this.ReadProperty(systemDigitalInputListProperty);
            Csla.DataPortal.UpdateChild(digitalInputList);

            var digitalOutputList = this.ReadProperty(systemDigitalOutputListProperty);
            Csla.DataPortal.UpdateChild(digitalOutputList);

            var detectorList = this.ReadProperty(systemHardwareDetectorListProperty);
            Csla.DataPortal.UpdateChild(detectorList);
        }
        /// <summary>
        /// The new detector configuration is built for ParentAnalyzer and appended to the detector
        /// list, and the same instance is returned so the caller can keep editing it.
        /// </summary>
        public GcSystemHardwareElement CreateDetectorConfiguration(string hardwareId)
        {            
            GcSystemHardwareElement dh = GcSystemDetectorConfiguration.CreateDetectorConfiguration(ParentAnalyzer, hardwareId);
            SystemHardwareDetectorList.Add(dh);
            return dh;
        }
    }
}
