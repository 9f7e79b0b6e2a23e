/*
 * Holds the settings of one analyzer serial port (port number, usage, baud rate, data bits, stop
 * bits, parity, flow control and electrical standard) as CSLA managed properties, plus the list of
 * such ports for an analyzer. Objects are either fetched from stored DTOs or created from the
 * accessor's default DTOs. In both cases, LoadProperty copies the values, so loading neither marks
 * them dirty nor runs rules. Saving resolves an IDtoGcSerialSettingAccessor for the parent
 * analyzer's Implementation, gives it the analyzer's connection and passes this object to
 * UpdateObject. Setting Standard can also change PortNumber, depending on the analyzer's serial
 * hardware. Both list loaders leave out ports whose DefaultUsage is NotUsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using Csla.Core;
using Csla.Security;
using Csla.Validation;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcSerialSetting : GcBusinessBase<GcSerialSetting>, IDtoGcSerialSetting, IHasIdentificationTag
        {

        /// <summary>
        /// Each property is registered with CSLA under its public name. The getters and setters
        /// below reach their values only through these static PropertyInfo fields.
        /// </summary>
        private static PropertyInfo<PortId> portNumberProperty = RegisterProperty<PortId>(new PropertyInfo<PortId>("PortNumber", "PortNumber"));

        #region new properties

        private static PropertyInfo<SerialPortDefaultUsage> defaultUsageProperty = RegisterProperty<SerialPortDefaultUsage>(o => o.DefaultUsage);
        private static PropertyInfo<BaudrateType> baudRateProperty = RegisterProperty<BaudrateType>(new PropertyInfo<BaudrateType>("BaudRate", "BaudRate"));
        private static PropertyInfo<SerialDataBits> dataBitsProperty = RegisterProperty<SerialDataBits>(new PropertyInfo<SerialDataBits>("DataBits", "DataBits"));
        private static PropertyInfo<SerialStopBits> stopBitsProperty = RegisterProperty<SerialStopBits>(new PropertyInfo<SerialStopBits>("StopBits", "StopBits"));
        private static PropertyInfo<SerialParity> parityProperty = RegisterProperty<SerialParity>(new PropertyInfo<SerialParity>("Parity", "Parity"));
        private static PropertyInfo<SerialFlowControl> flowControlProperty = RegisterProperty<SerialFlowControl>(new PropertyInfo<SerialFlowControl>("FlowControl", "FlowControl"));
        private static PropertyInfo<SerialCommunicationStandard> standardProperty = RegisterProperty<SerialCommunicationStandard>(o => o.Standard);

        #endregion



        #region IHasIdentificationTag Members

        public string IdentificationTag
            {
            get
                {
                // ParentAnalyzer must be set before this is read; the factory and fetch paths
                // assign it first.
                return string.Format("{0}:GcSerialSetting-{1}", this.ParentAnalyzer.IdentificationTag, PortNumber);
                }
            }

        #endregion

        #region Business Methods


        #endregion

        #region Factory Methods
        private GcSerialSetting()
            { /* require use of factory methods */ }
        #endregion

        #region BusinessRules
        protected override void AddBusinessRules()
            {
            base.AddBusinessRules();
            // The rule is attached to standardProperty. It checks the Standard and DefaultUsage
            // pair together and reports an error when the RS-485 standard is chosen for a port
            // whose default usage is Printer.
            ValidationRules.AddRule<GcSerialSetting>(
                (GcSerialSetting obj, RuleArgs args) =>
                {
                    bool isValid = true;
                    if ((obj.Standard == SerialCommunicationStandard.RS485) && (obj.DefaultUsage == SerialPortDefaultUsage.Printer))
                        {

                        isValid = false;
                        // MessageBuilder is given a message key and an English fallback text.
                        args.Description = MessageBuilder.BuildMessage("steMessage_SerialSettings_UnsupportedConfiguration", "Unsupported combination: The printer port doesn't support RS-485.");
                        args.Severity = RuleSeverity.Error;
                        }
                    return isValid;
                },
                standardProperty);

            }



        #endregion

        #region RegisterProperties

        #endregion

        #region Properties
        public PortId PortNumber
            {
            // The setter goes through SetProperty, so a change marks the object dirty and raises
            // property change notification.
            get { return GetProperty<PortId>(portNumberProperty); }
            set { SetProperty<PortId>(portNumberProperty, value); }
            }
        #region v12.5.1.377 Changes
        public SerialPortDefaultUsage DefaultUsage
            {
            get { return GetProperty<SerialPortDefaultUsage>(defaultUsageProperty); }
            set { SetProperty<SerialPortDefaultUsage>(defaultUsageProperty, value); }
            }
        #endregion

        public BaudrateType BaudRate
            {
            get { return GetProperty<BaudrateType>(baudRateProperty); }
            set { SetProperty<BaudrateType>(baudRateProperty, value); }
            }


        public SerialDataBits DataBits
            {
            get { return GetProperty<SerialDataBits>(dataBitsProperty); }
            set { SetProperty<SerialDataBits>(dataBitsProperty, value); }
            }


        public SerialStopBits StopBits
            {
            get { return GetProperty<SerialStopBits>(stopBitsProperty); }
            set { SetProperty<SerialStopBits>(stopBitsProperty, value); }
            }


        public SerialParity Parity
            {
            get { return GetProperty<SerialParity>(parityProperty); }
            set { SetProperty<SerialParity>(parityProperty, value); }
            }


        public SerialFlowControl FlowControl
            {
            get { return GetProperty<SerialFlowControl>(flowControlProperty); }
            set { SetProperty<SerialFlowControl>(flowControlProperty, value); }
            }


        public SerialCommunicationStandard Standard
            {
            get { return GetProperty<SerialCommunicationStandard>(standardProperty); }
            set
            {
                // The new standard is stored first. PortNumber is then adjusted, so it matches the
                // value just set.
                SetProperty<SerialCommunicationStandard>(standardProperty, value);
                // ParentAnalyzer and its capabilities are dereferenced on every set, so they must
                // be present before Standard is assigned through this setter. The loaders avoid
                // this by using LoadProperty.
                if (ParentAnalyzer.Capabilities.Capabilities.SerialInterfaceHardware == SerialInterfaceType.MaxumCac4)
                    {
                    // On this hardware the port id follows the standard. Choosing RS232 moves an
                    // RS_485 port to RS_232, and choosing RS485 does the reverse. Ports with any
                    // other id are left unchanged.
                    if (value == SerialCommunicationStandard.RS232)
                        {
                        if (PortNumber == PortId.RS_485)
                            {
                            // SetProperty is used here rather than LoadProperty, so the port
                            // change also counts as an edit.
                            SetProperty<PortId>(portNumberProperty, PortId.RS_232);
                            }
                        }
                    if (value == SerialCommunicationStandard.RS485)
                        {
                        if (PortNumber == PortId.RS_232)
                            {
                            SetProperty<PortId>(portNumberProperty, PortId.RS_485);
                            }
                        }

                    }
                }
            }



        #endregion //Properties

        #region Factory Methods
        /// <summary>
        /// DataPortal.FetchChild calls Child_Fetch, which marks the result as a child and loads the
        /// DTO's values as already stored.
        /// </summary>
        internal static GcSerialSetting BuildGcSerialSetting(GcAnalyzer analyzer, IDtoGcSerialSetting dto)
            {
            return Csla.DataPortal.FetchChild<GcSerialSetting>(analyzer, dto);
            }


        /// <summary>
        /// The object comes from CreateChild and stays new. UpdateNewChild then copies the default
        /// DTO's values into it, so a later save goes through the insert path.
        /// </summary>
        internal static GcSerialSetting CreateGcSerialSetting(GcAnalyzer analyzer, IDtoGcSerialSetting dto)
            {
            GcSerialSetting gcSerialSetting = Csla.DataPortal.CreateChild<GcSerialSetting>(analyzer, dto);
            gcSerialSetting.UpdateNewChild(analyzer, dto);

            return gcSerialSetting;

            }

        /// <summary>
        /// Assigns the analyzer and loads every DTO value with LoadProperty, in the same order as
        /// Child_Fetch. It differs from Child_Fetch only in not calling MarkAsChild.
        /// </summary>
        private void UpdateNewChild(GcAnalyzer analyzer, IDtoGcSerialSetting dto)
            {

            Logging log = Logging.GetInstance();
            EH eh = new Siemens.MelveTra.GC.CommonUtilities.EH(log);
            eh.Check_NotNull(dto, "dto was null");
            // The analyzer is assigned before any property, because IdentificationTag and the
            // Standard setter depend on it.
            ParentAnalyzer = analyzer;
            LoadProperty<PortId>(portNumberProperty, dto.PortNumber);

            #region v12.5.1.377 Changes
            LoadProperty<SerialPortDefaultUsage>(defaultUsageProperty, dto.DefaultUsage);
            #endregion

            LoadProperty<BaudrateType>(baudRateProperty, dto.BaudRate);
            LoadProperty<SerialParity>(parityProperty, dto.Parity);
            LoadProperty<SerialDataBits>(dataBitsProperty, dto.DataBits);
            LoadProperty<SerialStopBits>(stopBitsProperty, dto.StopBits);
            LoadProperty<SerialFlowControl>(flowControlProperty, dto.FlowControl);
            LoadProperty<SerialCommunicationStandard>(standardProperty, dto.Standard);

            eh.Exit();

            }

        #endregion

        #region DataAccess
        /// <summary>
        /// Invoked by the data portal for BuildGcSerialSetting. LoadProperty bypasses the Standard
        /// setter, so the port number from the DTO is kept as stored.
        /// </summary>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcSerialSetting dto)
            {

            Logging log = Logging.GetInstance();
            EH eh = new Siemens.MelveTra.GC.CommonUtilities.EH(log);
            eh.Check_NotNull(dto, "dto was null");
            ParentAnalyzer = analyzer;
            // Marking the object as a child lets it be saved through its parent list and not on
            // its own.
            MarkAsChild();
            LoadProperty<PortId>(portNumberProperty, dto.PortNumber);

            #region v12.5.1.377 Changes
            LoadProperty<SerialPortDefaultUsage>(defaultUsageProperty, dto.DefaultUsage);
            #endregion

            LoadProperty<BaudrateType>(baudRateProperty, dto.BaudRate);
            LoadProperty<SerialParity>(parityProperty, dto.Parity);
            LoadProperty<SerialDataBits>(dataBitsProperty, dto.DataBits);
            LoadProperty<SerialStopBits>(stopBitsProperty, dto.StopBits);
            LoadProperty<SerialFlowControl>(flowControlProperty, dto.FlowControl);


            LoadProperty<SerialCommunicationStandard>(standardProperty, dto.Standard);

            eh.Exit();
            }

        protected override void Child_Create()
            {
            base.Child_Create();
            }


        /// <summary>
        /// The accessor type is resolved at run time for the analyzer's Implementation, and it
        /// writes through the analyzer's own connection.
        /// </summary>
        protected void Child_Update()
            {
            IDtoGcSerialSettingAccessor accessor = (IDtoGcSerialSettingAccessor)CommonUtilities.Lookup.CreateObject(
                typeof(IDtoGcSerialSettingAccessor), ParentAnalyzer.Implementation);
            accessor.SetConnection(ParentAnalyzer.GetConnection());
            accessor.UpdateObject(this);
            }

        /// <summary>
        /// The accessor is resolved and connected the same way as in Child_Update, and this object
        /// is passed to UpdateObject.
        /// </summary>
        protected void Child_Insert()
            {
            IDtoGcSerialSettingAccessor accessor = (IDtoGcSerialSettingAccessor)CommonUtilities.Lookup.CreateObject(
                typeof(IDtoGcSerialSettingAccessor), ParentAnalyzer.Implementation);
            accessor.SetConnection(ParentAnalyzer.GetConnection());
            accessor.UpdateObject(this);

            }
        #endregion


        }


    /// <summary>
    /// Holds the used serial ports of one analyzer. It is built either from stored settings or from
    /// the accessor's default list.
    /// </summary>
    [Serializable]
    public class GcSerialSettingList : GcBusinessListBase<GcSerialSettingList, GcSerialSetting>
        {
        #region Factory Methods

        private GcSerialSettingList()
            { /* require use of factory methods */ }

        /// <summary>
        /// DataPortal.FetchChild calls Child_Fetch(GcAnalyzer) with this analyzer.
        /// </summary>
        public static GcSerialSettingList GetSerialInterfaceList(GcAnalyzer analyzer)
            {
            return Csla.DataPortal.FetchChild<GcSerialSettingList>(analyzer);
            }

        /// <summary>
        /// DataPortal.CreateChild calls Child_Create(GcAnalyzer), which fills the list from the
        /// accessor's defaults.
        /// </summary>
        public static GcSerialSettingList CreateSerialInterfaceList(GcAnalyzer CurrentAnalyzer)
            {
            return Csla.DataPortal.CreateChild<GcSerialSettingList>(CurrentAnalyzer);
            }

        #endregion

        #region Data Access Methods
        protected void Child_Fetch(GcAnalyzer analyzer
            )
            {
            IDtoGcSerialSettingAccessor accessor = (IDtoGcSerialSettingAccessor)CommonUtilities.Lookup.CreateObject(typeof(IDtoGcSerialSettingAccessor),
                analyzer.Implementation);
            accessor.SetConnection(analyzer.GetConnection());
            // A plain new object is passed as the query criteria, so it carries no filter of its
            // own.
            object criteria = new object();
            IList<IDtoGcSerialSetting> list = accessor.QueryList(criteria);
            this.RaiseListChangedEvents = false;
            foreach (IDtoGcSerialSetting item in list)
                {
                GcSerialSetting AnalyzerSerialSetting = GcSerialSetting.BuildGcSerialSetting(analyzer, item);

                // Ports whose default usage is NotUsed are read but never added, so they are not
                // part of the list.
                if (AnalyzerSerialSetting.DefaultUsage != SerialPortDefaultUsage.NotUsed)
                    this.Add(AnalyzerSerialSetting);
                }

            this.RaiseListChangedEvents = true;
            }


        /// <summary>
        /// Builds new, unsaved settings from CreateDefaultList, applying the same NotUsed filter
        /// and event suppression as Child_Fetch.
        /// </summary>
        protected void Child_Create(GcAnalyzer analyzer)
            {

            IDtoGcSerialSettingAccessor accessor = (IDtoGcSerialSettingAccessor)CommonUtilities.Lookup.CreateObject(typeof(IDtoGcSerialSettingAccessor),
            analyzer.Implementation);
            accessor.SetConnection(analyzer.GetConnection());

            List<IDtoGcSerialSetting> list = accessor.CreateDefaultList();
            this.RaiseListChangedEvents = false;
            foreach (IDtoGcSerialSetting item in list)
                {
                GcSerialSetting AnalyzerSerialSetting = GcSerialSetting.CreateGcSerialSetting(analyzer, item);

                // As in Child_Fetch, only ports in use are added. The others are created and then
                // dropped.
                if (AnalyzerSerialSetting.DefaultUsage != SerialPortDefaultUsage.NotUsed)
                    this.Add(AnalyzerSerialSetting);
                }

            this.RaiseListChangedEvents = true;

            }
        #endregion
        }
}
