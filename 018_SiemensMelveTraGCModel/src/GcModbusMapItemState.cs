using System;
using System.Linq;
using System.Reflection;

using Csla;
using Csla.Validation;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// This class contains the ModbusMap item state information for a single
    /// analyzer, such as its most recent value of a requested ModbusMap item.
    /// </summary>
    [Serializable()]
    public class GcModbusMapItemState : GcBindableReadOnlyBase<GcModbusMapItemState>
    {
        #region Business Methods

        private static PropertyInfo<int> modbusRegisterAddressProperty = RegisterProperty<int>(c => c.ModbusRegisterAddress);
        /// <summary>
        /// Gets or sets the RegisterAddress
        /// </summary>
        /// <value>The RegisterAddress.</value>
        public int ModbusRegisterAddress
        {
            get { return GetProperty(modbusRegisterAddressProperty); }
            set { SetProperty(modbusRegisterAddressProperty, value); }
        }

        private static PropertyInfo<string> valueProperty = RegisterProperty<string>(c => c.Value);
        /// <summary>
        /// Gets or sets the RegisterValue
        /// </summary>
        /// <value>The RegisterValue.</value>
        public string Value
        {
            get { return GetProperty(valueProperty); }
            set { SetProperty(valueProperty, value); }
        }

        private static PropertyInfo<DateTime?> lastReceivedProperty = RegisterProperty<DateTime?>(c => c.LastReceived);
        /// <summary>
        /// Gets or sets the The time stamp of the last time the value
        /// of the register was received.
        /// </summary>
        /// <value>The LastReceived.</value>
        /// <seealso cref="SupportsLastReceivedAndUsed"/>
        public DateTime? LastReceived
        {
            get { return GetProperty(lastReceivedProperty); }
            set { SetProperty(lastReceivedProperty, value); }
        }

        /// <summary>
        /// Indicates whether or not this register supports: LastReceived, and LastUsed.
        /// </summary>
        public bool SupportsLastReceivedAndUsed 
        {
            get 
            {
                // This reads the analyzer's capabilities on each call, so it needs ParentAnalyzer
                // to be set.
                return ParentAnalyzer.Capabilities.Capabilities.SupportsLastReceivedAndUsed;
            }
        }
        #endregion

        #region Constructors

        private GcModbusMapItemState()
            : base()
        {
            /* require use of factory methods */
        }
        #endregion

        #region Factory Methods

        internal static GcModbusMapItemState BuildModbusMapItemState(GcAnalyzer analyzer, IDtoGcModbusMapItemState dto)
        {
            // Items are built only through the data portal, so Child_Fetch runs and the item is
            // marked as a child.
            return DataPortal.FetchChild<GcModbusMapItemState>(analyzer, dto);
        }

        /// <summary>
        /// Loads a GcModbusMapItemState instance from the DTO object supplied.
        /// Called by the Framework.
        /// </summary>
        /// <param name="dto">The DTO.</param>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcModbusMapItemState dto)
        {
            var trace = OBJECT.CS3Trace(this);
            trace.Debug(msg => "Begin");

            // LoadProperty sets the values without change notification, since the item is still
            // being built.
            LoadProperty<int>(modbusRegisterAddressProperty, dto.ModbusRegisterAddress);
            LoadProperty<string>(valueProperty, dto.Value);
            LoadProperty<DateTime?>(lastReceivedProperty, dto.LastReceived);

            trace.Debug(msg => "End");
        }

        /// <summary>
        /// This handler is not attached anywhere in this class. Refreshes normally come through the
        /// owning list's handler.
        /// </summary>
        void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcModbusMapItemState> e)
        {
            if (e.ValueObject != null)
                Refresh(e.ValueObject);
        }

        /// <summary>
        /// SetProperty raises change notification for each field. The register address is rewritten
        /// too, although the list only calls this for an item with a matching address.
        /// </summary>
        internal void Refresh(IDtoGcModbusMapItemState dto)
        {
            this.SetProperty<int>(modbusRegisterAddressProperty, dto.ModbusRegisterAddress);
            this.SetProperty<string>(valueProperty, dto.Value);
            this.SetProperty<DateTime?>(lastReceivedProperty, dto.LastReceived);
        }
        #endregion

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
        }

        protected override void OnPropertyChanging(string propertyName)
        {
            base.OnPropertyChanging(propertyName);
        }
    }
}
