using System;
using System.ComponentModel;
using System.Linq;
using Csla;
using Csla.Validation;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// The GC Controller Printer Setting
    /// </summary>
    [Serializable()]
    public class GcPrinterSetting : GcBusinessBase<GcPrinterSetting>, IDtoGcPrinterSetting, IHasIdentificationTag
    {
        /// <summary>
        /// Get the identification tag
        /// </summary>
        public string IdentificationTag
        {
            // The tag nests under the parent analyzer's tag, so ParentAnalyzer must be set
            // (Child_Create or Child_Fetch) before this is read.
            get { return string.Format("{0}:GcPrinterSetting-{1}", ParentAnalyzer.IdentificationTag, Id); }
        }

        /// <summary>
        /// Describe the object
        /// </summary>
        /// <returns>A description of the printer setting</returns>
        public override string ToString()
        {
            // A null Name prints as "(null)" so the description never throws.
            return string.Format("{0} {1} ({2})", Id, (Name != null ? Name : "(null)"), base.ToString());
        }
        #region Business Properties

        private static PropertyInfo<int> idProperty = RegisterProperty<int>(o => o.Id);
        /// <summary>
        /// Gets or sets the Id value
        /// </summary>
        public int Id
        {
            get { return GetProperty(idProperty); }
            set { SetProperty(idProperty, value); }
        }

        private static PropertyInfo<string> nameProperty = RegisterProperty<string>(o => o.Name);
        /// <summary>
        /// Gets or sets the Name value.
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public string Name
        {
            get { return GetProperty(nameProperty); }
            set { SetProperty(nameProperty, value); }
        }

        private static PropertyInfo<int> loopProperty = RegisterProperty<int>(o => o.Loop);
        /// <summary>
        /// Gets or sets the Loop value.
        /// </summary>
        public int Loop
        {
            get { return GetProperty(loopProperty); }
            set { SetProperty(loopProperty, value); }
        }


        private static PropertyInfo<int> unitProperty = RegisterProperty<int>(o => o.Unit);
        /// <summary>
        /// Gets or sets the Unit value.
        /// </summary>
        public int Unit
        {
            get { return GetProperty(unitProperty); }
            set { SetProperty(unitProperty, value); }
        }

        private static PropertyInfo<string>  addressProperty = RegisterProperty<string>(o => o.Address);
        /// <summary>
        /// Gets or sets the Address value.
        /// </summary>
        public string Address
        {
            get { return GetProperty(addressProperty); }
            set { SetProperty(addressProperty, value); }
        }

        private static PropertyInfo<PrinterType> typeProperty = RegisterProperty<PrinterType>(o => o.Type);
        /// <summary>
        /// Gets or sets the Printer Type value.
        /// </summary>
        public PrinterType Type
        {
            get { return GetProperty(typeProperty); }
            set 
            { 
                var typeChanged = !GetProperty(typeProperty).Equals(value);
                SetProperty(typeProperty, value); 
                // Changing the printer type always clears the address, since an address entered
                // for one type is not carried over to another; set Type before Address, or the new
                // address is wiped.
                if (typeChanged)
                    this.Address = string.Empty;
            }
        }


        private static PropertyInfo<bool> receiveAlarmsProperty = RegisterProperty<bool>(o => o.ReceiveAlarms);
        /// <summary>
        /// Gets or sets the ReceiveAlarms value.
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public bool ReceiveAlarms
        {
            get { return GetProperty(receiveAlarmsProperty); }
            set { SetProperty(receiveAlarmsProperty, value); }
        }

        private static PropertyInfo<bool> receiveResultsProperty = RegisterProperty<bool>(o => o.ReceiveResults);
        /// <summary>
        /// Gets or sets the ReceiveResults value.
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public bool ReceiveResults
        {
            get { return GetProperty(receiveResultsProperty); }
            set { SetProperty(receiveResultsProperty, value); }
        }


        private static PropertyInfo<bool> receiveCalibrationProperty = RegisterProperty<bool>(o => o.ReceiveCalibration);
        /// <summary>
        /// Gets or sets the ReceiveCalibration value.
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public bool ReceiveCalibration
        {
            get { return GetProperty(receiveCalibrationProperty); }
            set { SetProperty(receiveCalibrationProperty, value); }
        }


        private static PropertyInfo<DateTime?> lastUsedProperty = RegisterProperty<DateTime?>(o => o.LastUsed);
        /// <summary>
        /// Gets or sets the LastUsed value.
        /// </summary>
        public DateTime? LastUsed
        {
            get { return GetProperty(lastUsedProperty); }
            set { SetProperty(lastUsedProperty, value); }
        }
        #endregion

        #region Business Rules
        /// <summary>
        /// Add Business Rules
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            // The id rule checks this setting against its siblings in the parent analyzer's list,
            // not just its own value.
            ValidationRules.AddRule<GcPrinterSetting>(PrinterIdRuleHandler, new RuleArgs(idProperty)); 

            // Loop must stay between 0 and 8 inclusive; values outside add a broken rule rather
            // than being clamped.
            ValidationRules.AddRule(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs(loopProperty, 0));
            ValidationRules.AddRule(CommonRules.IntegerMaxValue, new CommonRules.IntegerMaxValueRuleArgs(loopProperty, 8));
            ValidationRules.AddRule(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs(unitProperty, 0));
            // Unit must stay between 0 and 31 inclusive, checked the same way as Loop.
            ValidationRules.AddRule(CommonRules.IntegerMaxValue, new CommonRules.IntegerMaxValueRuleArgs(unitProperty, 31));
        }


        /// <summary>
        /// Checks if controller supports Received and Last Used
        /// </summary>
        public bool SupportsLastReceivedAndUsed
        {
            // Reads through the parent analyzer's capabilities, so it needs a parent with
            // capabilities loaded.
            get { return ParentAnalyzer.Capabilities.Capabilities.SupportsLastReceivedAndUsed; }
        }

        /// <summary>
        /// Passes when there is no parent or no list yet, since there is nothing to compare
        /// against.
        /// </summary>
        private static bool PrinterIdRuleHandler(GcPrinterSetting obj, RuleArgs args)
        {
            var retVal = true;

            if(obj.ParentAnalyzer != null && obj.ParentAnalyzer.PrinterSettings != null)
            {
                args.Description = "Duplicate id error";
                // The count includes this object itself, so one match is allowed; two settings
                // sharing an Id both fail.
                retVal = obj.ParentAnalyzer.PrinterSettings.Count(x=>x.Id == obj.Id) <= 1;
            }

            return retVal;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Don't allow public instantiations
        /// </summary>
        private GcPrinterSetting()
        {}
        #endregion

        #region Factory Methods

        internal static GcPrinterSetting BuildPrinterSetting(GcAnalyzer analyzer, IDtoGcPrinterSetting elem)
        {
            // Builds a child from a stored DTO by running Child_Fetch.
            return DataPortal.FetchChild<GcPrinterSetting>(analyzer, elem);
        }

        internal static GcPrinterSetting CreatePrinterSetting(GcAnalyzer analyzer, int nextId)
        {
            // Builds a new child by running Child_Create with the id chosen by the list.
            return DataPortal.CreateChild<GcPrinterSetting>(analyzer, nextId);
        }
        #endregion

        #region Child Methods
        /// <summary>
        /// Generic CSLA child class create
        /// </summary>
        /// <param name="analyzer">The parent GcAnalyzer</param>
        /// <param name="id">The Id</param>
        protected void Child_Create(GcAnalyzer analyzer, int id)
        {
            var logger = this.CS3Trace();
            logger.Debug(msg => "Begin");

            //Load Data
            ParentAnalyzer = analyzer;

            // mark as child
            MarkAsChild();

            //Reset defaults
            LoadProperty(idProperty, id);
            // The three receive flags are not loaded here and keep the bool default of false.
            LoadProperty(nameProperty, string.Empty);
            LoadProperty(loopProperty, 0);
            LoadProperty(unitProperty, 0);
            LoadProperty(addressProperty, string.Empty);
            LoadProperty(typeProperty, PrinterType.NULL);
            // LastUsed starts empty for a new setting.
            LoadProperty(lastUsedProperty, (DateTime?)null);
            
            logger.Debug(msg => "End");
        }

        /// <summary>
        /// Generic CSLA child class fetch
        /// </summary>
        /// <param name="analyzer">The parent GcAnalyzer</param>
        /// <param name="dto">The fetch DTO</param>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcPrinterSetting dto)
        {
            var logger = this.CS3Trace();
            logger.Debug(msg => "Begin");

            //Load Data
            ParentAnalyzer = analyzer;

            // mark as child
            MarkAsChild();

            //Load properties
            LoadProperty(idProperty, dto.Id);
            // Values are loaded as they come from the DTO, without the rule checks a normal set
            // would run.
            LoadProperty(nameProperty, dto.Name);
            LoadProperty(loopProperty, dto.Loop);
            LoadProperty(unitProperty, dto.Unit);
            LoadProperty(addressProperty, dto.Address);
            LoadProperty(receiveAlarmsProperty, dto.ReceiveAlarms);
            LoadProperty(receiveResultsProperty, dto.ReceiveResults);
            LoadProperty(receiveCalibrationProperty, dto.ReceiveCalibration);
            // Type is loaded directly, so the address-clearing setter does not run and the stored
            // address is kept.
            LoadProperty(typeProperty, dto.Type);
            LoadProperty(lastUsedProperty, dto.LastUsed);

            logger.Debug(msg => "End");
        }

        /// <summary>
        /// Generic CSLA child class update
        /// </summary>
        protected void Child_Update()
        {
            var logger = this.CS3Trace();
            logger.Debug(msg => "Begin");
            
            var accessor = GetAccessor();
            accessor.UpdateObject(this);

            logger.Debug(msg => "End");
        }

        /// <summary>
        /// Generic CSLA child class insert
        /// </summary>
        protected void Child_Insert()
        {
            var logger = this.CS3Trace();
            logger.Debug(msg => "Begin");

            var accessor = GetAccessor();
            accessor.InsertObject(this);

            logger.Debug(msg => "End");
        }

        /// <summary>
        /// Generic CSLA child class delete
        /// </summary>
        protected void Child_DeleteSelf()
        {
            var logger = this.CS3Trace();
            logger.Debug(msg => "Begin");

            var accessor = GetAccessor();
            accessor.DeleteObject(this);

            logger.Debug(msg => "End");
        }

        /// <summary>
        /// Get accessor object for the printer settings
        /// </summary>
        /// <returns>IDtoGcPrinterSettingAccessor</returns>
        private IDtoGcPrinterSettingAccessor GetAccessor()
        {
            // The accessor is resolved per call from the parent analyzer's implementation, and its
            // connection comes from that same analyzer.
            var theAccessor = (IDtoGcPrinterSettingAccessor)Lookup.CreateObject(typeof(IDtoGcPrinterSettingAccessor), this.ParentAnalyzer.Implementation);
            theAccessor.SetConnection(this.ParentAnalyzer.GetConnection());
            return theAccessor;
        }
        #endregion
    }       // End Class GcPrinterSetting
}
