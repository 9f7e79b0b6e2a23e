using System;
using System.Collections.Generic;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// GcModbusItemTypeInfo contains details about different fields that need to be displayed in configuration screen dynamically for a given ModbusItemType
    /// </summary>
    public class GcModbusItemTypeInfo
    {
        /// <summary>
        /// Gets or sets the ModbusItemType
        /// </summary>
        public ModbusItemType ItemType { get; set; }

        /// <summary>
        /// Gets or sets the ValidAddressRange
        /// </summary>
        public string ValidAddressRange { get; set; }

        /// <summary>
        /// Gets or sets the StartAddress
        /// </summary>
        public int StartAddress { get; set; }

        /// <summary>
        /// Gets or sets the DataTypeDefault value
        /// </summary>
        public ModbusDataType DataTypeDefault { get; set; }

        /// <summary>
        /// Gets or sets the AvailableModbusDataTypeList value.
        /// </summary>
        public IList<ModbusDataType> AvailableModbusDataTypeList { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Euhi Address is visible
        /// </summary>
        public bool IsEuhiAddressVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Analyzer Id is visible
        /// </summary>
        public bool IsAnalyzerIdVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Application Id is visible
        /// </summary>
        public bool IsApplicationIdVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Stream Id is visible
        /// </summary>
        public bool IsStreamIdVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Result Id is visible
        /// </summary>
        public bool IsResultIdVisible { get; set; }

        /// <summary>
        /// Initializes a new instance of the GcModbusItemTypeInfo class.
        /// </summary>
        /// <param name="startAddress">The StartAddress value.</param>
        /// <param name="validAddressRange">The ValidAddressRange value.</param>
        /// <param name="isEuhiAddressVisible">True to show EuhIAddress value.</param>
        /// <param name="isAnalyzerIdVisible">True to show AnalyzerId value.</param>
        /// <param name="isApplicationIdVisible">True to show ApplicationId value .</param>
        /// <param name="isStreamIdVisible">True to show StreamId value.</param>
        /// <param name="isResultIdVisible">True to show ResultId value.</param>
        /// <param name="availableModbusDataTypeList">The AvailalbeModbusDataTypeList value.</param>
        public GcModbusItemTypeInfo(
            int startAddress, string validAddressRange, bool isEuhiAddressVisible, bool isAnalyzerIdVisible, bool isApplicationIdVisible, bool isStreamIdVisible, bool isResultIdVisible, List<ModbusDataType> availableModbusDataTypeList)
        { 
                // The list is stored as given, not copied, so later changes to the caller's list
                // show up here.
                AvailableModbusDataTypeList = availableModbusDataTypeList;
                IsEuhiAddressVisible = isEuhiAddressVisible;
                IsAnalyzerIdVisible = isAnalyzerIdVisible;
                IsApplicationIdVisible = isApplicationIdVisible;
                IsStreamIdVisible = isStreamIdVisible;
                IsResultIdVisible = isResultIdVisible;
                // The range is kept as text for display and is not parsed or checked against
                // StartAddress.
                ValidAddressRange = validAddressRange;
                // ItemType is not set by this constructor; callers assign it afterwards or it
                // stays at the enum default.
                StartAddress = startAddress;

                // Take first item in the list as default
                if (availableModbusDataTypeList != null && availableModbusDataTypeList.Count > 0)
                {
                    // The first data type in the list becomes the default, so callers should put
                    // the preferred type first. With a null or empty list DataTypeDefault keeps
                    // the default value of ModbusDataType.
                    DataTypeDefault = availableModbusDataTypeList[0];
                }
        }
    }
}
