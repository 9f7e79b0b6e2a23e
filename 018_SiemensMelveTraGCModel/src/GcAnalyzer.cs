/*
 * Holds one analyzer as a CSLA root business object. The static GetGcAnalyzer factory maps a
 * version string to an accessor assembly name, and DataPortal_Fetch then uses that accessor to
 * read the analyzer, check the login role and register a connection id. Most configuration and
 * state lists load lazily on first property access through the field manager, and each loader is
 * passed this analyzer. Save runs the guards in BaseSave and pushes the object and its child lists
 * through DataPortal_Update inside one accessor transaction. It then runs queued deferred
 * deletions and may fetch a fresh instance. Release and Dispose give back the loaded state lists,
 * the connection entry and the registry entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Security.Principal;
using Csla.Core;
using Csla;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;
using System.Windows.Threading;
using Csla.Validation;
using System.Linq;


namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// This is the root of its own object tree, so ParentAnalyzer returns itself, and every lazily
    /// loaded child is created with this instance. Children therefore reach the connection,
    /// implementation and settings through it. The class is serializable so the CSLA data portal
    /// can copy it, and fields marked NonSerialized do not travel with such a copy.
    /// </summary>
    [Serializable]
    public class GcAnalyzer : GcBusinessBase<GcAnalyzer>, IDtoGcAnalyzer, IDisposable, IAnalyzerRegisterObject, IHasIdentificationTag
    {
        /// <summary>
        /// Holds the assembly file name chosen by GetVersionRelatedAssemblyName. It is set only in
        /// DataPortal_Fetch from the criteria. DataPortal_Update and the refetch in BaseSave reuse
        /// it, so they create the same accessor type that read the object.
        /// </summary>
        private string _implementation;

        #region Identification Tag (unique identification for object based logging on server side)
        /// <summary>
        /// The tag is rebuilt on each read from the current IpAddress: the fixed prefix followed by
        /// the address text. It therefore follows any later change made through the IpAddress
        /// setter.
        /// </summary>
        public string IdentificationTag
        {
            get { return String.Format("GcAnalyzer-{0}", IpAddress.ToString()); }
        }
        #endregion Identification Tag (unique identification for object based logging on server side)

        #region SerialNumber
        public string SerialNumber
        {
            // Read through SystemSettings, so the first access to this value loads the system
            // settings for this analyzer if nothing has loaded them yet.
            get { return SystemSettings.SystemControlSettings.SerialNumber; }
        }
        #endregion SerialNumber


        /// <summary>
        /// Children that ask for their parent analyzer end here, because the analyzer is the top of
        /// its own tree.
        /// </summary>
        public override GcAnalyzer ParentAnalyzer
        {
            get { return this; }
        }

        /// <summary>
        /// Read-only view of _implementation. BaseSave passes it into the criteria for the refetch
        /// after a save, so the new instance uses the same accessor assembly.
        /// </summary>
        public string Implementation
        {
            get { return _implementation; }
        }

        #region Name

        /// <summary>
        /// Name has no setter and is written only by LoadProperty in DataPortal_Fetch, where a
        /// blank name from the accessor is stored as a question mark. The 32-character limit added
        /// in AddBusinessRules is registered against this property.
        /// </summary>
        private static readonly PropertyInfo<string> nameProperty = RegisterProperty<string>(o => o.Name);
        public string Name
        {
            get { return GetProperty(nameProperty); }
        }



        public string UiName
        {
            get
            {
                string uiName = Name;

                // For a loopback address the display name comes from the database load file in the
                // system control state, not from Name. A blank setting leaves Name unchanged.
                if (System.Net.IPAddress.IsLoopback(IpAddress))
                {
                    //  virtual analyzer so read file name from settings and append it ...
                    string databaseLoadFile = SystemSettings.SystemControlState.DatabaseLoadFile;

                    if (!string.IsNullOrWhiteSpace(databaseLoadFile))
                    {
                        FileInfo f = new FileInfo(databaseLoadFile);

                        // Only an existing file is expanded to its absolute path. A missing file
                        // keeps the setting text exactly as stored before it is handed to the name
                        // helper.
                        if (f.Exists)
                        {
                            databaseLoadFile = f.FullName;
                        }

                        uiName = VirtualAnalyzerNameHelper.BuildVirtualAnalyzerName(databaseLoadFile);
                    }

                }

                return uiName;
            }
        }

        /// <summary>
        /// This method is used for debug purpose only.
        /// This methode build a unique name for this object.
        /// We use a static counter to get a unique number for each instance
        /// The name and this counter are used for identification in the debugger
        /// </summary>
        [NonSerialized]
        private int? _uid = null;
        [NonSerialized]
        private string _debugName;

        /// <summary>
        /// Shared by all instances. Each instance draws one value from it the first time
        /// getDebugName runs for that instance.
        /// </summary>
        static int _uidCount = 0;

        /// <summary>
        /// Assigns the instance number once, on the first call, which is normally made by the
        /// private constructor. The text is rebuilt from the given name on every call. Example: the
        /// third instance numbered, named Oven, yields "Oven [3]". Because _uid is NonSerialized, a
        /// deserialized copy starts with null and takes a fresh number on its next call.
        /// </summary>
        private string getDebugName(String name)
        {
            if (!_uid.HasValue)
            {
                _uidCount++;
                _uid = _uidCount;
            }

            _debugName = name + " [" + _uid + "]";
            return _debugName;
        }
        #endregion Name

        #region ApplicationId

        /// <summary>
        /// 
        /// Requirement:  CCUI-4.14.1
        /// 
        /// Analyzer Identification
        /// 
        /// Typically the SerialNumber and Name are used as basic analyzer identification.
        /// 
        /// From the factory, each analyzer is set with a unique S/N.
        /// 
        /// However, as pure SW analyzers have no SN, and so this is replaced by our
        /// Logical ID (Arachne ID) found in the System Settings table.
        ///  
        /// The S/N or Logical ID is used atomically by the underlying business library.
        /// 
        /// Nearly all client commands are associated with a SerialNumber parameter.
        /// 
        /// </summary>
        public int? Id
        {
            get
            {
                // The value comes from the logical id in the system control settings, so the first
                // read also loads the system settings. A null setting passes through unchanged as
                // a null Id.
                return SystemSettings.SystemControlSettings.LogicalId;
            }
        }
        #endregion ApplicationId

        #region Type
        private static readonly PropertyInfo<NetworkAnalyzerType> typeProperty = RegisterProperty<NetworkAnalyzerType>(o => o.Type);
        /// <summary>
        /// The type is loaded from the accessor result in DataPortal_Fetch. The public setter goes
        /// through SetProperty, which in CSLA marks the object changed, so a new value makes
        /// IsSelfDirty true and DataPortal_Update then sends the object itself to UpdateObject.
        /// </summary>
        public NetworkAnalyzerType Type { get => GetProperty(typeProperty); set => SetProperty(typeProperty, value); }
        #endregion Type

        #region IpAddress
        private static readonly PropertyInfo<IPAddress> ipAddressProperty = RegisterProperty<IPAddress>(o => o.IpAddress);
        /// <summary>
        /// The address is loaded from the accessor result, not from the criteria; GetGcAnalyzer
        /// passes a null address. UiName, IsLoopback and IdentificationTag all read it.
        /// </summary>
        public IPAddress IpAddress { get => GetProperty(ipAddressProperty); set => SetProperty(ipAddressProperty, value); }
        #endregion IpAddress



        #region ApplicationInfoList

        private static readonly PropertyInfo<GcApplicationInfoList> applicationInfoListProperty = RegisterProperty<GcApplicationInfoList>(o => o.ApplicationInfoList);

        /// <summary>
        /// This list has no lazy branch because every successful DataPortal_Fetch loads it.
        /// Release, IsHoldNeededForSave and IsRefreshRequired iterate it, and it is both saved in
        /// DataPortal_Update and released directly in Release.
        /// </summary>
        public GcApplicationInfoList ApplicationInfoList
        {
            get
            {
                return GetProperty(applicationInfoListProperty);
            }
        }

        #endregion ApplicationInfoList

        #region AlarmInfoList

        private static readonly PropertyInfo<GcAlarmInfoList> alarmInfoListProperty = RegisterProperty<GcAlarmInfoList>(o => o.AlarmInfoList);

        public GcAlarmInfoList AlarmInfoList
        {
            get
            {
                // This is the lazy-load pattern used by most lists here. FieldExists is false only
                // until the first LoadProperty for this field, so the loader runs once per
                // instance. LoadProperty stores the value without marking the object changed. If
                // the loader returns null, the field still counts as existing and later reads
                // return null.
                if ( !FieldManager.FieldExists( alarmInfoListProperty ) )
                {
                    LoadProperty( alarmInfoListProperty, GcAlarmInfoList.GetByAnalyzer( this ) );
                }
                return GetProperty( alarmInfoListProperty );
            }
        }
        private static readonly PropertyInfo<GcTextAlarmValueList> alarmTextProperty = RegisterProperty<GcTextAlarmValueList>(o => o.AlarmText);

        /// <summary>
        /// Unlike the other lazy lists, this loader takes no analyzer argument. The list is neither
        /// saved in DataPortal_Update nor released in Release.
        /// </summary>
        public GcTextAlarmValueList AlarmText
        {
            get
            {
                if (!FieldManager.FieldExists(alarmTextProperty))
                {
                    LoadProperty(alarmTextProperty, GcTextAlarmValueList.GetTextAlarmValueList());
                }
                return GetProperty(alarmTextProperty);
            }
            set
            {
                SetProperty(alarmTextProperty, value);
            }
        }


        #endregion AlarmInfoList

        #region SystemHardware

        private static readonly PropertyInfo<GcSystemHardware> systemHardwareProperty = RegisterProperty<GcSystemHardware>(o => o.SystemHardware);

        /// <summary>
        /// The hardware object is created in DataPortal_Fetch rather than lazily. It is the first
        /// child written back in DataPortal_Update.
        /// </summary>
        public GcSystemHardware SystemHardware
        {
            get
            {
                return GetProperty(systemHardwareProperty);
            }
        }

        #endregion SystemHardware

        #region ModbusMap

        private static readonly PropertyInfo<GcModbusMap> modbusMapProperty = RegisterProperty<GcModbusMap>(o => o.ModbusMap);

        /// <summary>
        /// Uses the same once-per-instance lazy load. The map is saved last among the children in
        /// DataPortal_Update, while its item state list below is only released, never saved.
        /// </summary>
        public GcModbusMap ModbusMap
        {
            get
            {
                if ( !FieldManager.FieldExists( modbusMapProperty ) )
                {
                    LoadProperty( modbusMapProperty, GcModbusMap.GetModbusMap( this ) );
                }
                return GetProperty( modbusMapProperty );
            }
            set
            {
                SetProperty(modbusMapProperty, value);
            }
        }

        private static readonly PropertyInfo<GcModbusMapItemStateList> modbusmapitemStateListProperty =
            RegisterProperty<GcModbusMapItemStateList>(o => o.ModbusMapItemStateList);

        public GcModbusMapItemStateList ModbusMapItemStateList
        {
            get
            {
                if ( !FieldManager.FieldExists( modbusmapitemStateListProperty ) )
                {
                    LoadProperty( modbusmapitemStateListProperty, GcModbusMapItemStateList.GetGcModbusMapItemStateList( this ) );
                }

                GcModbusMapItemStateList list = GetProperty( modbusmapitemStateListProperty );

                // Are the lists fetched?
                if ( list == null )
                {
                    // A null loader result leaves the field marked as existing, so the lazy check
                    // alone would keep returning null. This branch calls the loader again on every
                    // read until it returns a list. Example: if the first read loads null, the
                    // loader runs twice in that read, and each later read that still finds null
                    // runs it once more.
                    list = GcModbusMapItemStateList.GetGcModbusMapItemStateList( this );
                    LoadProperty( modbusmapitemStateListProperty, list );
                }

                return list;
            }
        }


        #endregion ModbusMap

        #region UniqueDeviceId
        private static readonly PropertyInfo<String> UniqueDeviceIdProperty = RegisterProperty<string>(o => o.UniqueDeviceId);
        public string UniqueDeviceId { get { return GetProperty(UniqueDeviceIdProperty); } }
        #endregion UniqueDeviceId

        #region AnalyzerReferences

        private static readonly PropertyInfo<GcAnalyzerReferenceList> analyzerReferencesProperty = RegisterProperty<GcAnalyzerReferenceList>(o => o.AnalyzerReferences);

        public GcAnalyzerReferenceList AnalyzerReferences
        {
            get
            {
                if ( !FieldManager.FieldExists( analyzerReferencesProperty ) )
                {
                    // Uses the same load-then-retry-on-null pattern as ModbusMapItemStateList.
                    // This list is neither saved nor released in this class.
                    LoadProperty( analyzerReferencesProperty, GcAnalyzerReferenceList.GetGcAnalyzerReferenceList( this ) );
                }

                GcAnalyzerReferenceList list = GetProperty( analyzerReferencesProperty );

                // Are the lists fetched?
                if ( list == null )
                {
                    list = GcAnalyzerReferenceList.GetGcAnalyzerReferenceList( this );
                    LoadProperty( analyzerReferencesProperty, list );
                }

                return list;
            }
        }

        #endregion AnalyzerReferences

        #region NetworkSettings
        private static readonly PropertyInfo<GcNetworkSettings> networkSettingsProperty = RegisterProperty<GcNetworkSettings>(o => o.NetworkSettings);
        public GcNetworkSettings NetworkSettings
        {
            get
            {
                if ( !FieldManager.FieldExists( networkSettingsProperty ) )
                {
                    // The settings object is built from this analyzer on first read. It is saved
                    // in DataPortal_Update after the remote analyzer list.
                    LoadProperty( networkSettingsProperty, GcNetworkSettings.BuildNetworkSettings( this ) );
                }
                return GetProperty(networkSettingsProperty);
            }
            set
            {
                SetProperty(networkSettingsProperty, value);
            }
        }
        #endregion NetworkSettings

        #region RemoteAnalyzerList
        private static readonly PropertyInfo<GcRemoteAnalyzerList> remoteAnalyzerListProperty = RegisterProperty<GcRemoteAnalyzerList>(o => o.RemoteAnalyzerList);
        public GcRemoteAnalyzerList RemoteAnalyzerList
        {
            get
            {
                if ( !FieldManager.FieldExists( remoteAnalyzerListProperty ) )
                {
                    // Loaded once per instance. It is written back in DataPortal_Update between
                    // the serial settings and the network settings.
                    LoadProperty( remoteAnalyzerListProperty, GcRemoteAnalyzerList.GetGcRemoteAnalyzerList( this ) );
                }
                return GetProperty(remoteAnalyzerListProperty);
            }
            set
            {
                SetProperty(remoteAnalyzerListProperty, value);
            }
        }
        #endregion RemoteAnalyzerList

        #region SerialInterfaces
        private static readonly PropertyInfo<GcSerialSettingList> serialSettingsProperty = RegisterProperty<GcSerialSettingList>(o => o.SerialSettings);


        public GcSerialSettingList SerialSettings
        {
            get
            {
                if (!FieldManager.FieldExists(serialSettingsProperty))
                {
                    // Any exception from the loader is swallowed and null is stored. The field
                    // then exists, so later reads return null without trying again, and callers
                    // must expect a null list here.
                    try
                    {
                        LoadProperty(serialSettingsProperty, GcSerialSettingList.GetSerialInterfaceList(this));
                    }
                    catch (Exception)
                    {
                        LoadProperty(serialSettingsProperty, (GcSerialSettingList)null);
                    }

                }
                return GetProperty(serialSettingsProperty);
            }
            set
            {
                SetProperty(serialSettingsProperty, value);
            }
        }


        #endregion SerialInterfaces

        #region AdvancedDataHiwaySettings
        private static readonly PropertyInfo<GcAdhSettings> advanceDataHiwaySettingsProperty = RegisterProperty<GcAdhSettings>(o => o.AdvanceDataHiwaySettings);

        public GcAdhSettings AdvanceDataHiwaySettings
        {
            get
            {
                if (!FieldManager.FieldExists(advanceDataHiwaySettingsProperty))
                {
                    // Loaded once per instance and saved in DataPortal_Update after the network
                    // settings.
                    LoadProperty(advanceDataHiwaySettingsProperty, GcAdhSettings.GetAdhSettings(this));
                }
                return GetProperty(advanceDataHiwaySettingsProperty);
            }
            set
            {
                SetProperty(advanceDataHiwaySettingsProperty, value);
            }
        }

        #endregion AdvancedDataHiwaySettings

        #region HostSettingList
        private static readonly PropertyInfo<GcHostSettingList> hostSettingListProperty = RegisterProperty<GcHostSettingList>(o => o.HostSettingList);
        public GcHostSettingList HostSettingList
        {
            get
            {
                if ( !FieldManager.FieldExists( hostSettingListProperty ) )
                {
                    // Loaded once per instance and saved in DataPortal_Update before the printer
                    // settings.
                    LoadProperty( hostSettingListProperty, GcHostSettingList.GetGcHostSettingList( this ) );
                }
                return GetProperty(hostSettingListProperty);
            }
            set
            {
                SetProperty(hostSettingListProperty, value);
            }
        }
        #endregion HostSettingList

        #region PrinterSettings
 
        private static readonly PropertyInfo<GcPrinterSettingList> printerSettingsProperty = RegisterProperty<GcPrinterSettingList>(o => o.PrinterSettings);
       
        public GcPrinterSettingList PrinterSettings
        {
            get
            {
                if ( !FieldManager.FieldExists( printerSettingsProperty ) )
                {
                    // Loaded once per instance. It is the last of the interface settings saved
                    // before the application info list in DataPortal_Update.
                    LoadProperty( printerSettingsProperty, GcPrinterSettingList.GetPrinterSettings( this ) );
                }
                return GetProperty(printerSettingsProperty);
            }
            set
            {
                SetProperty( printerSettingsProperty, value );
            }
        }
        #endregion PrinterSettings

        #region OpcEnabled
        /// <summary>
        /// Loaded from the accessor result in DataPortal_Fetch, only after authorization has
        /// passed. The setter marks the object changed, so saving sends it through UpdateObject.
        /// </summary>
        private static readonly PropertyInfo<bool> opcEnabledProperty = RegisterProperty<bool>(o => o.OpcEnabled);
        [GcTestProp("0.000", "9.000")]
        public bool OpcEnabled { get => GetProperty(opcEnabledProperty); set => SetProperty(opcEnabledProperty, value); }
        #endregion OpcEnabled

        #region OpcStateList
        private static readonly PropertyInfo<GcOpcStateList> opcStateListProperty = RegisterProperty<GcOpcStateList>(o => o.OpcStateList);

        public GcOpcStateList OpcStateList
        {
            get
            {
                if ( !FieldManager.FieldExists( opcStateListProperty ) )
                {
                    // Same load-then-retry-on-null pattern as the other state lists. Unlike them
                    // this one also has a setter, and it is released in Release rather than saved.
                    LoadProperty( opcStateListProperty, GcOpcStateList.GetOpcStateList( this ) );
                }

                GcOpcStateList list = GetProperty( opcStateListProperty );
                if ( list == null )
                {
                    list = GcOpcStateList.GetOpcStateList( this );
                    LoadProperty( opcStateListProperty, list );
                }

                return list;
            }
            set
            {
                SetProperty( opcStateListProperty, value );
            }
        }
        #endregion

        #region SneController
        private static readonly PropertyInfo<GcSneControllerList> sneControllerListProperty = RegisterProperty<GcSneControllerList>(o => o.SneControllerList);

        public GcSneControllerList SneControllerList
        {
            get
            {
                if ( !FieldManager.FieldExists( sneControllerListProperty ) )
                {
                    // Loaded once per instance and saved in DataPortal_Update right after the
                    // application info list.
                    LoadProperty( sneControllerListProperty, GcSneControllerList.GetSneController( this ) );
                }
                return GetProperty(sneControllerListProperty);
            }
            set
            {
                SetProperty(sneControllerListProperty, value);
            }
        }
        #endregion SneController

        #region SnePicList
        /// <summary>
        /// The PIC list is released in Release and is not part of DataPortal_Update, unlike the
        /// controller list above, which is saved.
        /// </summary>
        private static readonly PropertyInfo<GcSnePicList> snePicListProperty = RegisterProperty<GcSnePicList>(o => o.SnePicList);
        public GcSnePicList SnePicList
        {
            get
            {
                if ( !FieldManager.FieldExists( snePicListProperty ) )
                {
                    LoadProperty( snePicListProperty, GcSnePicList.GetSnePic( this ) );
                }
                return GetProperty(snePicListProperty);
            }
            set { SetProperty( snePicListProperty, value ); }
        }
        #endregion SnePicList


        #region ProgramList
        private static readonly PropertyInfo<GcProgramList> programListProperty = RegisterProperty<GcProgramList>( o => o.ProgramList );

        public GcProgramList ProgramList
        {
            get
            {
                if ( !FieldManager.FieldExists( programListProperty ) )
                {
                    // Loaded once per instance. DataPortal_Update saves the program list, then the
                    // schedule list, then the parameter list, in that order.
                    LoadProperty( programListProperty, GcProgramList.GetProgram( this ) );
                }
                return GetProperty(programListProperty);
            }

            set
            {
                SetProperty( programListProperty, value );
            }
        }
        #endregion ProgramList

        #region ProgramStatesList
        private static readonly PropertyInfo<GcProgramStateList> programStateListProperty = RegisterProperty<GcProgramStateList>( o => o.ProgramStateList );


        public GcProgramStateList ProgramStateList
        {
            get
            {
                if ( !FieldManager.FieldExists( programStateListProperty ) )
                {
                    // Same load-then-retry-on-null pattern. The program state list has no setter
                    // and is only released, never saved.
                    LoadProperty( programStateListProperty, GcProgramStateList.GetProgramStateList( this ) );
                }

                GcProgramStateList list = GetProperty( programStateListProperty );
                if ( list == null )
                {
                    list = GcProgramStateList.GetProgramStateList( this );
                    LoadProperty( programStateListProperty, list );
                }

                return list;
            }
        }
        #endregion ProgramStatesList

        #region ProgramScheduleList
        private static readonly PropertyInfo<GcProgramScheduleList> programScheduleListProperty = RegisterProperty<GcProgramScheduleList>( o => o.ProgramScheduleList );
        public GcProgramScheduleList ProgramScheduleList
        {
            get
            {
                if ( !FieldManager.FieldExists( programScheduleListProperty ) )
                {
                    LoadProperty( programScheduleListProperty, GcProgramScheduleList.GetProgramSchedule( this ) );
                }
                return GetProperty(programScheduleListProperty);
            }
            set
            {
                SetProperty( programScheduleListProperty, value );
            }
        }
        #endregion ProgramScheduleList

        #region ProgramParameterList
        private static readonly PropertyInfo<GcProgramParameterList> programParameterListProperty = RegisterProperty<GcProgramParameterList>( o => o.ProgramParameterList );

        public GcProgramParameterList ProgramParameterList
        {
            get
            {
                if ( !FieldManager.FieldExists( programParameterListProperty ) )
                {
                    LoadProperty( programParameterListProperty, GcProgramParameterList.GetProgramParameter( this ) );
                }
                return GetProperty(programParameterListProperty);
            }
            set
            {
                SetProperty( programParameterListProperty, value );
            }
        }

        #endregion ProgramParameterList

        #region SystemSettings
        /// <summary>
        /// These settings back SerialNumber, Id and UiName. Release calls SystemSettings.Release
        /// through the property, which loads the settings first if they were never read.
        /// </summary>
        private static readonly PropertyInfo<GcSystemSettings> systemSettinsgProperty = RegisterProperty<GcSystemSettings>(o => o.SystemSettings);
        public GcSystemSettings SystemSettings
        {
            get
            {
                if ( !FieldManager.FieldExists( systemSettinsgProperty ) )
                {
                    LoadProperty( systemSettinsgProperty, GcSystemSettings.GetSystemSettings( this ) );
                }
                return GetProperty(systemSettinsgProperty);
            }

            set { SetProperty( systemSettinsgProperty, value ); }
        }
        #endregion SystemSettings

        #region ExternalResultList
        private static readonly PropertyInfo<GcExternalResultList> externalResultListProperty = RegisterProperty<GcExternalResultList>( o => o.ExternalResultList );

        public GcExternalResultList ExternalResultList
        {
            get
            {
                if ( !FieldManager.FieldExists( externalResultListProperty ) )
                {
                    // Loaded once per instance and saved in DataPortal_Update. The matching state
                    // list below is only released.
                    LoadProperty( externalResultListProperty, GcExternalResultList.GetGcExternalResultList( this ) );
                }
                return GetProperty(externalResultListProperty);
            }

            set
            {
                SetProperty( externalResultListProperty, value );
            }
        }
        #endregion ExternalResultList

        #region ExternalResultStateList
        private static readonly PropertyInfo<GcExternalResultStateList> externalResultStateListProperty = RegisterProperty<GcExternalResultStateList>( o => o.ExternalResultStateList );

        public GcExternalResultStateList ExternalResultStateList
        {
            get
            {
                if ( !FieldManager.FieldExists( externalResultStateListProperty ) )
                {
                    // Same load-then-retry-on-null pattern. This state list is released in Release
                    // and not saved.
                    LoadProperty( externalResultStateListProperty, GcExternalResultStateList.GetGcExternalResultStateList( this ) );
                }

                GcExternalResultStateList list = GetProperty( externalResultStateListProperty );
                if ( list == null )
                {
                    list = GcExternalResultStateList.GetGcExternalResultStateList( this );
                    LoadProperty( externalResultStateListProperty, list );
                }

                return list;
            }
        }
        #endregion ExternalResultStateList

        #region DetectorStates Property
        private static readonly PropertyInfo<GcDetectorStateList> detectorStatesProperty =
            RegisterProperty<GcDetectorStateList>(o => o.DetectorStates);

        /// <summary>
        /// Private, and in this class read only by GetDetectorState, so the list is loaded the
        /// first time any detector state is requested.
        /// </summary>
        private GcDetectorStateList DetectorStates
        {
            get
            {
                if ( !FieldManager.FieldExists( detectorStatesProperty ) )
                {
                    LoadProperty( detectorStatesProperty, GcDetectorStateList.GetGcDetectorStateList( this ) );
                }

                GcDetectorStateList list = GetProperty( detectorStatesProperty );
                if ( list == null )
                {
                    list = GcDetectorStateList.GetGcDetectorStateList( this );
                    LoadProperty( detectorStatesProperty, list );
                }

                return list;
            }
        }
        /// <summary>
        /// Search the state of the detector identified by applicationId an GC-Id within the analyzer data object.
        /// </summary>
        /// <param name="applicationId"></param>
        /// <param name="DetectorId"></param>
        /// <returns></returns>
        internal GcDetectorState GetDetectorState(int applicationId, int DetectorId)
        {
            // Searches linearly for the first entry matching both the element id and the
            // application id, and returns null when none matches. Example: id 2 in application 1
            // and id 2 in application 3 are different entries, so the arguments (3, 2) return only
            // the second.
            return DetectorStates.FirstOrDefault(p => p.Id == DetectorId && p.ApplicationId == applicationId);
        }
        #endregion DetectorStates Property

        #region PressureControllerStates Property
        private static readonly PropertyInfo<GcPressureControllerStateList> pressureControllerStatesProperty =
            RegisterProperty<GcPressureControllerStateList>(o => o.PressureControllerStates);

        private GcPressureControllerStateList PressureControllerStates
        {
            get
            {
                if ( !FieldManager.FieldExists( pressureControllerStatesProperty ) )
                {
                    LoadProperty( pressureControllerStatesProperty, GcPressureControllerStateList.GetGcPressureControllerStateList( this ) );
                }

                GcPressureControllerStateList list = GetProperty( pressureControllerStatesProperty );
                if ( list == null )
                {
                    list = GcPressureControllerStateList.GetGcPressureControllerStateList( this );
                    LoadProperty( pressureControllerStatesProperty, list );
                }

                return list;
            }
        }

        /// <summary>
        /// Search the state of the PressureController identified by applicationId an GC-Id within the analyzer data object.
        /// </summary>
        /// <param name="applicationId"></param>
        /// <param name="PressureControllerId"></param>
        /// <returns></returns>
        internal GcPressureControllerState GetPressureControllerState(int applicationId, int PressureControllerId)
        {
            // Same two-key first-match search as GetDetectorState, over the pressure controller
            // states. It returns null when no entry has both ids.
            return PressureControllerStates.FirstOrDefault(p => p.Id == PressureControllerId && p.ApplicationId == applicationId);
        }
        #endregion PressureControllerStates Property


        #region TemperatureControllerStates Property
        private static readonly PropertyInfo<GcTemperatureControllerStateList> temperatureControllerStatesProperty =
            RegisterProperty<GcTemperatureControllerStateList>(o => o.TemperatureControllerStates);

        private GcTemperatureControllerStateList TemperatureControllerStates
        {
            get
            {
                if ( !FieldManager.FieldExists( temperatureControllerStatesProperty ) )
                {
                    LoadProperty( temperatureControllerStatesProperty, GcTemperatureControllerStateList.GetGcTemperatureControllerStateList( this ) );
                }

                GcTemperatureControllerStateList list = GetProperty( temperatureControllerStatesProperty );
                if ( list == null )
                {
                    list = GcTemperatureControllerStateList.GetGcTemperatureControllerStateList( this );
                    LoadProperty( temperatureControllerStatesProperty, list );
                }

                return list;
            }
        }

        /// <summary>
        /// Search the state of the TemperatureController identified by applicationId an GC-Id within the analyzer data object.
        /// </summary>
        /// <param name="applicationId"></param>
        /// <param name="TemperatureControllerId"></param>
        /// <returns></returns>
        internal GcTemperatureControllerState GetTemperatureControllerState(int applicationId, int TemperatureControllerId)
        {
            // Same two-key first-match search, over the temperature controller states. The first
            // call loads the list through the private property.
            return TemperatureControllerStates.FirstOrDefault(p => p.Id == TemperatureControllerId && p.ApplicationId == applicationId);
        }
        #endregion TemperatureControllerStates Property


        #region DigitalInputStates Property
        private static readonly PropertyInfo<GcDigitalInputStateList> digitalInputStatesProperty =
            RegisterProperty<GcDigitalInputStateList>(o => o.DigitalInputStates);

        private GcDigitalInputStateList DigitalInputStates
        {
            get
            {
                if ( !FieldManager.FieldExists( digitalInputStatesProperty ) )
                {
                    LoadProperty( digitalInputStatesProperty, GcDigitalInputStateList.GetGcDigitalInputStateList( this ) );
                }

                GcDigitalInputStateList list = GetProperty( digitalInputStatesProperty );
                if ( list == null )
                {
                    list = GcDigitalInputStateList.GetGcDigitalInputStateList( this );
                    LoadProperty( digitalInputStatesProperty, list );
                }

                return list;
            }
        }

        /// <summary>
        /// Search the state of the DigitalInput identified by applicationId an GC-Id within the analyzer data object.
        /// </summary>
        /// <param name="applicationId"></param>
        /// <param name="DigitalInputId"></param>
        /// <returns></returns>
        internal GcDigitalInputState GetDigitalInputState(int applicationId, int DigitalInputId)
        {
            // Same two-key first-match search, over the digital input states. It returns null when
            // no entry matches.
            return DigitalInputStates.FirstOrDefault(p => p.Id == DigitalInputId && p.ApplicationId == applicationId);
        }

        #endregion DigitalInputStates Property

        #region DigitalOutputStates Property

        private static readonly PropertyInfo<GcDigitalOutputStateList> digitalOutputStatesProperty =
            RegisterProperty<GcDigitalOutputStateList>(o => o.DigitalOutputStates);

        private GcDigitalOutputStateList DigitalOutputStates
        {
            get
            {
                if ( !FieldManager.FieldExists( digitalOutputStatesProperty ) )
                {
                    LoadProperty( digitalOutputStatesProperty, GcDigitalOutputStateList.GetGcDigitalOutputStateList( this ) );
                }

                GcDigitalOutputStateList list = GetProperty( digitalOutputStatesProperty );
                if ( list == null )
                {
                    list = GcDigitalOutputStateList.GetGcDigitalOutputStateList( this );
                    LoadProperty( digitalOutputStatesProperty, list );
                }

                return list;
            }
        }

        /// <summary>
        /// Search the state of the DigitalOutput identified by applicationId an GC-Id within the analyzer data object.
        /// </summary>
        /// <param name="applicationId"></param>
        /// <param name="digitalOutputId"></param>
        /// <returns></returns>
        internal GcDigitalOutputState GetDigitalOutputState(int applicationId, int digitalOutputId)
        {
            // Same two-key first-match search, over the digital output states. It returns null
            // when no entry matches.
            return DigitalOutputStates.FirstOrDefault(p => p.Id == digitalOutputId && p.ApplicationId == applicationId);
        }

        #endregion DigitalOutputStates Property

        #region AnalogInputStates Property

        private static readonly PropertyInfo<GcAnalogInputStateList> analogInputStatesProperty =
            RegisterProperty<GcAnalogInputStateList>(o => o.AnalogInputStates);

        private GcAnalogInputStateList AnalogInputStates
        {
            get
            {
                if ( !FieldManager.FieldExists( analogInputStatesProperty ) )
                {
                    LoadProperty( analogInputStatesProperty, GcAnalogInputStateList.GetGcAnalogInputStateList( this ) );
                }

                GcAnalogInputStateList list = GetProperty( analogInputStatesProperty );
                if ( list == null )
                {
                    list = GcAnalogInputStateList.GetGcAnalogInputStateList( this );
                    LoadProperty( analogInputStatesProperty, list );
                }

                return list;
            }
        }

        /// <summary>
        /// Search the state of the AnalogInput identified by applicationId an GC-Id within the analyzer data object.
        /// </summary>
        /// <param name="applicationId"></param>
        /// <param name="AnalogInputId"></param>
        /// <returns></returns>
        internal GcAnalogInputState GetAnalogInputState(int applicationId, int AnalogInputId)
        {
            // Same two-key first-match search, over the analog input states. It returns null when
            // no entry matches.
            return AnalogInputStates.FirstOrDefault(p => p.Id == AnalogInputId && p.ApplicationId == applicationId);
        }

        #endregion AnalogInputStates Property

        #region AnalogOutputStates Property

        private static readonly PropertyInfo<GcAnalogOutputStateList> analogOutputStatesProperty = 
            RegisterProperty<GcAnalogOutputStateList>(o => o.AnalogOutputStates);

        private GcAnalogOutputStateList AnalogOutputStates
        {
            get
            {
                if ( !FieldManager.FieldExists( analogOutputStatesProperty ) )
                {
                    LoadProperty( analogOutputStatesProperty, GcAnalogOutputStateList.GetGcAnalogOutputStateList( this ) );
                }

                GcAnalogOutputStateList list = GetProperty( analogOutputStatesProperty );
                if ( list == null )
                {
                    list = GcAnalogOutputStateList.GetGcAnalogOutputStateList( this );
                    LoadProperty( analogOutputStatesProperty, list );
                }

                return list;
            }
        }

        /// <summary>
        /// Search the state of the AnalogOutput identified by applicationId an GC-Id within the analyzer data object.
        /// </summary>
        /// <param name="applicationId"></param>
        /// <param name="AnalogOutputId"></param>
        /// <returns></returns>
        internal GcAnalogOutputState GetAnalogOutputState(int applicationId, int AnalogOutputId)
        {
            // Same two-key first-match search, over the analog output states. It returns null when
            // no entry matches.
            return AnalogOutputStates.FirstOrDefault(p => p.Id == AnalogOutputId && p.ApplicationId == applicationId);
        }

        #endregion AnalogOutputStates Property

        #region StatMonConfigList
        private static readonly PropertyInfo<GcStatMonConfigList> statMonConfigListProperty = RegisterProperty<GcStatMonConfigList>(o => o.StatMonConfigList);
        public GcStatMonConfigList StatMonConfigList
        {
            get
            {
                if ( !FieldManager.FieldExists( statMonConfigListProperty ) )
                {
                    // Loaded once per instance. DataPortal_Update saves it, followed by the rule
                    // list.
                    LoadProperty( statMonConfigListProperty, GcStatMonConfigList.GetStatMonConfig( this ) );
                }
                return GetProperty(statMonConfigListProperty);
            }

            set
            {
                SetProperty( statMonConfigListProperty, value );
            }
        }
        #endregion StatMonConfigList

        #region StatMonStateList
        private static readonly PropertyInfo<GcStatMonStateList> statMonStateListProperty = RegisterProperty<GcStatMonStateList>(o => o.StatMonStateList);


        public GcStatMonStateList StatMonStateList
        {
            get
            {
                if ( !FieldManager.FieldExists (statMonStateListProperty) )
                {
                    // Loaded once per instance without the null retry that the other state lists
                    // use. It is released in Release, not saved.
                    LoadProperty( statMonStateListProperty, GcStatMonStateList.GetStatMonState( this ) );
                }
                return GetProperty(statMonStateListProperty);
            }
            set
            {
                SetProperty( statMonStateListProperty, value );
            }
        }
        #endregion StatMonStateList

        #region StatmonRuleList
        private static readonly PropertyInfo<GcStatmonRuleList> statmonRuleListProperty = RegisterProperty<GcStatmonRuleList>(o => o.StatmonRuleList);

        public GcStatmonRuleList StatmonRuleList
        {
            get
            {
                if ( !FieldManager.FieldExists( statmonRuleListProperty ) )
                {
                    // Loaded once per instance and saved in DataPortal_Update right after the
                    // configuration list.
                    LoadProperty( statmonRuleListProperty, GcStatmonRuleList.GetStatmonRule( this ) );
                }
                return GetProperty(statmonRuleListProperty);
            }
            set
            {
                SetProperty( statmonRuleListProperty, value );
            }
        }
        #endregion StatmonRuleList

        #region Capabilities

        private static readonly PropertyInfo<GcAnalyzerCapabilities> capabilitiesProperty = RegisterProperty<GcAnalyzerCapabilities>(o => o.Capabilities);

        public GcAnalyzerCapabilities Capabilities
        {
            get
            {
                // The capabilities are built in DataPortal_Fetch from this analyzer rather than
                // lazily. The setter marks the object changed, but the capabilities are not in the
                // child update list.
                return GetProperty(capabilitiesProperty);
            }
            set
            {
                SetProperty(capabilitiesProperty, value);
            }
        }

        #endregion Capabilities
        #region StreamStates
        /// <summary>
        /// Registered with an explicitly built PropertyInfo instead of a lambda. Its first argument
        /// gives the registered name, and the second gives the friendly name.
        /// </summary>
        private static readonly PropertyInfo<GcStreamStateList> streamStatesProperty = RegisterProperty<GcStreamStateList>( new PropertyInfo<GcStreamStateList>( "StreamStates", "StreamStates" ) );

        private GcStreamStateList StreamStates
        {
            get
            {
                if ( !FieldManager.FieldExists(streamStatesProperty))
                {
                    LoadProperty(streamStatesProperty, GcStreamStateList.GetGcStreamStateList(this));
                }

                GcStreamStateList list = GetProperty(streamStatesProperty);

                // Are the lists fetched?
                if ( list == null )
                {
                    list = GcStreamStateList.GetGcStreamStateList(this);
                    LoadProperty(streamStatesProperty, list);
                }

                return list;
            }
        }

        internal GcStreamState GetStreamState(int applicationId, int streamId)
        {
            // The lookup by application id and stream id is done by the list's own method, not by
            // a LINQ search here. The first call loads the list.
            return StreamStates.GetByAppAndId(applicationId, streamId);
        }

        #endregion StreamStates

        #region StreamMethodStates
        private static readonly PropertyInfo<GcStreamMethodStateList> streamMethodStatesProperty = RegisterProperty<GcStreamMethodStateList>(o => o.StreamMethodStates);

        private GcStreamMethodStateList StreamMethodStates
        {
            get
            {
                if ( !FieldManager.FieldExists( streamMethodStatesProperty ) )
                {
                    LoadProperty( streamMethodStatesProperty, GcStreamMethodStateList.GetGcStreamMethodStateList( this ) );
                }

                GcStreamMethodStateList list = GetProperty( streamMethodStatesProperty );

                // Are the lists fetched?
                if ( list == null )
                {
                    list = GcStreamMethodStateList.GetGcStreamMethodStateList( this );
                    LoadProperty( streamMethodStatesProperty, list );
                }

                return list;
            }
        }

        internal GcStreamMethodState GetStreamMethodState(int applicationId, int streamId, int methodId)
        {
            // Delegates a three-key lookup, by application, stream and method id, to the list. The
            // first call loads the list.
            return StreamMethodStates.GetByIds(applicationId, streamId, methodId);
        }

        #endregion StreamMethodStates

        #region SequenceEntryStates

        private static readonly PropertyInfo<GcSequenceEntryStateList> sequenceEntryStatesProperty = RegisterProperty<GcSequenceEntryStateList>(o => o.SequenceEntryStates);

        /// <summary>
        /// Internal rather than private, so other model classes in this assembly can read the list
        /// directly. It uses the same retry on null and is released in Release.
        /// </summary>
        internal GcSequenceEntryStateList SequenceEntryStates
        {
            get
            {
                if ( !FieldManager.FieldExists( sequenceEntryStatesProperty ) )
                {
                    LoadProperty( sequenceEntryStatesProperty, GcSequenceEntryStateList.GetGcSequenceEntryStateList( this ) );
                }

                GcSequenceEntryStateList list = GetProperty( sequenceEntryStatesProperty );

                // Are the lists fetched?
                if ( list == null )
                {
                    list = GcSequenceEntryStateList.GetGcSequenceEntryStateList( this );
                    LoadProperty( sequenceEntryStatesProperty, list );
                }

                return list;
            }
        }



        #endregion SequenceEntryStates

        #region ConnectionInfo


        /// <summary>
        /// Stores the connection object in the shared ConnectionList and keeps only the returned
        /// integer id. GetConnection and Dispose use that id, so a serialized copy of this analyzer
        /// carries the id, not the connection object.
        /// </summary>
        private void SetConnection(Object connection)
        {
            _connectionId = ConnectionList.PutConnection(connection);
        }

        /// <summary>
        /// Marked NotUndoable, so CancelEdit in UndoEx does not roll the id back to an earlier
        /// value.
        /// </summary>
        [NotUndoable]
        private int _connectionId;

        [NotUndoable]
        private string _username;

        public string Username
        {
            get
            {
                // Null or empty is normalized to String.Empty on first read and then cached, so
                // this getter never returns null.
                if (string.IsNullOrEmpty(_username))
                {
                    // it's null therefore no connection so return Empty String
                    _username = String.Empty;
                }

                return _username;
            }
        }

        /// <summary>
        /// Kept from the fetch criteria, like the user name, so that BaseSave can build new
        /// criteria for the refetch after a save.
        /// </summary>
        [NotUndoable]
        private string _password;

        public object GetConnection()
        {
            return ConnectionList.GetConnection(_connectionId);
        }

        /// <summary>
        /// Uses the same loopback test as UiName, applied to the address loaded from the accessor.
        /// </summary>
        public bool IsLoopback
        {
            get { return System.Net.IPAddress.IsLoopback(IpAddress); }
        }
        #endregion ConnectionInfo

        #region Conversion para GcAnalyzer-DTO

        /// <summary>
        /// Instances come only through the CSLA data portal, from GetGcAnalyzer and BaseSave.
        /// Construction also draws the debug instance number.
        /// </summary>
        private GcAnalyzer()
        {
            // Prevent caller from using default constructor
            getDebugName(String.Empty);
        }

        /// <summary>
        /// The steps run in order. It creates the accessor named by criteria.Impl and reads the
        /// analyzer, using the passed connection if there is one. Any read failure becomes a
        /// no-connection message. It then requires an allowed role, and only after that loads the
        /// remaining fields. A null read result and a disallowed role both throw
        /// UserMessageException, so every returned object has passed authorization.
        /// </summary>
        protected void DataPortal_Fetch(AnalyzerCriteria criteria)
        {
            this._implementation = criteria.Impl;
            // ---- read from dal ----
            IDtoGcAnalyzerAccessor dtoAccessor = (IDtoGcAnalyzerAccessor)Lookup.CreateObject(typeof(IDtoGcAnalyzerAccessor), this._implementation);
            DtoGcAnalyzerConnectCriteria connectCriteria = new DtoGcAnalyzerConnectCriteria(criteria.Ip, criteria.Username, criteria.Password);
            _username = criteria.Username;
            _password = criteria.Password;

            IDtoGcAnalyzer obj = null;
            try
            {
                // With a caller connection, the accessor receives it before reading and that same
                // object is registered. Without one, the connection is taken from the accessor
                // after the read.
                if (criteria.Connection != null)
                {
                    dtoAccessor.SetConnection(criteria.Connection);
                    obj = dtoAccessor.ReadObject(connectCriteria);
                    // We got a connection and are finished
                    SetConnection(criteria.Connection);
                }
                else
                {
                    obj = dtoAccessor.ReadObject(connectCriteria);

                    // A connection is registered only when the read returned an object and the
                    // accessor reports a non-null connection. Otherwise _connectionId keeps its
                    // default of 0.
                    if (obj != null)
                    {
                        var newConn = dtoAccessor.GetConnection();
                        if (newConn != null)
                        {
                            SetConnection(dtoAccessor.GetConnection());
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception thrown inside the try is wrapped in a UserMessageException. The
                // original exception becomes the inner exception.
                throw new UserMessageException(MessageBuilder.BuildMessage("steMessage_User_NoConnection", "Couldn't establish connection") + " ", exc);
            }

            // set data
            bool authorized = false;
            if (obj != null)
            {
                String name = obj.Name;

                // A blank name from the accessor is replaced by a question mark, so Name and
                // ToString always have visible text.
                if (String.IsNullOrWhiteSpace(name))
                {
                    name = "?";
                }

                LoadProperty(nameProperty, name);
                LoadProperty(ipAddressProperty, obj.IpAddress);

                // SetAuthorizationLevel receives the current principal, this analyzer and the
                // login. Only the four listed roles count as authorized. Any other role throws the
                // insufficient-privileges message before the remaining fields are loaded.
                AuthorizationRoles role = GcIsInRoleProvider.SetAuthorizationLevel(ApplicationContext.User, this, criteria.Username, criteria.Password);
                if (role == AuthorizationRoles.ConfigureRole
                    || role == AuthorizationRoles.MaintainRole
                    || role == AuthorizationRoles.OperateRole
                    || role == AuthorizationRoles.PublicRole)
                {
                    authorized = true;
                }
                else
                {
                    throw new UserMessageException(MessageBuilder.BuildMessage("steMessage_User_InsufficientPriviliges", "Login failed. Insufficient priviliges."));
                }
            }

            // authorized is still false here only when the read returned null, so a missing
            // analyzer is reported as a failed login.
            if (!authorized)
            {
                throw new UserMessageException(MessageBuilder.BuildMessage("steMessage_User_LoginFailed", "Login failed. Invalid login or password. Please try again."));
            }

            // obj is non-null here because every null path threw above. Type and OpcEnabled are
            // loaded before the capabilities, application info and hardware builders run with this
            // analyzer.
            LoadProperty(opcEnabledProperty, obj.OpcEnabled);
            LoadProperty(typeProperty, obj.Type);
            LoadProperty(capabilitiesProperty, GcAnalyzerCapabilities.GetAnalyzerCapabilities(this));
            LoadProperty(applicationInfoListProperty, GcApplicationInfoList.BuildFromAnalyzer(this));
            LoadProperty(systemHardwareProperty, GcSystemHardware.CreateGcSystemHardware(this));
            LoadProperty(UniqueDeviceIdProperty, obj.UniqueDeviceId);


        }

        /// <summary>
        /// Creates a new accessor of the same implementation, gives it the registered connection
        /// and wraps the whole save in one transaction. The analyzer's own fields go first, only
        /// when IsSelfDirty, and then the child lists follow in the fixed order below. An exception
        /// from UpdateObject is logged and rethrown, so CommitTransaction is not reached. State and
        /// alarm lists are not written.
        /// </summary>
        protected override void DataPortal_Update()
        {
            CS3Trace ts = OBJECT.CS3Trace(this);
            IDtoGcAnalyzerAccessor dtoAccessor = (IDtoGcAnalyzerAccessor)Lookup.CreateObject(typeof(IDtoGcAnalyzerAccessor), _implementation);

            // If the lookup yields no accessor, nothing is written and no error is raised.
            if (dtoAccessor != null)
            {
                dtoAccessor.SetConnection(GetConnection());

                StartTransaction(dtoAccessor);

                try
                {
                    if (IsSelfDirty)
                    {
                        dtoAccessor.UpdateObject(this);
                    }
                }
                catch (Exception exc)
                {
                    ts.LogException(exc);
                    throw;
                }

                // The children are handed to the accessor in this order inside the same
                // transaction. Reordering these calls changes the order in which the accessor
                // receives them.
                CheckedUpdateChild(systemHardwareProperty);
                CheckedUpdateChild(serialSettingsProperty);
                CheckedUpdateChild(remoteAnalyzerListProperty);
                CheckedUpdateChild(networkSettingsProperty);
                CheckedUpdateChild(advanceDataHiwaySettingsProperty);
                CheckedUpdateChild(hostSettingListProperty);
                CheckedUpdateChild(printerSettingsProperty);

                CheckedUpdateChild(applicationInfoListProperty);
                CheckedUpdateChild(sneControllerListProperty);
                CheckedUpdateChild(programListProperty);
                CheckedUpdateChild(programScheduleListProperty);
                CheckedUpdateChild(programParameterListProperty);


                CheckedUpdateChild(systemSettinsgProperty);
                CheckedUpdateChild(externalResultListProperty);

                // stat mon
                CheckedUpdateChild(statMonConfigListProperty);
                CheckedUpdateChild(statmonRuleListProperty);


                CheckedUpdateChild(modbusMapProperty);

                // The commit is reached only if the self update and every child update returned
                // without throwing.
                StopTransaction(dtoAccessor);
            }
        }

        void StartTransaction(IDtoGcAnalyzerAccessor accessor)
        {
            accessor.StartTransaction();
        }

        void StopTransaction(IDtoGcAnalyzerAccessor accessor)
        {
            // Ends the transaction that StartTransaction opened by committing it on the same
            // accessor.
            accessor.CommitTransaction();
        }

        public override string ToString()
        {
            // Returns Name followed by the instance number, for example Oven [1]. GetGcAnalyzer
            // writes this text to the trace.
            return getDebugName(Name);
        }


        #endregion Conversion para GcAnalyzer-DTO

        #region Release
        /// <summary>
        /// Releases only state lists that were already loaded, so releasing does not trigger
        /// fetching them. The lists saved by DataPortal_Update are not released here, except
        /// ApplicationInfoList and SystemSettings, which are released directly at the end.
        /// </summary>
        public override void Release()
        {
            base.Release();
            CheckedRelease(alarmInfoListProperty);
            CheckedRelease(analogInputStatesProperty);
            CheckedRelease(analogOutputStatesProperty);
            CheckedRelease(digitalInputStatesProperty);
            CheckedRelease(digitalOutputStatesProperty);
            CheckedRelease(detectorStatesProperty);
            CheckedRelease(pressureControllerStatesProperty);
            CheckedRelease(temperatureControllerStatesProperty);
            CheckedRelease(modbusmapitemStateListProperty);
            CheckedRelease(opcStateListProperty);
            CheckedRelease(programStateListProperty);
            CheckedRelease(externalResultStateListProperty);

            CheckedRelease(statMonStateListProperty);
            CheckedRelease(streamStatesProperty);
            CheckedRelease(streamMethodStatesProperty);

            CheckedRelease(snePicListProperty);
            CheckedRelease(sequenceEntryStatesProperty);

            // release our application info objects
            ApplicationInfoList.Release();

            //release our systemsettings
            SystemSettings.Release();
        }

        /// <summary>
        /// Skips fields that were never loaded, and values that are null or do not implement
        /// IReleaseableObject.
        /// </summary>
        private void CheckedRelease(IPropertyInfo propertyInfo)
        {
            if (FieldManager.FieldExists(propertyInfo))
            {
                IReleaseableObject listObject = GetProperty(propertyInfo) as IReleaseableObject;
                if (listObject != null)
                {
                    listObject.Release();
                }
            }
        }

        #endregion Release

        #region Dispose

        /// <summary>
        /// Runs in this order: release the loaded lists, drop this analyzer's entry from
        /// ConnectionList by id, then remove it from AnalyzerRegistry. Because Release runs first,
        /// SystemSettings may be loaded during disposal if nothing read it before.
        /// </summary>
        public void Dispose()
        {
            Release();
            ConnectionList.RemoveConnection(_connectionId);
            AnalyzerRegistry.Instance.Remove(this);            
        }

        #endregion Dispose

        #region GetApplicationById

        public GcApplication GetApplicationById(int ApplicationId)
        {
            // Delegates to the static lookup on the application info list, passing this analyzer
            // as the owner.
            return GcApplicationInfoList.GetApplicationById(this, ApplicationId);
        }

        #endregion GetApplicationById

        #region IAnalyzerRegisterObject Members

        /// <summary>
        /// Read and written from outside. Nothing in this class assigns it.
        /// </summary>
        public int? AnalyzerKey { get; set; }

        void IAnalyzerRegisterObject.RemovedFromAnalyzerRegistry()
        {
            // its okay just to ignore this call
        }

        #endregion IAnalyzerRegisterObject Members

        #region Uiinformation verification"
        [NotUndoable]
        [NonSerialized]
        private Dispatcher _uiDispatcher;

        /// <summary>
        /// The dispatcher is not serialized and not undoable. A deserialized copy starts with a
        /// null dispatcher, and CancelEdit leaves the current value in place.
        /// </summary>
        public Dispatcher UiDispatcher
        {
            get { return _uiDispatcher; }
            set { _uiDispatcher = value; }
        }
        #endregion

        protected override void AddBusinessRules()
        {
            // Base rules are added first. Name is then limited to 32 characters, so a 33-character
            // name breaks this rule.
            base.AddBusinessRules();

            ValidationRules.AddRule(
                CommonRules.StringMaxLength,
                  new CommonRules.MaxLengthRuleArgs(nameProperty, 32)
                );
        }

        /// <summary>
        /// Check if a DA with the specified version string is supported
        /// </summary>
        public static void IsSupported(string version)
        {
            // The helper itself throws UserMessageException with the not-supported message for any
            // version that has no mapped name and no installed file. A supported version returns
            // without error.
            var assembly = GetVersionRelatedAssemblyName(version);

            if (assembly == null)
            {
                throw new UserMessageException(string.Format(MessageBuilder.BuildMessage("steMessage_Analyzer_DBVersionNotSupported", "Database version '{0}' not supported."), version));
            }
        }

        /// <summary>
        /// get version specific assemblies
        /// </summary>
        private static string GetVersionRelatedAssemblyName(string version)
        {
            // For the current DA, we load the specific assembly

            string assembly = null;

            // The match is on the exact string. For example, "4.100" maps to the 4.1 assembly, but
            // "4.1" or "4.10" fall through to the default branch.
            switch (version)
            {
                case "4.000":
                    assembly = "GcDA.Maxum.4.0.dll";
                    break;

                case "4.100":
                    assembly = "GcDA.Maxum.4.1.dll";
                    break;

                case "4.200":
                    assembly = "GcDA.Maxum.4.2.dll";
                    break;

                case "4.300":
                    assembly = "GcDA.Maxum.4.3.dll";
                    break;
                case "4.400":
                    assembly = "GcDA.Maxum.4.4.dll";
                    break;

                case "4.500":
                    assembly = "GcDA.Maxum.4.5.dll";
                    break;

                case "5.000":
                    assembly = "GcDA.Maxum.5.0.dll";
                    break;

                case "5.100":
                    assembly = "GcDA.Maxum.5.1.dll";
                    break;
                case "5.200":
                    assembly = "GcDA.Maxum.5.2.dll";
                    break;

                default:
                    // Any other version is accepted only if a file named from the version with an
                    // underscore exists in the install folder. Example: version 6.000 needs a file
                    // ending in _6.000.dll. Otherwise assembly stays null and the method throws
                    // below.
                    string checkForName = string.Format("GcDA.Maxum_{0}.dll", version);
                    if (TestIfExists(checkForName))
                    {
                        assembly = checkForName;
                    }
                    break;
            }

            if (assembly == null)
            {
                throw new UserMessageException(string.Format(MessageBuilder.BuildMessage("steMessage_Analyzer_DBVersionNotSupported", "Database version '{0}' not supported."), version));
            }

            // The result is never null, because a null name throws above.
            return assembly;
        }
        private static bool TestIfExists(string testName)
        {
            // Any exception while building the path or checking the file, for example one from
            // GetInstallPath, is treated as the file being absent.
            try
            {
                string name = Path.Combine(FileHelper.GetInstallPath(), testName);
                FileInfo fi = new FileInfo(name);
                return fi.Exists;
            }
            catch (Exception)
            { }
            return false;
        }

        /// <summary>
        /// connectionInfo is the version string and is mapped to an implementation first, so an
        /// unsupported version throws before any connection attempt. The criteria carry a null IP
        /// address, so the analyzer's address comes from the accessor read. The new object is
        /// traced with its ToString text and the assembly name.
        /// </summary>
        public static GcAnalyzer GetGcAnalyzer(object connection, String connectionInfo, String username, String password)
        {
            CS3Trace ts = new CS3Trace(null);
            using ( PerformanceWatchFactory.GetPerformanceWatch( "GcAnalyzer FactoryMethod (GetGcAnalyzer)", connectionInfo ) )
            {

                string implementation = GetVersionRelatedAssemblyName(connectionInfo);
                AnalyzerCriteria criteria = new AnalyzerCriteria(connection, null, username, password, implementation);


                GcAnalyzer analyzer = DataPortal.Fetch<GcAnalyzer>(criteria);

                ts.InfoHigh(msg => "New GcAnalyzer created", Analyzer => analyzer.ToString(), DaAssembly => implementation);

                return analyzer;
            }
        }

        public bool IsHoldNeededForSave
        {

            get
            {
                bool result = false;

                // Walks the applications in list order and stops at the first one that has a
                // sequence list, a state, dirty sequences and a running state. That application's
                // answer becomes the result, and later applications are not examined. If no
                // application meets all four conditions, the result is false.
                foreach (GcApplicationInfo aiObj in ApplicationInfoList)
                {
                    GcApplication application = aiObj.Application;
                    GcSequenceList sequenceList = application.GetSequenceList();

                    if (sequenceList != null)
                    {
                        bool isAnyDirty = sequenceList.IsDirty;
                        //Has the application a state?
                        if (application.State != null )
                        {
                            
                            bool isRunning = application.State.IsRunning;

                            if (isAnyDirty)
                            {
                                if (isRunning)
                                {
                                    //Get all Sequences that are dirty of running applications
                                    IQueryable<GcSequence> dirtySequences = sequenceList.Where(s => s.IsDirty);

                                    //Determine which applications are running
                                    IQueryable<GcApplicationInfo> runningApplications =
                                        ApplicationInfoList.Where(ai => ai.Application.State != null && ai.Application.State.IsRunning == true);

                                    bool thereAreRunningDirtySequences = false;

                                    //Are there running dirty sequences?
                                    foreach (GcApplicationInfo ai in runningApplications)
                                    {
                                        int sequenceId = ai.Application.State.CurrentSequenceId;

                                        GcSequence dirtySeq =
                                            dirtySequences.FirstOrDefault(sq => sq.Id == sequenceId);

                                        if (dirtySeq != null)
                                        {
                                            thereAreRunningDirtySequences = true;
                                        }

                                    }
                                    
                                    return thereAreRunningDirtySequences;
                                }
                            }
                        }
                    }
                }
               
                return result;
            }
        }

        public bool IsRefreshRequired
        {
            get
            {
                // Returns true at the first application that is new, has dirty hardware, has a
                // dirty sequence list or has a stream list whose deleted list is empty. It returns
                // false only when no application matches any of these.
                foreach (GcApplicationInfo applicationInfo in ApplicationInfoList)
                {
                    if (applicationInfo.IsNew)
                    {
                        return true;
                    }
                    GcApplication application = applicationInfo.Application;
                    if (application.ApplicationHardware.IsDirty)
                    {
                        return true;
                    }
                    GcSequenceList sequenceList = application.GetSequenceList();
                    if (sequenceList != null)
                    {
                        if (sequenceList.IsDirty)
                        {
                            return true;
                        }
                    }


                    GcStreamList streamList = application.StreamList;
                    if (streamList != null)
                    {
                        if (streamList.DeletedListIsEmpty())
                        {
                            // if there are no stream mehtods in the deleted list 
                            //   and if there are any  -->changed  or new objects in list 
                            //   then  we should refresh just to make sure the business objects are in a good state
                            return true;
                        }
                    }

                }
                return false;
            }
        }
        #region Deferred deletion

        /// <summary>
        /// Children queue objects through AddForDeferredDeletion, and BaseSave has DeferredDelete
        /// run them after the data portal update. Only DeferredDelete removes entries.
        /// </summary>
        private List<IDeferredDeletion> _deleteList = new List<IDeferredDeletion>();

        internal void AddForDeferredDeletion(IDeferredDeletion obj)
        {
            _deleteList.Add(obj);
        }

        public void DeferredDelete()
        {
            // The highest DeleteOrder runs first, so orders 1, 3 and 2 run as 3, 2, 1, and equal
            // orders keep their queue order because OrderByDescending is stable. The list is
            // cleared only after every DoDelete has returned.
            foreach (var obj in _deleteList.OrderByDescending(p => p.DeleteOrder))
            {
                obj.DoDelete();
            }
            _deleteList.Clear();
        }
      
        #endregion Deferred deletion

        #region Save

        /// <summary>
        /// Runs BaseSave and then releases this instance's loaded lists, whichever object BaseSave
        /// returns. Callers must continue with the returned analyzer.
        /// </summary>
        public override GcAnalyzer Save()
        {
            GcAnalyzer retVal;

            retVal = BaseSave();

            // release all application info objects
            Release();

            return retVal;
        }

        /// <summary>
        /// The guards run in this order: child object, open edit level, critical broken rule, busy
        /// object. Each throws before anything is written. SaveEx calls ApplyEdit first so that the
        /// edit level check passes.
        /// </summary>
        public GcAnalyzer BaseSave()
        {
            // Is the object a child?
            if ( IsChild )
            {
                throw new NotSupportedException( "Resources.NoSaveChildException" );
            }

            if ( EditLevel > 0 )
            {
                throw new Exception( "Resources.NoSaveEditingException" );
            }

            if (HasCriticalBrokenRule())
            {
                throw new UserMessageException(MessageBuilder.BuildMessage("steMessage_GcAnalyzer_CriticalValidationErrorCantSave", "Couldn't save due to an critical validation issue."));
            }

            // Is the object currently busy?
            if ( IsBusy )
            {
                throw new Exception( "Resources.BusyObjectsMayNotBeSaved" );
            }

            // The returned object runs the deferred deletions and raises the Saved event.
            // IsRefreshRequired, read on this instance, decides the rest. When it is true, a new
            // analyzer is fetched with retVal's connection, login and implementation, retVal is
            // released, and the caller receives the fresh object.
            GcAnalyzer retVal = DataPortal.Update<GcAnalyzer>(this);
            retVal.DeferredDelete();
            OnSaved( retVal, null, null );
            if (IsRefreshRequired)
            {
                // Passing the existing connection makes the fetch take the branch that hands it to
                // the accessor and registers it again. The IP address stays null.
                AnalyzerCriteria criteria = new AnalyzerCriteria(retVal.GetConnection(), null, retVal._username, retVal._password,
                    retVal.Implementation);
                GcAnalyzer analyzerNew = DataPortal.Fetch<GcAnalyzer>(criteria);
                retVal.Release();
                return analyzerNew;
            }
            else
            {
                return retVal;
            }
        }

        public GcAnalyzer SaveEx()
        {
            // Closes the edit level so BaseSave's EditLevel check passes. After saving, it opens a
            // new edit level on the returned object so it can be edited and undone again through
            // UndoEx.
            ApplyEdit();

            GcAnalyzer retVal = Save();
            retVal.BeginEdit();
            return retVal;
        }
        /// <summary>
        /// Can be used when all childs are in an valid state
        /// </summary>
        public void UndoEx()
        {
            // CancelEdit rolls the undoable fields back to the last BeginEdit snapshot, and
            // BeginEdit then starts a new level, so the object stays in edit mode. The NotUndoable
            // connection and login fields keep their values.
            CancelEdit();
            BeginEdit();
        }

        #endregion Save

        #region AnalyzerCriteria

        /// <summary>
        /// Carries the inputs for DataPortal_Fetch. The four-argument constructor leaves Connection
        /// null, which sends the fetch down the branch without a caller connection. GetGcAnalyzer
        /// and BaseSave use the five-argument constructor.
        /// </summary>
        protected class AnalyzerCriteria
        {
            public object Connection { get; private set; }
            public IPAddress Ip { get; private set; }
            public string Impl { get; private set; }
            public string Username { get; private set; }
            public string Password { get; private set; }

            public AnalyzerCriteria(IPAddress IpAddress, string Username, string Password, string Implementation)
            {
                Connection = null;
                Ip = IpAddress;
                this.Username = Username;
                this.Password = Password;
                Impl = Implementation;
            }

            public AnalyzerCriteria(object connection, IPAddress IpAddress, string Username, string Password, string Implementation)
            {
                Connection = connection;
                Ip = IpAddress;
                this.Username = Username;
                this.Password = Password;
                Impl = Implementation;
            }
        }

        #endregion AnalyzerCriteria
    }
}
