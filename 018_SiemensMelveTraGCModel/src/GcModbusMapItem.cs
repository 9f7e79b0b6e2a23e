/*
 * Holds one entry of an analyzer's Modbus map as a CSLA child business object: a logical register
 * address, an item type and data type, and analyzer, application, stream and result ids. Display
 * names are resolved from these ids through ParentAnalyzer. Validation rules compare the entry
 * against its siblings in the parent GcModbusMapItemList, and buildInternalDto flattens it into a
 * DTO for the accessor or save command. Instances come from the data portal through Child_Create
 * or Child_Fetch, which must set ParentAnalyzer before any name, state or persistence member is
 * used. The _valueHasBeenSet flag is shared between OnPropertyChanged, buildInternalDto and
 * InitValueToEmpty. It decides whether a user-entered Value or the live State value is sent.
 */
using System;
using System.Linq;
using Csla;
using Csla.Core;
using Csla.Validation;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Marked serializable because CSLA business objects are copied through serialization, for
    /// example when they are cloned or passed through the data portal.
    /// </summary>
    [Serializable]
    public class GcModbusMapItem : GcBusinessBase<GcModbusMapItem>, IHasIdentificationTag
    {
        /// <summary>
        /// Becomes true when Value changes through its setter. buildInternalDto reads it to choose
        /// between Value and State.Value. It is cleared again by buildInternalDto, InitValueToEmpty
        /// and Child_Create.
        /// </summary>
        private bool _valueHasBeenSet = false;
	    /// <summary>
	    /// Combined with the base IsDirty so that code in this assembly can mark the item as
	    /// changed without editing any property.
	    /// </summary>
	    private bool _forceIsDirty = false;
                                                                                
        #region Business Properties                                             

        /// <summary>
        /// Id
        /// </summary>
        private static readonly PropertyInfo<int> idProperty = RegisterProperty<int>(new PropertyInfo<int>("Id", "Id"));
        /// <summary>
        /// Prefixes the parent analyzer's tag, so ParentAnalyzer must be set. For a parent tag "A"
        /// and Id 7, the result is "A:GcModbusMapItem-7".
        /// </summary>
        public string IdentificationTag { get { return String.Format("{0}:GcModbusMapItem-{1}", this.ParentAnalyzer.IdentificationTag, this.Id); } }
        public int Id
        {
            get { return GetProperty<int>(idProperty); }
            set { SetProperty(idProperty, value); }
        }

        /// <summary>
        /// HostTagname
        /// </summary>
        private static readonly PropertyInfo<string> hostTagnameProperty = RegisterProperty<string>(new PropertyInfo<string>("HostTagname", "HostTagname"));
        [GcTestProp("0.000", "9.000")]
        public string HostTagname
        {
            get { return GetProperty<string>(hostTagnameProperty); }
            set { SetProperty(hostTagnameProperty, value); }
        }

        /// <summary>
        /// Description
        /// </summary>
        private static readonly PropertyInfo<string> descriptionProperty = RegisterProperty<string>(new PropertyInfo<string>("Description", "Description"));
        /// <summary>
        /// Gets and sets the Description value
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public string Description
        {
            get { return GetProperty<string>(descriptionProperty); }
            set { SetProperty(descriptionProperty, value); }
        }

        /// <summary>
        /// ModbusDataType
        /// </summary>
        private static readonly PropertyInfo<ModbusDataType> dataTypeProperty = RegisterProperty<ModbusDataType>(new PropertyInfo<ModbusDataType>("DataType", "DataType"));
        /// <summary>
        /// Also overwritten by the ItemType setter with the type's default. Because of the
        /// dependent-property links in AddBusinessRules, a change here re-runs the address rules
        /// and the EUHI rule.
        /// </summary>
        public ModbusDataType DataType
        {
            get { return GetProperty<ModbusDataType>(dataTypeProperty); }
            set { SetProperty(dataTypeProperty, value); }
        }

        /// <summary>
        /// ModbusRegisterAddress
        /// </summary>
        private static readonly PropertyInfo<int> modbusRegisterAddressProperty = RegisterProperty<int>(new PropertyInfo<int>("ModbusRegisterAddress", "ModbusRegisterAddress"));
        /// <summary>
        /// The address as the user enters it. PhysicalRegisterAddress derives the mapped address
        /// from it, and State matches on this raw value rather than the mapped one.
        /// </summary>
        public int ModbusRegisterAddress
        {
            get { return GetProperty<int>(modbusRegisterAddressProperty); }
            set { SetProperty(modbusRegisterAddressProperty, value); }
        }

        /// <summary>
        /// Maps two logical bands onto the same physical band so that overlap checks compare like
        /// with like. For example, 20005 becomes 40005 and 70005 becomes 40005, so both collide
        /// with an item at 40005.
        /// </summary>
        public Int32 PhysicalRegisterAddress
        {
            get
            {
    	        // With no band matched, the offset stays zero and the address passes through
    	        // unchanged; for example, 40005 stays 40005 and 5 stays 5.
    	        Int32 ajustOffset = 0;
                Int32 addr = this.ModbusRegisterAddress;

                if (addr.IsInRange(20000, 29999))
                {
                    ajustOffset = 20000;
                }
                else if (addr.IsInRange(70000, 79999))
                {
                    ajustOffset = -30000;
                }

                return (addr + ajustOffset);
	        }
        }

        /// <summary>
        /// The number of consecutive addresses the item occupies. TestCollision uses it to build
        /// the item's address span.
        /// </summary>
        public Int32 PhysicalLength
        {
            get
            {
                // Every data type not listed below occupies a single address.
                Int32 length = 1;

                switch (this.DataType)
                {
                    // These data types take two addresses. A Real at 40001 therefore spans 40001
                    // to 40002 when overlaps are tested.
                    case ModbusDataType.Real:
                    case ModbusDataType.SwappedReal:
                    case ModbusDataType.Scaled:
                        length = 2;
                        break;
                    default:
                        break;
                }

                return length;
	        }
        }

        /// <summary>
        /// AnalyzerId
        /// </summary>
        private static readonly PropertyInfo<int?> analyzerIdProperty = RegisterProperty<int?>(new PropertyInfo<int?>("AnalyzerId", "AnalyzerId"));
        /// <summary>
        /// Nullable id that is compared with ParentAnalyzer.Id to decide whether the item belongs
        /// to the parent analyzer itself or to a referenced analyzer.
        /// </summary>
        public int? AnalyzerId
        {
            get { return GetProperty<int?>(analyzerIdProperty); }
            set { SetProperty(analyzerIdProperty, value); }
        }

        /// <summary>
        /// Returns the parent's name when the ids are equal. With both ids null, the lifted
        /// comparison is also true. Otherwise it searches AnalyzerReferences for a matching id and
        /// falls back to "unknown".
        /// </summary>
        public string AnalyzerName
        {
            get
            {
                string analyzerName = "unknown";

                if (this.AnalyzerId == this.ParentAnalyzer.Id)
                {
                    analyzerName = this.ParentAnalyzer.Name;
                }
                else
                {
                    // FirstOrDefault yields null when no reference has this id, which leaves the
                    // "unknown" text in place.
                    var analyzerRef = this.ParentAnalyzer.AnalyzerReferences.FirstOrDefault(p => p.Id == this.AnalyzerId);
                    if (analyzerRef != null)
                    {
                        analyzerName = analyzerRef.Name;
                    }
                }

                return analyzerName;
            }
        }

        /// <summary>
        /// ApplicationId
        /// </summary>
        private static readonly PropertyInfo<int?> applicationIdProperty = RegisterProperty<int?>(new PropertyInfo<int?>("ApplicationId", "ApplicationId"));
        public int? ApplicationId
        {
            get { return GetProperty<int?>(applicationIdProperty); }
            set { SetProperty(applicationIdProperty, value); }
        }

        /// <summary>
        /// Resolved only for the parent analyzer, through its ApplicationInfoList. For a referenced
        /// analyzer, the raw id is shown as text; a null ApplicationId gives an empty string there.
        /// </summary>
        public string ApplicationName
        {
            get
            {
                string applicationName = "unknown";

                if (this.AnalyzerId == this.ParentAnalyzer.Id)
                {
                    var applicationInfo = this.ParentAnalyzer.ApplicationInfoList.FirstOrDefault(p => p.Id == this.ApplicationId);
                    if (applicationInfo != null)
                    {
                        applicationName = applicationInfo.Name;
                    }
                }
                else
                {
                    applicationName = this.ApplicationId.ToString();
                }

                return applicationName;
            }
        }

        /// <summary>
        /// StreamId
        /// </summary>
        private static readonly PropertyInfo<int?> streamIdProperty = RegisterProperty<int?>(new PropertyInfo<int?>("StreamId", "StreamId"));
        public int? StreamId
        {
            get { return GetProperty<int?>(streamIdProperty); }
            set { SetProperty(streamIdProperty, value); }
        }

        /// <summary>
        /// Needs two lookups: the application info found by ApplicationId, then its Application's
        /// StreamList searched by StreamId. A miss at either step, or a null Application, leaves
        /// "unknown".
        /// </summary>
        public string StreamName
        {
            get
            {
                string streamName = "unknown";

                if (this.AnalyzerId == this.ParentAnalyzer.Id)
                {
                    // Starts as null so that a missing application info and an info without a
                    // loaded Application both fall through to the "unknown" result.
                    GcApplication application = null;
 
                    var applicationInfo = this.ParentAnalyzer.ApplicationInfoList.FirstOrDefault(p => p.Id == this.ApplicationId);
                    if (applicationInfo != null)
                    {
                        application = applicationInfo.Application;
                    }

                    if (application != null)
                    {
                        var stream = application.StreamList.FirstOrDefault(p => p.Id == this.StreamId);
                        if (stream != null)
                        {
                            streamName = stream.Name;
                        }
                    }
                }
                else
                {
                    // Referenced analyzers have no local application data, so only the numeric id
                    // can be shown.
                    streamName = this.StreamId.ToString();
                }

                return streamName;
            }
        }

        /// <summary>
        /// ModbusSlaveAddress
        /// </summary>
        private static readonly PropertyInfo<int?> slaveAddressProperty = RegisterProperty<int?>(new PropertyInfo<int?>("SlaveAddres", "SlaveAddres"));
        /// <summary>
        /// Registered under the name "SlaveAddres". buildInternalDto does not read this property;
        /// the DTO's slave address comes from the parent map instead.
        /// </summary>
        public int? SlaveAddress
        {
            get { return GetProperty<int?>(slaveAddressProperty); }
            set { SetProperty(slaveAddressProperty, value); }
        }

        /// <summary>
        /// ResultId
        /// </summary>
        private static readonly PropertyInfo<int?> resultIdProperty = RegisterProperty<int?>(new PropertyInfo<int?>("ResultId", "ResultId"));
        public int? ResultId
        {
            get { return GetProperty<int?>(resultIdProperty); }
            set { SetProperty(resultIdProperty, value); }
        }

        /// <summary>
        /// Uses the same two-step lookup as StreamName, except that the second search runs over the
        /// application's ResultConfigList by ResultId.
        /// </summary>
        public string ResultName
        {
            get
            {
                string resultName = "unknown";

                if (this.AnalyzerId == this.ParentAnalyzer.Id)
                {
                    GcApplication application = null;

                    var applicationInfo = this.ParentAnalyzer.ApplicationInfoList.FirstOrDefault(p => p.Id == this.ApplicationId);
                    if (applicationInfo != null)
                    {
                        application = applicationInfo.Application;
                    }

                    if (application != null)
                    {
                        var result = application.ResultConfigList.FirstOrDefault(p => p.Id == this.ResultId);
                        if (result != null)
                        {
                            resultName = result.Name;
                        }
                    }
                }
                else
                {
                    resultName = this.ResultId.ToString();
                }

                return resultName;
            }
        }

        /// <summary>
        /// ItemType
        /// </summary>
        private static readonly PropertyInfo<ModbusItemType> itemTypeProperty = RegisterProperty<ModbusItemType>(new PropertyInfo<ModbusItemType>("ItemType", "ItemType"));
        public ModbusItemType ItemType
        {
            get { return GetProperty<ModbusItemType>(itemTypeProperty); }
            // Changing the type resets several dependent fields, and the order matters. DataType
            // is set first so that the address rules triggered by the ItemType change already see
            // the new type's default data type. After that, the address and the three ids are
            // reassigned.
            set
            {
                // An unsupported type throws before any field has been touched, so the item keeps
                // its previous state.
                if (!ModbusItemSettings.ModbusItemTypes.ContainsKey(value))
                {
                    throw new NotSupportedException(CommonUtilities.MessageBuilder.BuildMessage("steMessage_Modbus_UnsupportedItemType", "Unsupported modbus map item type.") + " " + value);
                }

                this.DataType = ModbusItemSettings.ModbusItemTypes[value].DataTypeDefault;
                SetProperty(itemTypeProperty, value);

                // Inside a list, the list picks the next valid address at or after the type's
                // StartAddress. A detached item takes StartAddress as it is.
                GcModbusMapItemList list = this.Parent as GcModbusMapItemList;
                int nextFreeAddress;

                if (list != null)
                {
                    nextFreeAddress = list.FindNextValidmodbusRegisterAddress(ModbusItemSettings.ModbusItemTypes[value].StartAddress);
                }
                else
                {
                    nextFreeAddress = ModbusItemSettings.ModbusItemTypes[value].StartAddress;
                }

                // Going through the public setter re-runs the address rules for the chosen
                // address.
                this.ModbusRegisterAddress = nextFreeAddress;

                // Each id becomes 1 when the type shows that field and 0 otherwise. Both values
                // satisfy CheckStreamValue's requirement that StreamId be 0 or more.
                if (ModbusItemSettings.ModbusItemTypes[value].IsStreamIdVisible)
                {
                    this.StreamId = 1;
                }
                else
                {
                    this.StreamId = 0;
                }

                if (ModbusItemSettings.ModbusItemTypes[value].IsResultIdVisible)
                {
                    this.ResultId = 1;
                }
                else
                {
                    this.ResultId = 0;
                }

                if (ModbusItemSettings.ModbusItemTypes[value].IsApplicationIdVisible)
                {
                    this.ApplicationId = 1;
                }
                else
                {
                    this.ApplicationId = 0;
                }
            }
        }

        /// <summary>
        /// Read-only view of the flag set by OnPropertyChanged when Value changes through its
        /// setter.
        /// </summary>
        protected bool ValueHasBeenSet
        {
            get { return _valueHasBeenSet; }
        }

        /// <summary>
        /// Value
        /// </summary>
        private static readonly PropertyInfo<string> valueProperty = RegisterProperty<string>(new PropertyInfo<string>("Value", "Value"));

        /// <summary>
        /// A value to send to the analyzer rather than stored configuration. It is loaded as empty
        /// after a fetch or save, and only a setter change marks it for sending.
        /// </summary>
        public string Value
        {
            get { return GetProperty<string>(valueProperty); }
            set { SetProperty(valueProperty, value); }
        }

        /// <summary>
        /// InitialValue
        /// </summary>
        private static readonly PropertyInfo<string> initialValueProperty = RegisterProperty<string>(new PropertyInfo<string>("InitialValue", "InitialValue"));
        public string InitialValue
        {
            get { return GetProperty<string>(initialValueProperty); }
            set { SetProperty(initialValueProperty, value); }
        }

        public override string ToString()
        {
            return string.Format("Modbus Map: {0}", this.ModbusRegisterAddress);
        }

        /// <summary>
        /// EuhiAddress
        /// </summary>
        private static readonly PropertyInfo<int?> euhiAddressProperty = RegisterProperty<int?>(new PropertyInfo<int?>("EuhiAddress", "EuhiAddress"));
        /// <summary>
        /// Refers to another item in the same list by its logical ModbusRegisterAddress.
        /// CheckEuhiCombination checks this for scaled EUHI items.
        /// </summary>
        public int? EuhiAddress
        {
            get { return GetProperty<int?>(euhiAddressProperty); }
            set { SetProperty(euhiAddressProperty, value); }
        }

        /// <summary>
        /// Matches the live state by the logical address, not the physical one, and takes the first
        /// match. It returns null when there is no parent analyzer or no entry with that address.
        /// </summary>
        public GcModbusMapItemState State
        {
            get
            {
                return this.ParentAnalyzer != null
                           ? this.ParentAnalyzer.ModbusMapItemStateList.FirstOrDefault(p => p.ModbusRegisterAddress == this.ModbusRegisterAddress)
                           : null;
            }
        }

        /// <summary>
        /// False when no state entry exists for this address, so callers need no null check.
        /// </summary>
        public bool StateSupportsLastReceivedAndUsed
        {
            get { return this.State == null ? false : this.State.SupportsLastReceivedAndUsed; }
        }

        /// <summary>
        /// Unlike State, this dereferences ParentAnalyzer and its Capabilities without a null
        /// check.
        /// </summary>
        public bool SupportsDateTimeForModbus
        {
            get { return this.ParentAnalyzer.Capabilities.Capabilities.SupportsDateTimeForModbus; }
        }

        #endregion                                                              

        #region Framework Overrides

        /// <summary>
        /// Runs after every setter change. It also receives the synthetic names it raises itself,
        /// such as "AnalyzerName", which match none of the branches below, so the recursive calls
        /// end after one level.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            // Moving to another analyzer rewrites HostTagname. Id 0 takes the parent's name; any
            // other id takes AnalyzerName. For example, a referenced analyzer with id 5 named "B"
            // gives "B", and an unknown id gives "unknown".
            if (propertyName == analyzerIdProperty.Name)
            {
                if (this.AnalyzerId == 0)
                {
                    this.HostTagname = this.ParentAnalyzer.Name;
                }
                else
                {
                    this.HostTagname = this.AnalyzerName;
                }

                // The name properties are computed and have no backing field, so bound views only
                // refresh when these notifications are raised by hand.
                this.OnPropertyChanged("AnalyzerName");
                this.OnPropertyChanged("ApplicationName");
                this.OnPropertyChanged("StreamName");
                this.OnPropertyChanged("ResultName");
            }

            // A new application can change the application, stream and result names, but not the
            // analyzer name.
            if (propertyName == applicationIdProperty.Name)
            {
                this.OnPropertyChanged("ApplicationName");
                this.OnPropertyChanged("StreamName");
                this.OnPropertyChanged("ResultName");
            }

            if (propertyName == streamIdProperty.Name)
            {
                this.OnPropertyChanged("StreamName");
            }

            if (propertyName == resultIdProperty.Name)
            {
                this.OnPropertyChanged("ResultName");
            }

            // Only setter changes reach this point; LoadProperty calls leave the flag untouched.
            if (propertyName == valueProperty.Name)
            {
                _valueHasBeenSet = true;
            }
        }

        /// <summary>
        /// Each AddDependentProperty call with true links two properties both ways, so changing
        /// either one re-checks the other's rules. This matters because every rule below also reads
        /// fields other than the one it is attached to.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            // Both address rules hang on ModbusRegisterAddress. They read ItemType and DataType,
            // hence the two links that follow.
            ValidationRules.AddRule<GcModbusMapItem>(NoDuplicateAddresses<GcModbusMapItem>, new RuleArgs(modbusRegisterAddressProperty));
            ValidationRules.AddRule<GcModbusMapItem>(AddressRangeCheck<GcModbusMapItem>, new RuleArgs(modbusRegisterAddressProperty));
            ValidationRules.AddDependentProperty(modbusRegisterAddressProperty, itemTypeProperty, true);
            ValidationRules.AddDependentProperty(modbusRegisterAddressProperty, dataTypeProperty, true);

            // The stream rule's outcome depends on the item type, so a type change must re-check
            // it.
            ValidationRules.AddRule<GcModbusMapItem>(CheckStreamValue<GcModbusMapItem>, new RuleArgs(streamIdProperty));
            ValidationRules.AddDependentProperty(streamIdProperty, itemTypeProperty, true);

            // The uniqueness rule is attached to ResultId. The chain of links that follows
            // connects analyzer, application, stream and result, so a change to any of these ids
            // re-checks the ids linked to it.
            ValidationRules.AddRule<GcModbusMapItem>(CheckValueCombination<GcModbusMapItem>, new RuleArgs(resultIdProperty));
            ValidationRules.AddDependentProperty(analyzerIdProperty, applicationIdProperty, true);
            ValidationRules.AddDependentProperty(analyzerIdProperty, streamIdProperty, true);
            ValidationRules.AddDependentProperty(analyzerIdProperty, resultIdProperty, true);
            ValidationRules.AddDependentProperty(applicationIdProperty, streamIdProperty, true);
            ValidationRules.AddDependentProperty(applicationIdProperty, resultIdProperty, true);
            ValidationRules.AddDependentProperty(streamIdProperty, resultIdProperty, true);

            // Linking ItemType and DataType to EuhiAddress re-checks the EUHI rule when the item
            // becomes, or stops being, a scaled EUHI.
            ValidationRules.AddRule<GcModbusMapItem>(CheckEuhiCombination<GcModbusMapItem>, new RuleArgs(euhiAddressProperty));
            ValidationRules.AddDependentProperty(itemTypeProperty, euhiAddressProperty, true);
            ValidationRules.AddDependentProperty(dataTypeProperty, euhiAddressProperty, true);
        }

        /// <summary>
        /// Applies only to items in a list whose type is EUHI and whose data type is Scaled; every
        /// other item passes. Such an item needs a non-null EuhiAddress equal to the logical
        /// address of some entry in the same list.
        /// </summary>
        static bool CheckEuhiCombination<T>(T target, RuleArgs e)
            where T : GcModbusMapItem
        {
	        bool isValid = true;
            GcModbusMapItemList list = target.Parent as GcModbusMapItemList;
            GcModbusMapItem source;

            if (list != null && target.ItemType == ModbusItemType.EUHI && target.DataType == ModbusDataType.Scaled)
            {
                if (target.EuhiAddress == null)
                {
                    e.Description = CommonUtilities.MessageBuilder.BuildMessage("steValidation_GcModbusMapItem_ModbusItemTypeResult_NoEuhi", "For a scaled result an EUHI address has to be provided.");
                    return false;
                }

                // The search covers the whole list, including the item itself, and compares
                // logical addresses only.
                source = list.FirstOrDefault(p => p.ModbusRegisterAddress == target.EuhiAddress.Value);

                if (source == null)
                {
                    e.Description = CommonUtilities.MessageBuilder.BuildMessage("steValidation_GcModbusMapItem_ModbusItemTypeResult_EuhiNotFound", "For a scaled result an EUHI address has to be provided. Couldn't find {0}", target.EuhiAddress.Value);
                    return false;
                }
            }

	        return isValid;
        }

        /// <summary>
        /// Flags the item when another list entry has the same AnalyzerId, ApplicationId, StreamId,
        /// ResultId and ItemType, with null matching null. The whole list is scanned in both
        /// directions, so two RESULT items with ids 0, 1, 1, 1 are both reported invalid.
        /// </summary>
        static bool CheckValueCombination<T>(T target, RuleArgs e)
            where T : GcModbusMapItem
        {
	        bool isValid = true;

                GcModbusMapItemList list = target.Parent as GcModbusMapItemList;
                if (list != null)
                {
                    foreach (GcModbusMapItem item in list)
                    {
                        if (item != target)
                        {
                            // The target's values are read through ReadProperty, while the
                            // sibling's values are read through its public getters.
                            if (item.AnalyzerId == target.ReadProperty(analyzerIdProperty) && item.ApplicationId == target.ReadProperty(applicationIdProperty) && item.StreamId == target.ReadProperty(streamIdProperty) && item.ResultId == target.ReadProperty(resultIdProperty) && item.ItemType == target.ReadProperty(itemTypeProperty))
                            {
                                isValid = false;
                                break;
                            }
                        }
                    }
                }

            if (!isValid)
            {
                e.Description = CommonUtilities.MessageBuilder.BuildMessage("steValidation_GcModbusMapItem_ModbusItemTypeResult_CheckValueCombination",
                                                    "This combination of values already exists.", target.AnalyzerId, target.ApplicationId, target.StreamId, target.ResultId);
            }

            return isValid;
        }

        /// <summary>
        /// Compares the target only with entries that come before it in the list, so of two
        /// clashing items only the later one is flagged. For each earlier entry, it tests an equal
        /// logical address, then an equal physical address, then overlapping spans, and stops at
        /// the first failure.
        /// </summary>
        static bool NoDuplicateAddresses<T>(T target, RuleArgs e)
            where T : GcModbusMapItem
        {
            bool isValid = true;
            string errMsg = String.Empty;
            GcModbusMapItemList modbusMapItemList = target.Parent as GcModbusMapItemList;

            if (modbusMapItemList != null)
            {
                // physicalAddress holds the stored logical address, while itemPhysicalAddress
                // holds the mapped address from PhysicalRegisterAddress.
                Int32 physicalAddress = target.ReadProperty(modbusRegisterAddressProperty);
                Int32 itemPhysicalAddress = target.PhysicalRegisterAddress;
                Int32 length = target.PhysicalLength;

                // An address of 0 is reported invalid, and errMsg is still empty at that point, so
                // the rule fails with an empty description.
                if (physicalAddress != 0) // Skip to check the entries that are not set yet
                {
                    foreach (var item in modbusMapItemList)
                    {
                        // stop checking when the current entry to test is reached.
                        if (object.ReferenceEquals(item, target))
                        {
                            break;
                        }

                        Int32 refModbusRegisterAddress = item.ModbusRegisterAddress;
                        Int32 refItemPhysicalAddress = item.PhysicalRegisterAddress;

                        // Eliminate identical values
                        if (refModbusRegisterAddress == physicalAddress)
                        {
                            errMsg = CommonUtilities.MessageBuilder.BuildMessage("steValidation_GcModbusMapItem_ModbusRegisterAddress_MustBeUnique", "Address must be unique.");
                            isValid = false;
                            break;
                        }

                        // Catches aliases across bands. An earlier item at 20005 and a target at
                        // 40005 differ logically, but both map to 40005.
                        if (refItemPhysicalAddress == itemPhysicalAddress)
                        {
                            errMsg = CommonUtilities.MessageBuilder.BuildMessage("steValidation_GcModbusMapItem_ModbusRegisterAddress_MustBePhysicalUnique", "Address must be unique. ({0} == {1})", physicalAddress,
                                                                refModbusRegisterAddress);
                            isValid = false;
                            break;
                        }

                        // Catches partial overlap of multi-address items. An earlier Real at 40001
                        // occupies 40001 to 40002, which is then tested against a target at 40002.
                        if (TestCollision(itemPhysicalAddress, length, refItemPhysicalAddress, item.PhysicalLength))
                        {
                            errMsg = CommonUtilities.MessageBuilder.BuildMessage("steValidation_GcModbusMapItem_ModbusRegisterAddress_NonOverlapping", "Address must not overlap. ({0} == {1})", physicalAddress,
                                                                refModbusRegisterAddress);
                            isValid = false;
                            break;
                        }
                    }
                }
                else
                {
                    isValid = false;
                }
            }

            if (!isValid)
            {
                e.Description = errMsg;
            }

            return isValid;
        }

        /// <summary>
        /// Builds the inclusive span of each item as start to start plus length minus one; a Real
        /// at 40001 gives 40001 to 40002. It reports a collision when the first span's start or end
        /// falls inside the second span, as judged by IsInRange.
        /// </summary>
        private static Boolean TestCollision(Int32 physicalAddress, Int32 physicalLength, Int32 itemPhysicalAddress, Int32 itemPhysicalLength)
        {
            Int32 start1 = physicalAddress;
            Int32 end1 = physicalAddress + physicalLength - 1;
            Int32 start2 = itemPhysicalAddress;
            Int32 end2 = itemPhysicalAddress + itemPhysicalLength - 1;

            if (start1.IsInRange(start2, end2) || end1.IsInRange(start2, end2))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Id 0 is accepted. Any other id must appear in the parent analyzer's AnalyzerReferences,
        /// so an id equal to the parent's own Id passes only if it is also listed there.
        /// </summary>
        static bool CheckAnalyzerId<T>(T target, RuleArgs e)
            where T : GcModbusMapItem
        {
            bool isValid = false;

            if (target.AnalyzerId == 0)
            {
                isValid = true;
            }
            else
            {
                var analyzerRef = target.ParentAnalyzer.AnalyzerReferences.FirstOrDefault(p => p.Id == target.AnalyzerId);
                if (analyzerRef != null)
                {
                    isValid = true;
                }
            }

            if (!isValid)
            {
                e.Description = CommonUtilities.MessageBuilder.BuildMessage("steValidation_GcModbusMapItem_AnalyzerId_Unknown", "Unknown Analyzer Id.") + "\n" + CommonUtilities.MessageBuilder.BuildMessage("steToolTip_GcModbusMapItem_AnalyzerId",
                                                    "The Analyzer Id must be either 0 or refer to an already known analyzer.");
            }

            return isValid;
        }

        static bool CheckStreamValue<T>(T target, RuleArgs e)
            where T : GcModbusMapItem
        {
            bool isValid = true;

            int? streamId = target.ReadProperty(streamIdProperty);
            ModbusItemType itemType = target.ReadProperty(itemTypeProperty);

            // The item types listed here pass this rule whatever StreamId holds.
            switch (itemType)
            {
                case ModbusItemType.DOREAD:
                case ModbusItemType.DOSET:
                case ModbusItemType.SELECTSTREAM:
                case ModbusItemType.AIREAD:
                case ModbusItemType.DCHG:
                case ModbusItemType.ECHG:
                case ModbusItemType.STANDBY:
                case ModbusItemType.CLEARALARM:
                case ModbusItemType.DEDICATEDSTREAM:
                case ModbusItemType.SCSEC:
                case ModbusItemType.RESULT:
                case ModbusItemType.SCMIN:
                case ModbusItemType.SCHR:
                case ModbusItemType.CURRENTSTREAM:
                case ModbusItemType.SCDOW:
                case ModbusItemType.PROGRAMRUN:
                    isValid = true;
                    break;
                default:
                    break;
            }

            // These types need a StreamId that is non-null and 0 or more. For example, ALARM with
            // a null StreamId fails, while ALARM with 0 passes. EUHI gets the longer message that
            // also asks for an application and a result.
            switch (itemType)
            {
                case ModbusItemType.ALARM:
                case ModbusItemType.CALIBRATE:
                case ModbusItemType.DATETIME:
                case ModbusItemType.ANALYZERSTATUS:
                case ModbusItemType.SKIPSTREAM:
                case ModbusItemType.RDME:
                case ModbusItemType.SCMON:
                case ModbusItemType.EUHI:
                case ModbusItemType.SCDAY:
                    if ((streamId != null) && (streamId.Value >= 0))
                    {
                        isValid = true;
                    }
                    else
                    {
                        isValid = false;

                        if (itemType != ModbusItemType.EUHI)
                        {
                            e.Description = CommonUtilities.MessageBuilder.BuildMessage("steValidation_GcModbusMapItem_StreamId_IsToSet", "Valid Application and Stream (>=0) must be set for '{0}'.",
                                                                itemType.ToString());
                        }
                        else
                        {
                            e.Description = CommonUtilities.MessageBuilder.BuildMessage("steValidation_GcModbusMapItem_ApplicationStreamResultId_AreToSet", "Valid Application, Stream and Result (>=0) must be set for '{0}'.",
                                                                itemType.ToString());
                        }
                    }

                    break;
                default:
                    break;
            }

            return isValid;
        }

        /// <summary>
        /// Checks the raw logical address against the bands allowed for each item type, and for
        /// some types also for each data type. rangeInfo names the allowed bands in the failure
        /// message. Types not listed pass whatever address they hold.
        /// </summary>
        static bool AddressRangeCheck<T>(T target, RuleArgs e)
            where T : GcModbusMapItem
        {
            ModbusItemType itemType = target.ItemType;
            ModbusDataType dataType = target.DataType;
            bool isValid = false;
            string rangeInfo = String.Empty;
            // Read raw so that the check sees exactly the stored value, without the band mapping
            // applied by PhysicalRegisterAddress.
            Int32 address = target.ReadProperty(modbusRegisterAddressProperty);

            switch (itemType)
            {
                // Accepts two separate bands. For example, 70010 passes, while 50010 fails with
                // "2xxxx,3xxxx,4xxxx,7xxxx".
                case ModbusItemType.DOREAD:
                    if ((address >= 20000 && address <= 49999) || (address >= 70000 && address <= 79999))
                    {
                        isValid = true;
                    }

                    rangeInfo = "2xxxx,3xxxx,4xxxx,7xxxx";
                    break;
                // The allowed band depends on the data type. A data type other than Boolean or
                // Integer leaves isValid false with an empty rangeInfo.
                case ModbusItemType.DIREAD:
                    if (dataType == ModbusDataType.Boolean)
                    {
                        if (address >= 0 && address <= 19999)
                        {
                            isValid = true;
                        }
                        else
                        {
                            rangeInfo = "0xxxx,1xxxx";
                        }
                    }
                    else if (dataType == ModbusDataType.Integer)
                    {
                        if (address >= 30000 && address <= 49999)
                        {
                            isValid = true;
                        }
                        else
                        {
                            rangeInfo = "3xxxx,4xxxx";
                        }
                    }

                    break;
                case ModbusItemType.DOSET:
                    if (address >= 30000 && address <= 49999)
                    {
                        isValid = true;
                    }

                    rangeInfo = "3xxxx,4xxxx";
                    break;
                case ModbusItemType.CALIBRATE:
                    if (address >= 0 && address <= 9999)
                    {
                        isValid = true;
                    }

                    rangeInfo = "0xxxx";
                    break;
                case ModbusItemType.CYCLELENGTH:
                    if (address >= 0 && address <= 9999)
                    {
                        isValid = true;
                    }

                    rangeInfo = "0xxxx";
                    break;
                case ModbusItemType.SKIPSTREAM:
                    if (dataType == ModbusDataType.Boolean)
                    {
                        if (address >= 0 && address <= 19999)
                        {
                            isValid = true;
                        }
                        else
                        {
                            rangeInfo = "0xxxx,1xxxx";
                        }
                    }
                    else if (dataType == ModbusDataType.Integer)
                    {
                        if (address >= 30000 && address <= 49999)
                        {
                            isValid = true;
                        }
                        else
                        {
                            rangeInfo = "3xxxx,4xxxx";
                        }
                    }

                    break;
                case ModbusItemType.SELECTSTREAM:
                    if (address >= 30000 && address <= 49999)
                    {
                        isValid = true;
                    }

                    rangeInfo = "3xxxx,4xxxx";
                    break;
                case ModbusItemType.AIREAD:
                    if (address >= 0 && address <= 19999)
                    {
                        isValid = true;
                    }

                    rangeInfo = "0xxxx,1xxxx";
                    break;
                case ModbusItemType.DCHG:
                    if (address >= 30000 && address <= 49999)
                    {
                        isValid = true;
                    }

                    rangeInfo = "3xxxx,4xxxx";
                    break;
                case ModbusItemType.DEDICATEDSTREAM:
                    if (address >= 0 && address <= 19999)
                    {
                        isValid = true;
                    }

                    rangeInfo = "0xxxx,1xxxx";
                    break;
                case ModbusItemType.STANDBY:
                    if (address >= 0 && address <= 19999)
                    {
                        isValid = true;
                    }

                    rangeInfo = "0xxxx,1xxxx";
                    break;
                case ModbusItemType.ECHG:
                    if (address >= 0 && address <= 9999)
                    {
                        isValid = true;
                    }

                    rangeInfo = "0xxxx";
                    break;
                // The lower bound here is 1, not 0, so address 0 fails for SCDAY even though its
                // message lists "0xxxx".
                case ModbusItemType.SCDAY:
                    if (address >= 1 && address <= 19999)
                    {
                        isValid = true;
                    }

                    rangeInfo = "0xxxx,1xxxx";
                    break;
                case ModbusItemType.DATETIME:
                    if (address >= 30000 && address <= 49999)
                    {
                        isValid = true;
                    }

                    rangeInfo = "3xxxx,4xxxx";
                    break;
                case ModbusItemType.RDME:
                    if (address >= 40000 && address <= 49999)
                    {
                        isValid = true;
                    }

                    rangeInfo = "4xxxx";
                    break;
                case ModbusItemType.SCMON:
                    if (address >= 0 && address <= 19999)
                    {
                        isValid = true;
                    }

                    rangeInfo = "0xxxx,1xxxx";
                    break;
                // Each of the three data types has its own bands. Another data type fails with an
                // empty rangeInfo. Child_Create's default of EUHI with SwappedReal must therefore
                // lie in the 4xxxx or 7xxxx band to pass.
                case ModbusItemType.EUHI:
                    if (dataType == ModbusDataType.Scaled)
                    {
                        if (address >= 30000 && address <= 49999)
                        {
                            isValid = true;
                        }

                        rangeInfo = "3xxxx,4xxxx";
                    }
                    else if (dataType == ModbusDataType.Real)
                    {
                        if ((address >= 20000 && address <= 29999) || (address >= 40000 && address <= 49999))
                        {
                            isValid = true;
                        }

                        rangeInfo = "2xxxx,4xxxx";
                    }
                    else if (dataType == ModbusDataType.SwappedReal)
                    {
                        if ((address >= 40000 && address <= 49999) || (address >= 70000 && address <= 79999))
                        {
                            isValid = true;
                        }

                        rangeInfo = "4xxxx,7xxxx";
                    }

                    break;
                case ModbusItemType.SCDOW:
                case ModbusItemType.SCSEC:
                case ModbusItemType.SCMIN:
                case ModbusItemType.RESULT:
                case ModbusItemType.SCHR:
                case ModbusItemType.CURRENTSTREAM:
                case ModbusItemType.CLEARALARM:
                    if (address >= 40000 && address <= 49999)
                    {
                        isValid = true;
                    }

                    rangeInfo = "4xxxx";
                    break;
                case ModbusItemType.ALARM:
                    if (address >= 0 && address <= 9999)
                    {
                        isValid = true;
                    }

                    rangeInfo = "0xxxx";
                    break;
                case ModbusItemType.ANALYZERSTATUS:
                    if (address >= 0 && address <= 9999)
                    {
                        isValid = true;
                    }

                    rangeInfo = "0xxxx";
                    break;
                case ModbusItemType.PROGRAMRUN:
                    if (address >= 0 && address <= 9999)
                    {
                        isValid = true;
                    }

                    rangeInfo = "0xxxx";
                    break;
                // Item types with no case above are not range-checked at all.
                default:
                    isValid = true;
                    break;
            }

            // The message is only built on failure, filling in the type name and the collected
            // band list.
            if (!isValid)
            {
                e.Description = CommonUtilities.MessageBuilder.BuildMessage("steValidation_GcModbusMapItem_ModbusRegisterAddress_CheckRange", "Invalid address for '{0}', valid range is '{1}'.",
                                                            target.ItemType.ToString(),
                                                            rangeInfo);
            }

            return isValid;
        }

        #endregion

        /// <summary>
        /// Private so that instances come from the factory methods below through the data portal.
        /// </summary>
        private GcModbusMapItem()
        {
        }

        /// <summary>
        /// FetchChild routes both arguments to Child_Fetch, which loads the DTO and then runs every
        /// rule.
        /// </summary>
        internal static GcModbusMapItem BuildModbusMapItem(GcAnalyzer analyzer, IDtoGcModbusMapItem dto)
        {
            return DataPortal.FetchChild<GcModbusMapItem>(analyzer, dto);
        }

        /// <summary>
        /// CreateChild routes the arguments to Child_Create, which fills in defaults and the given
        /// address without running the rules.
        /// </summary>
        public static GcModbusMapItem CreateModbusMapItem(GcAnalyzer analyzer, int id, Int32 modbusRegisterAddress)
        {
            return DataPortal.CreateChild<GcModbusMapItem>(analyzer, id, modbusRegisterAddress);
        }

        /// <summary>
        /// Flattens the item and its parent map settings into a fresh DTO for saving. Calling it
        /// resets _valueHasBeenSet, so a second call without a new Value change sends State.Value,
        /// or null, instead of the entered Value.
        /// </summary>
        public IDtoGcModbusMapItem buildInternalDto()
        {
            var dto = new DtoImplementation();

            dto._analyzerId = this.AnalyzerId;
            dto._applicationId = this.ApplicationId;
            dto._dataType = this.DataType;
            dto._description = this.Description;
            dto._hostTagname = this.HostTagname;
            dto._id = this.Id;
            dto._initialValue = this.InitialValue;
            dto._itemType = this.ItemType;
            dto._modbusRegisterAddress = this.ModbusRegisterAddress;
            dto._resultId = this.ResultId;
            dto._streamId = this.StreamId;

            // A Value entered through the setter is sent as is. Otherwise the live state's value
            // is sent when a State entry exists, and null when it does not.
            if (_valueHasBeenSet)
            {
                dto._value = this.Value;
            }
            else
            {
                if (State != null)
                {
                    dto._value = State.Value;
                }
                else
                {
                    dto._value = null;
                }
            }

            // Cleared here so that the entered value is sent only once per change.
            _valueHasBeenSet = false;

            // Bad value, scale factor, slave address and write offset are map-wide settings taken
            // from the map above the list, not from this item.
            GcModbusMap modbusMap = GetParentModbusMap();

            if(modbusMap != null)
            {
                dto._badValue = modbusMap.BadValue;
                dto._scaleFactor = modbusMap.ScaleFactor;
                dto._modbusSlaveAddress = modbusMap.ModbusSlaveAddress1;
                dto._writeOffset = modbusMap.WriteOffset;
            }
            else
            {
                // Without a parent map, the optional settings are null and the slave address is 0.
                dto._badValue = null;
                dto._scaleFactor = null;
                dto._modbusSlaveAddress = 0;
                dto._writeOffset = null;
            }

            dto._euhiAddress = this.EuhiAddress;

            // An Integer SKIPSTREAM is always sent with stream 0, whatever StreamId the item
            // holds.
            if (dto.ItemType == ModbusItemType.SKIPSTREAM && dto.DataType == ModbusDataType.Integer)
            {
                dto._streamId = 0;
            }

            return dto;
        }

        /// <summary>
        /// Climbs two levels, from the item to the list and from the list to the map. It returns
        /// null when either parent is not of the expected type.
        /// </summary>
        private GcModbusMap GetParentModbusMap()
        {
            GcModbusMapItemList modbusMapItemList = this.ParentObject as GcModbusMapItemList;                                // Parent
            GcModbusMap modbusMap = modbusMapItemList != null ? modbusMapItemList.ParentObject as GcModbusMap : null;

            return modbusMap;
        }

        #region Child Data Access
        /// <summary>
        /// Initializes a new GcModbusMapItem object with default values.
        /// </summary>
        private void Child_Create(GcAnalyzer analyzer, int id, Int32 modbusRegisterAddress)
        {
            // Set first, because the name, state and persistence members all dereference
            // ParentAnalyzer.
            this.ParentAnalyzer = analyzer;

            // LoadProperty skips rules and change notifications. The ItemType default therefore
            // does not trigger the setter's address and id reassignment, and the empty Value does
            // not set _valueHasBeenSet.
            LoadProperty(idProperty, id);
            LoadProperty(slaveAddressProperty, 1);
            LoadProperty(descriptionProperty, string.Empty);
            LoadProperty(hostTagnameProperty, analyzer.Name);
            LoadProperty(itemTypeProperty, ModbusItemType.EUHI);
            // An analyzer without an Id is stored as analyzer 0, which OnPropertyChanged and
            // CheckAnalyzerId treat specially.
            if(analyzer.Id.HasValue)
                LoadProperty(analyzerIdProperty, analyzer.Id);
            else
                LoadProperty(analyzerIdProperty, 0);
            LoadProperty(applicationIdProperty, 0);
            LoadProperty(streamIdProperty, 0);
            LoadProperty(resultIdProperty, 0);
            LoadProperty(dataTypeProperty, ModbusDataType.SwappedReal);
            LoadProperty(valueProperty, string.Empty);
            LoadProperty(initialValueProperty, string.Empty);
            LoadProperty(modbusRegisterAddressProperty, modbusRegisterAddress);
            LoadProperty(euhiAddressProperty, null);

            _valueHasBeenSet = false;
        }

        /// <summary>
        /// Loads GcModbusMapItem object from the dto object.
        /// </summary>
        private void Child_Fetch(GcAnalyzer analyzer, IDtoGcModbusMapItem dto)
        {
            // Value is not taken from the DTO; it is reset to empty, so the fetched item has no
            // pending value to send.
            this.ParentAnalyzer = analyzer;

            LoadProperty(idProperty, dto.Id);
            LoadProperty(slaveAddressProperty, dto.ModbusSlaveAddress);
            LoadProperty(descriptionProperty, dto.Description);
            LoadProperty(hostTagnameProperty, dto.HostTagname);
            LoadProperty(itemTypeProperty, dto.ItemType);
            LoadProperty(analyzerIdProperty, dto.AnalyzerId);
            LoadProperty(applicationIdProperty, dto.ApplicationId);
            LoadProperty(streamIdProperty, dto.StreamId);
            LoadProperty(resultIdProperty, dto.ResultId);
            LoadProperty(dataTypeProperty, dto.DataType);
            LoadProperty(initialValueProperty, dto.InitialValue);
            LoadProperty(modbusRegisterAddressProperty, dto.ModbusRegisterAddress);
            LoadProperty(euhiAddressProperty, dto.EuhiAddress);

            // Resets Value after the persisted fields are in place.
            InitValueToEmpty();

            // Runs every rule once after loading, because none of the LoadProperty calls above
            // triggered them.
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// Uses LoadProperty so the reset raises no change notification and cannot set the flag
        /// again.
        /// </summary>
        private void InitValueToEmpty()
        {
            LoadProperty(valueProperty, string.Empty);
            _valueHasBeenSet = false;
        }
        #endregion /* Child Data Access */

        #region Data Access - Update, Insert

        /// <summary>
        /// Updates in the database all changes made to the GcModbusMapItem object.
        /// </summary>
        protected void Child_Update()
        {
            CS3Trace log = this.CS3Trace();
            log.Debug(msg => "Begin");

            IDtoGcModbusMapItemAccessor accessor = GetAccessor();
            // buildInternalDto is evaluated before the reset on the next line, so the update still
            // carries any entered Value.
            accessor.UpdateObject(buildInternalDto());
            this.InitValueToEmpty();

            log.Debug(msg => "End");
        }

        /// <summary>
        /// Inserts a new GcModbusMapItem object in the database.
        /// </summary>
        protected void Child_Insert()
        {
            CS3Trace log = this.CS3Trace();
            log.Debug(msg => "Begin");

            // Insert goes through CmdModbusMapSave with the parent analyzer, not through the
            // accessor that update and delete use.
            CmdModbusMapSave.Execute(this.ParentAnalyzer, buildInternalDto());
            this.InitValueToEmpty();

            log.Debug(msg => "End");
        }

        /// <summary>
        /// Self deletes the ModbusMapItem object from database.
        /// </summary>
        protected void Child_DeleteSelf()
        {
            CS3Trace log = this.CS3Trace();
            log.Debug(msg => "Begin");

            IDtoGcModbusMapItemAccessor accessor = GetAccessor();
            // Delete sends a complete DTO, which also passes through buildInternalDto and so
            // clears _valueHasBeenSet.
            accessor.DeleteObject(buildInternalDto());

            log.Debug(msg => "End");
        }
        #endregion /* Data Access - Insert, Update, Delete */

        private IDtoGcModbusMapItemAccessor GetAccessor()
        {
            // The concrete accessor is chosen by the parent analyzer's Implementation. It is then
            // given that analyzer's connection before use.
            IDtoGcModbusMapItemAccessor accessor = (IDtoGcModbusMapItemAccessor)Lookup.CreateObject(typeof(IDtoGcModbusMapItemAccessor), this.ParentAnalyzer.Implementation);
            accessor.SetConnection(this.ParentAnalyzer.GetConnection());

            return accessor;
        }

        internal void NotifyPropertiesChanged()
        {
            // An empty property name tells data binding that every property changed. It matches
            // none of the branches in the OnPropertyChanged override.
            this.OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// A read-only view of a snapshot. Its internal fields are writable only from this class,
        /// where buildInternalDto fills them.
        /// </summary>
        private class DtoImplementation : IDtoGcModbusMapItem
        {
            internal int _id;
            internal string _hostTagname;
            internal string _description;
            internal ModbusDataType _dataType;
            internal int _modbusRegisterAddress;
            internal int? _analyzerId;
            internal int? _applicationId;
            internal int? _streamId;
            internal int? _resultId;
            internal int? _scaleFactor;
            internal int? _badValue;
            internal ModbusItemType _itemType;
            internal string _value;
            internal int _modbusSlaveAddress;
            internal int? _writeOffset;
            internal string _initialValue;
            internal int? _euhiAddress;
    
            public int Id
            {
                get { return this._id; }
            }

            public string HostTagname
            {
                get { return this._hostTagname; }
            }

            public string Description
            {
                get { return this._description; }
            }

            public ModbusDataType DataType
            {
                get { return this._dataType; }
            }

            public Int32 ModbusRegisterAddress
            {
                get { return this._modbusRegisterAddress; }
            }

            public int? AnalyzerId
            {
                get { return this._analyzerId; }
            }

            public int? ApplicationId
            {
                get { return this._applicationId; }
            }

            public int? StreamId
            {
                get { return this._streamId; }
            }

            public int? ResultId
            {
                get { return this._resultId; }
            }

            public int? ScaleFactor
            {
                get { return this._scaleFactor; }
            }

            public int? BadValue
            {
                get { return this._badValue; }
            }

            public ModbusItemType ItemType
            {
                get { return this._itemType; }
            }

            public string Value
            {
                get { return this._value; }
            }

            public int ModbusSlaveAddress
            {
                get { return this._modbusSlaveAddress; }
            }

            public int? WriteOffset
            {
                get { return this._writeOffset; }
            }

            public string InitialValue
            {
                get { return this._initialValue; }
            }

            public int? EuhiAddress
            {
                get { return this._euhiAddress; }
            }
        }

        internal bool ForceIsDirty 
        {
            get { return _forceIsDirty; }
            set { _forceIsDirty = value; }
	    }

        /// <summary>
        /// True when a tracked property changed or when ForceIsDirty is set. An item with no
        /// property changes but ForceIsDirty set still counts as changed.
        /// </summary>
        public override bool IsDirty
        {
            get { return base.IsDirty || _forceIsDirty; }
        }
	}
}
