/*
 * Builds and keeps current a read-only list of Modbus register states for one analyzer.
 * Child_Fetch creates an active data source for the analyzer, queries its current items,
 * subscribes to its update event, then fills the list through the item factory. Later
 * notifications from that source update, add or remove items matched by register address, each
 * time briefly lifting the read-only flag and stamping LastUpdate. Release disposes the data
 * source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;

using Csla;
using Csla.Validation;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// This class contains the ModbusMap item states for an analyzer object;
    /// an instance of GcModbusMapItemState is created for each Modbus register
    /// reported by the analyzer.
    /// 
    /// The Active Data Source will be invoked to obtain the ModbusMap item states.
    /// </summary>
    [Serializable()]
    public class GcModbusMapItemStateList : GcReadOnlyListBase<GcModbusMapItemStateList, GcModbusMapItemState>, INotifyPropertyChanged
    {
        /// <summary>
        /// Created in Child_Fetch and disposed in Release; its Analyzer is also used when building
        /// items for Insert notifications.
        /// </summary>
        private ActiveDataSource<IDtoGcModbusMapItemState, IDtoGcModbusMapItemStateAccessor, DtoGcModbusMapItemStateCriteria> _ads;

        DateTime _lastUpdate;

        /// <summary>
        /// Indicates the DateTime on which the
        /// List was last updated.
        /// </summary>
        public DateTime LastUpdate
        {
            get
            {
                return _lastUpdate;
            }
            set
            {
                SetProperty<DateTime>("LastUpdate", ref _lastUpdate, value);
            }
        }

        private GcModbusMapItemStateList()
        { /* Require use of factory method */ }

        internal static GcModbusMapItemStateList GetGcModbusMapItemStateList(GcAnalyzer analyzer)
        {
            return DataPortal.FetchChild<GcModbusMapItemStateList>(analyzer);
        }
        
        //called by Framework during a fetch operation
        private void Child_Fetch(GcAnalyzer analyzer)
        {
            _ads = new ActiveDataSource<IDtoGcModbusMapItemState, IDtoGcModbusMapItemStateAccessor, DtoGcModbusMapItemStateCriteria>(analyzer);
            // The criteria object is created with no settings, so the query is not narrowed by
            // anything set here.
            IList<IDtoGcModbusMapItemState> items = _ads.QueryActiveList(new DtoGcModbusMapItemStateCriteria());

            _ads.UpdateEvent += new EventHandler<GenericEventArgs<IDtoGcModbusMapItemState>>(accessor_UpdateEvent);

            // List change events stay off while the initial items are added and are turned back on
            // once loading ends.
            this.RaiseListChangedEvents = false;
            // The list is read-only outside these short windows, so every Items change is wrapped
            // in IsReadOnly false then true.
            IsReadOnly = false;
            GcModbusMapItemState item;
            foreach (IDtoGcModbusMapItemState dto in items)
            {
                item = GcModbusMapItemState.BuildModbusMapItemState(analyzer, dto);
                base.Items.Add(item);
            }
            // Stamped once after the whole load, in local time, not once per item.
            LastUpdate = System.DateTime.Now;
            IsReadOnly = true;
            this.RaiseListChangedEvents = true;
        }

        void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcModbusMapItemState> e)
        {
            IDtoGcModbusMapItemState dto = e.ValueObject;
            if (dto != null)
            {
                // An Update finds the first item whose ModbusRegisterAddress equals the DTO's and
                // refreshes it in place; if no item matches, the notification is dropped.
                if (e.NotificationType == ActiveDataNotificationType.Update)
                {
                    GcModbusMapItemState item = this.FirstOrDefault(p => p.ModbusRegisterAddress == (dto.ModbusRegisterAddress));
                    if (item != null)
                    {
                        IsReadOnly = false;
                        LastUpdate = System.DateTime.Now;
                        item.Refresh(dto);
                        IsReadOnly = true;
                    }
                }
                else if (e.NotificationType == ActiveDataNotificationType.Insert)
                {
                    // An Insert adds a new item without looking for an existing one, so an address
                    // already in the list would then appear twice, and Update or Delete would
                    // reach only the first.
                    GcModbusMapItemState item = GcModbusMapItemState.BuildModbusMapItemState(_ads.Analyzer, dto);
                    this.RaiseListChangedEvents = true;
                    IsReadOnly = false;
                    LastUpdate = System.DateTime.Now;
                    base.Items.Add(item);
                    IsReadOnly = true;
                }
                else if (e.NotificationType == ActiveDataNotificationType.Delete)
                {
                    // A Delete removes the first item with the same address; an unknown address
                    // leaves the list unchanged.
                    GcModbusMapItemState item = this.FirstOrDefault(p => p.ModbusRegisterAddress == (dto.ModbusRegisterAddress));
                    if (item != null)
                    {
                        IsReadOnly = false;
                        LastUpdate = System.DateTime.Now;
                        base.Items.Remove(item);
                        IsReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// Deregister event handlers and release memory objects held by this container/wrapper class.
        /// </summary>
        public override void Release()
        {
            base.Release();
            // _ads is null if Child_Fetch never ran, hence the check before disposing.
            if (_ads != null)
                _ads.Dispose();
        }
    }
}
