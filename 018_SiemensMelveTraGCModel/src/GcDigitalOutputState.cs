/*
 * Holds a read-only snapshot of one digital output's live state for display. Child_Fetch copies a
 * DTO into the registered properties and resolves BelongsTo to a hardware name through the
 * analyzer's application info. GcDigitalOutputStateList creates each state through
 * BuildDigitalOutputState and later passes newer DTOs to Refresh, which overwrites the values and
 * raises change notifications. ValueText turns the nullable Value into text. The property-change
 * overrides make every notification for Value also notify ValueText, so bindings on either one
 * stay in step.
 */
using System;
using System.Windows;
using System.Xml.Serialization;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Linq;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Gc digital output state
    /// </summary>
    [Serializable]
    public class GcDigitalOutputState : GcBindableReadOnlyBase<GcDigitalOutputState>
    {

        #region Business Properties and Methods

        #region Static property infos

        /// <summary>
        /// Static ApplicationId PropertyInfo
        /// </summary>
        private static readonly PropertyInfo<Int32> applicationIdProperty =
            RegisterProperty<Int32>(typeof(GcDigitalOutputState), new PropertyInfo<Int32>("ApplicationId", "ApplicationId"));

        /// <summary>
        /// Static Enable PropertyInfo
        /// </summary>
        private static readonly PropertyInfo<Boolean?> enableProperty =
            RegisterProperty<Boolean?>(typeof(GcDigitalOutputState), new PropertyInfo<Boolean?>("Enable", "Enable"));

        /// <summary>
        /// Static Id PropertyInfo
        /// </summary>
        private static readonly PropertyInfo<Int32> idProperty =
            RegisterProperty<Int32>(typeof(GcDigitalOutputState), new PropertyInfo<Int32>("Id", "Id"));

        /// <summary>
        /// Static Name PropertyInfo
        /// </summary>
        private static readonly PropertyInfo<String> nameProperty =
            RegisterProperty<String>(typeof(GcDigitalOutputState), new PropertyInfo<String>("Name", "Name"));

        /// <summary>
        /// Static IoStatus PropertyInfo
        /// </summary>
        private static readonly PropertyInfo<IoStatus> ioStatusProperty =
            RegisterProperty<IoStatus>(typeof(GcDigitalOutputState), new PropertyInfo<IoStatus>("IoStatus", "IoStatus"));

        /// <summary>
        /// Static Injection PropertyInfo
        /// </summary>
        private static readonly PropertyInfo<Boolean?> injectionProperty =
            RegisterProperty<Boolean?>(typeof(GcDigitalOutputState), new PropertyInfo<Boolean?>("Injection", "Injection"));

        /// <summary>
        /// Static Text0 PropertyInfo
        /// </summary>
        private static readonly PropertyInfo<String> text0Property =
            RegisterProperty<String>(typeof(GcDigitalOutputState), new PropertyInfo<String>("Text0", "Text0"));

        /// <summary>
        /// Static Text1 PropertyInfo
        /// </summary>
        private static readonly PropertyInfo<String> text1Property =
            RegisterProperty<String>(typeof(GcDigitalOutputState), new PropertyInfo<String>("Text1", "Text1"));

        /// <summary>
        /// Static UseStartupValue PropertyInfo
        /// </summary>
        private static readonly PropertyInfo<Boolean?> useStartupValueProperty =
            RegisterProperty<Boolean?>(o => o.UseStartupValue);

        /// <summary>
        /// Static StartupValue PropertyInfo
        /// </summary>
        private static readonly PropertyInfo<Boolean?> startupValueProperty =
            RegisterProperty<Boolean?>(o => o.StartupValue);

        /// <summary>
        /// Static Value PropertyInfo
        /// </summary>
        private static readonly PropertyInfo<Boolean?> valueProperty =
            RegisterProperty<Boolean?>(typeof(GcDigitalOutputState), new PropertyInfo<Boolean?>("Value", "Value"));

        /// <summary>
        /// Static BelongsTo PropertyInfo
        /// </summary>
        private static readonly PropertyInfo<String> belongsToProperty =
            RegisterProperty<String>(o => o.BelongsTo);

        /// <summary>
        /// Loaded straight from the DTO on fetch and on refresh, and settable through its property.
        /// </summary>
        private static readonly PropertyInfo<Boolean> supportsUnitTextModificationProperty =
          RegisterProperty<Boolean>(o => o.SupportsUnitTextModification);
        
        #endregion

        #region ApplicationId

        /// <summary>
        /// Gets the Analyzer Value - Id.
        /// </summary>
        public Int32 ApplicationId { get { return GetProperty<Int32>(applicationIdProperty); } }

        #endregion

        #region Enable

        /// <summary>
        /// Gets the Analyzer Value - Enable.
        /// </summary>
        public Boolean? Enable { get { return GetProperty<Boolean?>(enableProperty); } }

        #endregion

        #region Id

        /// <summary>
        /// Gets the Analyzer Value - Id.
        /// </summary>
        public Int32 Id { get { return GetProperty<Int32>(idProperty); } }

        #endregion

        #region Name

        /// <summary>
        /// Gets the Analyzer Value - Name.
        /// </summary>
        public String Name
        {
            // Name and BelongsTo are the only properties here besides SupportsUnitTextModification
            // with a public setter.
            get { return GetProperty<String>(nameProperty); }
            set { SetProperty<String>(nameProperty, value); }
        }

        #endregion

        #region IoStatus

        /// <summary>
        /// Gets the Analyzer Value - IoStatus.
        /// </summary>
        public IoStatus IoStatus { get { return GetProperty<IoStatus>(ioStatusProperty); } }

        #endregion

        /// <summary>
        /// IoStatus
        /// </summary>
        /// <remarks>
        /// This property is necessary for the SimpleIOStatus view model.
        /// </remarks>
        public IoStatus Status { get { return GetProperty<IoStatus>(ioStatusProperty); } }


        #region Injection

        /// <summary>
        /// Gets the Analyzer Value - Injection.
        /// </summary>
        public Boolean? Injection { get { return GetProperty<Boolean?>(injectionProperty); } }

        #endregion

        #region Text0

        /// <summary>
        /// Gets the Analyzer Value - Text0.
        /// </summary>
        public String Text0 { get { return GetProperty<String>(text0Property); } }

        #endregion

        #region Text1

        /// <summary>
        /// Gets the Analyzer Value - Text1.
        /// </summary>
        public String Text1 { get { return GetProperty<String>(text1Property); } }

        #endregion

        #region UseStartupValue

        /// <summary>
        /// Gets the Schedule Value - UseStartupValue.
        /// </summary>
        public Boolean? UseStartupValue { get { return GetProperty<Boolean?>(useStartupValueProperty); } }

        #endregion

        #region StartupValue

        /// <summary>
        /// Gets the Schedule Value - StartupValue.
        /// </summary>
        public Boolean? StartupValue { get { return GetProperty<Boolean?>(startupValueProperty); } }

        #endregion

        #region Value

        /// <summary>
        /// Gets the Analyzer Value - Value.
        /// </summary>
        public Boolean? Value { get { return GetProperty<Boolean?>(valueProperty); } }

        #endregion

        /// <summary>
        /// Text representation of Gc-IDigitalOutput value property.
        /// </summary>
        public string ValueText
        {
            get
            {
                // An unknown value gives an empty string rather than OFF.
                if (Value == null) { 
                    return String.Empty; 
                }

                // False uses Text0 and true uses Text1, and a null or blank text falls back to OFF
                // or ON. For example, Value true with Text1 "Open" gives "Open", while Value true
                // with Text1 " " gives "ON".
                if (Value.Value == false)
                {
                    if (String.IsNullOrWhiteSpace(Text0)) {
                        return "OFF"; 
                    }
                    return Text0;
                }
                else
                {
                    if (String.IsNullOrWhiteSpace(Text1)) {
                        return "ON"; }
                    return Text1;
                }
            }
        }

        #region BelongsTo

        /// <summary>
        /// Gets the Analyzer Value - BelongsTo.
        /// </summary>
        public String BelongsTo
        {
            // Holds the resolved hardware name, not the numeric id carried in the DTO.
            get { return GetProperty<String>(belongsToProperty); }
            set { SetProperty<String>(belongsToProperty, value); }
        }

        #endregion

        public bool SupportsUnitTextModification
        {
            get { return GetProperty(supportsUnitTextModificationProperty); }
            set { SetProperty(supportsUnitTextModificationProperty, value); }
        }

        #endregion


        /// <summary>
        /// This method returns a newly initialized Csla object.
        /// This method is called by the GcDigitalOutputStateList list as a data portal.
        /// </summary>
        internal static GcDigitalOutputState BuildDigitalOutputState(
            GcAnalyzer analyzer, GcDigitalOutputStateList gcDigitalOutputStateList, IDtoGcDigitalOutputState dto)
        {
            // The list argument is not passed on; FetchChild calls Child_Fetch with only the
            // analyzer and the DTO.
            return DataPortal.FetchChild<GcDigitalOutputState>(analyzer, dto);
        }

        /// <summary>
        /// Loads a <see cref="GcDigitalOutputState"/> object from the dto.
        /// </summary>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcDigitalOutputState dto)
        {
            var log = Logging.GetInstance();
            var eH = new EH(log);

            // LoadProperty stores the values without raising change notification or running rules,
            // which fits an initial load.
            LoadProperty<Int32>(applicationIdProperty, dto.ApplicationId);
            LoadProperty<Int32>(idProperty, dto.Id);
            LoadProperty<String>(nameProperty, dto.Name);
            LoadProperty<IoStatus>(ioStatusProperty, dto.IoStatus);
            LoadProperty<Boolean?>(enableProperty, dto.Enable);
            LoadProperty<Boolean?>(valueProperty, dto.Value);
            LoadProperty<String>(text0Property, dto.Text0);
            LoadProperty<String>(text1Property, dto.Text1);
            LoadProperty<Boolean?>(injectionProperty, dto.Injection);
            // Null startup flags are stored as false, so after a fetch these two properties are
            // never null.
            LoadProperty(useStartupValueProperty, dto.UseStartupValue.GetValueOrDefault(false));
            LoadProperty(startupValueProperty, dto.StartupValue.GetValueOrDefault(false));
            // The name is computed once here; Refresh computes it again with the parent analyzer.
            LoadProperty<String>(belongsToProperty, ExtractBelongsTo(analyzer, dto));
            LoadProperty(supportsUnitTextModificationProperty, dto.SupportsUnitTextModification);


            eH.Exit();
        }

        private string ExtractBelongsTo(GcAnalyzer analyzer, IDtoGcDigitalOutputState dto)
        {
            // Without an analyzer no lookup is possible, so the name is empty.
            if (analyzer == null) {
                return string.Empty; }

            string name = string.Empty;
            if (dto.BelongsTo != null)
            {
                // A null BelongsTo leaves the name empty. Otherwise the hardware id is looked up
                // in the hardware of the output's own application, which is found by the DTO's
                // ApplicationId.
                int hwid = dto.BelongsTo.Value;
                GcApplicationInfo appInfo = analyzer.ApplicationInfoList.GetApplicationInfoById(dto.ApplicationId);
                name = appInfo.Application.ApplicationHardware.GetNameById(hwid);
            }
            return name;
        }

        private void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcDigitalOutputState> e)
        {
            if (e.ValueObject != null)
            {
                Refresh(e.ValueObject);
            }
        }


        // Used by GcDigitalOutputStateList only.
        internal void Refresh(IDtoGcDigitalOutputState dto)
        {
            // Do not set dirty flag!
            SetProperty<Int32>(applicationIdProperty, dto.ApplicationId);
            // Unlike Child_Fetch, these calls go through SetProperty, so each changed value raises
            // notifications to bound views. The two startup flags are not touched here and keep
            // their fetched values.
            SetProperty<Int32>(idProperty, dto.Id);
            SetProperty<String>(nameProperty, dto.Name);
            SetProperty<IoStatus>(ioStatusProperty, dto.IoStatus);
            SetProperty<Boolean?>(enableProperty, dto.Enable);
            SetProperty<Boolean?>(valueProperty, dto.Value);
            SetProperty<String>(text0Property, dto.Text0);
            SetProperty<String>(text1Property, dto.Text1);
            SetProperty<Boolean?>(injectionProperty, dto.Injection);
            // Resolves BelongsTo through ParentAnalyzer rather than a passed-in analyzer, so with
            // no parent analyzer the name becomes empty.
            SetProperty<String>(belongsToProperty, ExtractBelongsTo(ParentAnalyzer, dto));
            SetProperty(supportsUnitTextModificationProperty, dto.SupportsUnitTextModification);
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            // The base notification is raised first, then the dependent ValueText notification.
            base.OnPropertyChanged(propertyName);

            // ValueText is derived from Value, so it gets its own notification whenever Value
            // changes.
            if (propertyName == valueProperty.Name)
                OnPropertyChanged("ValueText");
        }

        protected override void OnPropertyChanging(string propertyName)
        {
            base.OnPropertyChanging(propertyName);

            // Mirrors OnPropertyChanged for the changing event, so ValueText listeners receive
            // both the before and the after notice.
            if (propertyName == valueProperty.Name)
                OnPropertyChanging("ValueText");
        }
    }
}
