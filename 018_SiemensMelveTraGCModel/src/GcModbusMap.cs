/*
 * Holds the Modbus map settings, namely scale factor, bad value, first slave address and write
 * offset, together with the list of map items, as a CSLA child object. Child_Fetch loads the item
 * rows, builds the item list from them, takes the four settings from the first row or falls back
 * to fixed defaults, and then adds range rules taken from the analyzer's "Local Modbus"
 * capabilities and checks them. Child_Update passes the item list to the data portal while its
 * first item is forced dirty.
 */
using System;
using System.Linq;

using Csla;
using Csla.Validation;
using System.Collections.Generic;
using System.Security.Principal;
using System.Collections;
using System.Diagnostics;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces.Capabilities;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable()]
    public class GcModbusMap : GcBusinessBase<GcModbusMap>
    {
        #region CSLA Attribute Methodology

        /// <summary>
        /// Nullable, so its range rules use the nullable variants from GcCommonRules.
        /// </summary>
        static PropertyInfo<int?> scaleFactorProperty = RegisterProperty<int?>(new PropertyInfo<int?>("ScaleFactor", "ScaleFactor"));
        public int? ScaleFactor
        {
            get
            {
                return GetProperty(scaleFactorProperty);
            }
            set
            {
                SetProperty(scaleFactorProperty, value);
            }
        }

        static PropertyInfo<int?> badValueProperty = RegisterProperty<int?>(new PropertyInfo<int?>("BadValue", "BadValue"));
        public int? BadValue
        {
            get
            {
                return GetProperty(badValueProperty);
            }
            set
            {
                SetProperty(badValueProperty, value);
            }
        }

        /// <summary>
        /// A plain int, so it is range-checked with the standard CommonRules integer rules.
        /// </summary>
        static PropertyInfo<int> modbusSlaveAddress1Property = RegisterProperty<int>(new PropertyInfo<int>("ModbusSlaveAddress1", "ModbusSlaveAddress1"));
        public int ModbusSlaveAddress1
        {
            get
            {
                return GetProperty(modbusSlaveAddress1Property);
            }
            set
            {
                SetProperty(modbusSlaveAddress1Property, value);
            }
        }

        /// <summary>
        /// Filled in Child_Fetch; Child_Update saves it only when the field has been loaded.
        /// </summary>
        static PropertyInfo<GcModbusMapItemList> itemListProperty = RegisterProperty<GcModbusMapItemList>(new PropertyInfo<GcModbusMapItemList>("ItemList", "ItemList"));
        public GcModbusMapItemList ItemList
        {
            get
            {
                return GetProperty(itemListProperty);
            }
            set
            {
                SetProperty(itemListProperty, value);
            }
        }


        /// <summary>
        /// Registered through a lambda rather than a name string, and given no range rule in
        /// AddAnalyzerBasedInstanceBusinessRules.
        /// </summary>
        static PropertyInfo<int?> writeOffsetProperty = RegisterProperty<int?>(o => o.WriteOffset);
		public int? WriteOffset 
        {
			get
			{
		    	return this.GetProperty(writeOffsetProperty);
	    	}
	    	set
	    	{
		    	this.SetProperty(writeOffsetProperty, value);
	    	}
		}

        #endregion CSLA Attribute Methodology

        #region Constructor

        private GcModbusMap()
        { /* Require use of factory methods */ }

        #endregion Constructor


        #region Factory Methods

        //IOW, this is not a root object

        public static GcModbusMap GetModbusMap(GcAnalyzer analyzer)
        {
            // Only the analyzer goes to Child_Fetch; the item rows are queried there with empty
            // criteria.
            return DataPortal.FetchChild<GcModbusMap>(analyzer);
        }

        #endregion Factory Methods


        #region Business Logic

        #region Rules

        /// <summary>
        /// Add instance-based business rules.
        /// </summary>
        protected void AddAnalyzerBasedInstanceBusinessRules(GcAnalyzer analyzer)
        {
            #region Declarations

            // Every bound starts at the full int range, so when the analyzer lacks a "Local
            // Modbus" interface the rules added below accept any value.
            int localModbusMinScaleFactor = int.MinValue;
            int localModbusMaxScaleFactor = int.MaxValue;
            int localModbusMinBadValue = int.MinValue;
            int localModbusMaxBadValue = int.MaxValue;
            int localModbusMinSlaveAddress = int.MinValue;
            int localModbusMaxSlaveAddress = int.MaxValue;

            ILogicalInterface logicalInterface;

            GcAnalyzerCapabilities capabilities = analyzer.Capabilities;
            
            #region Local Modbus

            // When the interface is present, all six bounds are read from its Properties and cast
            // to int, and none of them keeps the int default.
            if (capabilities.Capabilities.LogicalInterfacesList.TryGetValue("Local Modbus", out logicalInterface))
            {
                localModbusMinScaleFactor = (int)logicalInterface.Properties["ScaleFactor Low"];
                localModbusMaxScaleFactor = (int)logicalInterface.Properties["ScaleFactor High"];

                localModbusMinBadValue = (int)logicalInterface.Properties["BadValue Low"];
                localModbusMaxBadValue = (int)logicalInterface.Properties["BadValue High"];

                localModbusMinSlaveAddress = (int)logicalInterface.Properties["SlaveAddress Low"];
                localModbusMaxSlaveAddress = (int)logicalInterface.Properties["SlaveAddress High"];
            }

            #endregion Local Modbus

            #endregion Declarations


            #region Numeric ranges following...:

            // Each property gets a min rule and a max rule. For example, with "ScaleFactor Low" 0
            // and "ScaleFactor High" 100, a ScaleFactor of 150 breaks only the max rule.
            ValidationRules.AddInstanceRule(GcCommonRules.NullableIntegerMinValue, new CommonRules.IntegerMinValueRuleArgs(scaleFactorProperty, localModbusMinScaleFactor));
            ValidationRules.AddInstanceRule(GcCommonRules.NullableIntegerMaxValue, new CommonRules.IntegerMaxValueRuleArgs(scaleFactorProperty, localModbusMaxScaleFactor));
             
            ValidationRules.AddInstanceRule(GcCommonRules.NullableIntegerMinValue, new CommonRules.IntegerMinValueRuleArgs(badValueProperty, localModbusMinBadValue));
            ValidationRules.AddInstanceRule(GcCommonRules.NullableIntegerMaxValue, new CommonRules.IntegerMaxValueRuleArgs(badValueProperty, localModbusMaxBadValue));

            ValidationRules.AddInstanceRule(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs(modbusSlaveAddress1Property, localModbusMinSlaveAddress));
            ValidationRules.AddInstanceRule(CommonRules.IntegerMaxValue, new CommonRules.IntegerMaxValueRuleArgs(modbusSlaveAddress1Property, localModbusMaxSlaveAddress));
            #endregion Numeric ranges following...

        }

        /// <summary>
        /// True when min &lt;= value &lt;= max, both ends included: inRange(1, 5, 4) is false and
        /// inRange(1, 4, 4) is true.
        /// </summary>
        bool inRange(int min, int value, int max)
        {
            if (value >= min && value <= max)
            {
                return true;
            }
            else
            {
                return false;
            }
        }




        #endregion Rules

      

        #endregion Business Logic


        #region DataAccess

        /// <summary>
        /// The order matters here: connection, ParentAnalyzer, properties, then the rules and a
        /// full check, so the rules judge the loaded values.
        /// </summary>
        private void Child_Fetch(GcAnalyzer analyzer) 
        {
            IDtoGcModbusMapItemAccessor dataAccess = (IDtoGcModbusMapItemAccessor)Lookup.CreateObject(typeof(IDtoGcModbusMapItemAccessor), analyzer.Implementation);
            dataAccess.SetConnection(analyzer.GetConnection());
            // Set before the item list and the rules are built, because the rule setup below needs
            // ParentAnalyzer to be complete.
            base.ParentAnalyzer = analyzer;

            // No fields are set on the criteria, so the query returns whatever the accessor yields
            // for default criteria.
            DtoGcModbusMapItemCriteria criteria = new DtoGcModbusMapItemCriteria();

            IList<IDtoGcModbusMapItem> dtoList = dataAccess.QueryList(criteria);

            //populate list from database 
            LoadProperty(itemListProperty, GcModbusMapItemList.GetModbusMapItemList(analyzer, dtoList));

            // Only the first row supplies the four settings; the same columns on later rows are
            // not read.
            if (dtoList != null && dtoList.Count > 0)
            {
                LoadProperty(scaleFactorProperty, dtoList[0].ScaleFactor);
                LoadProperty(badValueProperty, dtoList[0].BadValue);
                LoadProperty(modbusSlaveAddress1Property, dtoList[0].ModbusSlaveAddress);
                LoadProperty(writeOffsetProperty, dtoList[0].WriteOffset);
            }
            else
            {
                //set defaults
                LoadProperty(scaleFactorProperty, 9999);
                // These defaults apply when the query gives a null or empty list; they are then
                // checked against the same range rules as loaded values.
                LoadProperty(badValueProperty, 65535);
                LoadProperty(modbusSlaveAddress1Property, 1);
                LoadProperty(writeOffsetProperty, 20);
            }

            //----------------------------------------
            // Add instance-based business rules.
            //----------------------------------------
            AddAnalyzerBasedInstanceBusinessRules(analyzer); // Must be done after ParentAnalyzer is complete, and during Create() and Fetch()
            //----------------------------------------

            //force the rules to check all tests
            ValidationRules.CheckRules();

        }

        // CHILD UPDATE
        protected void Child_Update()
        {
            // Writes Begin and End debug traces around the item-list save.
            CS3Trace log = this.CS3Trace();
            log.Debug(msg => "Begin");
            this.CS3Trace();
            

            #region Business logic

            #region Update Modbus Item List if Item List has items

            // If the item list was never loaded, nothing is saved.
            if (FieldManager.FieldExists(itemListProperty))
            {
                if (ItemList.Count > 0)
                {
                    // The first item is marked dirty so that it takes part in UpdateChild even if
                    // it has not been edited.
                    ItemList[0].ForceIsDirty = true;
                }
                // ReadProperty gets the list without the property-access checks that the ItemList
                // getter runs through GetProperty.
                DataPortal.UpdateChild(ReadProperty(itemListProperty));
                if (ItemList.Count > 0)
                {
                    // The flag is cleared again after the save so the item does not stay dirty.
                    ItemList[0].ForceIsDirty = false;
                }
            }


            #endregion Update Modbus Item List if Item List has items
            
            #endregion Business logic
            
            log.Debug(msg => "End");

        }

        #endregion DataAccess
    }
}
