/*
 * Keeps the ordered set of Modbus map items for one analyzer and hands out item ids and holding
 * register addresses for new entries. New items get an id one above the largest in use and the
 * first register address, counting up from 40001, that is not already covered by an item's
 * physical length. An EUHI item is linked to its base result only by register address: the base
 * stores the EUHI item's address in EuhiAddress. Removing an EUHI item looks that base up again
 * and revalidates it. Lists are loaded through the CSLA data portal, which calls Child_Fetch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcModbusMapItemList : GcBusinessListBase<GcModbusMapItemList, GcModbusMapItem>
        {

        #region Factory Methods
        private GcModbusMapItemList()
            {
            /* require use of factory methods */
            }
            /// <summary>
            /// Runs through DataPortal.FetchChild, which calls the private Child_Fetch below with
            /// the same analyzer and DTO list.
            /// </summary>
            internal static GcModbusMapItemList GetModbusMapItemList(GcAnalyzer analyzer, IList<IDtoGcModbusMapItem> list)
            {
                return Csla.DataPortal.FetchChild<GcModbusMapItemList>(analyzer, list);
            }

        #endregion

        #region Factory Methods

        public GcModbusMapItem CreateNewModbusMapItem()
            {

            // The id and the address are worked out separately: the id from the largest Id, the
            // address from the first free register run.
            int nextModbusId = FindNextValidmodbusId(0);
            int nextModbusRegisterAddress = FindNextValidmodbusRegisterAddress(40001);



            GcModbusMapItem modbusMapItem = GcModbusMapItem.CreateModbusMapItem(
                ParentAnalyzer,
            nextModbusId, nextModbusRegisterAddress);
            // The item is added before its rules are checked, so rules that look at the rest of
            // the list can see it.
            this.Add(modbusMapItem);

            modbusMapItem.CheckValidationRules();
            return modbusMapItem;
            }

        /// <summary>
        /// Builds the EUHI companion of baseResult: it copies the base's analyzer, application,
        /// stream, result and tag, and always uses the Real data type.
        /// </summary>
        public GcModbusMapItem CreateEuhiModbusMapItem(GcModbusMapItem baseResult)
            {
            int nextModbusId = FindNextValidmodbusId(0);
            int nextModbusRegisterAddress = FindNextValidmodbusRegisterAddress(40001);



            GcModbusMapItem modbusMapItem = GcModbusMapItem.CreateModbusMapItem(
                ParentAnalyzer,
            nextModbusId, nextModbusRegisterAddress);
            modbusMapItem.ItemType = ModbusItemType.EUHI;

            modbusMapItem.AnalyzerId = baseResult.AnalyzerId;
            modbusMapItem.ApplicationId = baseResult.ApplicationId;
            modbusMapItem.StreamId = baseResult.StreamId;
            modbusMapItem.ResultId = baseResult.ResultId;
            modbusMapItem.HostTagname = baseResult.HostTagname;

            modbusMapItem.DataType = ModbusDataType.Real;

            // If the base already has an EUHI address, the new item takes that address instead of
            // the computed free one.
            if (baseResult.EuhiAddress != null)
                modbusMapItem.ModbusRegisterAddress = (int)baseResult.EuhiAddress;
            // This links the pair in both directions. FindResultForEuhi relies on the base's
            // EuhiAddress matching the EUHI item's register address.
            baseResult.EuhiAddress = modbusMapItem.ModbusRegisterAddress;
            this.Add(modbusMapItem);
            modbusMapItem.CheckValidationRules();
            // The base is revalidated and its property changes are raised, because its rules may
            // depend on the EUHI item that now exists.
            baseResult.CheckValidationRules();
            baseResult.NotifyPropertiesChanged();
            return modbusMapItem;

            }

        /// <summary>
        /// The linked base is looked up before the removal, while the item is still at this index.
        /// It is revalidated after the removal, so its rules see the EUHI item gone.
        /// </summary>
        protected override void RemoveItem(int index)
            {
            GcModbusMapItem euhiOfBase = FindResultForEuhi(this[index]);
            base.RemoveItem(index);

            if (euhiOfBase != null)
                {
                euhiOfBase.CheckValidationRules();
                euhiOfBase.NotifyPropertiesChanged();
                }
            }


        /// <summary>
        /// Returns null unless item is an EUHI item. If several items carry the same EuhiAddress,
        /// only the first one is returned.
        /// </summary>
        private GcModbusMapItem FindResultForEuhi(GcModbusMapItem item)
            {
            if ((item != null)
                && (item.ItemType == ModbusItemType.EUHI))
                {
                return this.FirstOrDefault(p => p.EuhiAddress == item.ModbusRegisterAddress);
                }
            return null;
            }

        /// <param name="startAddress">should be 40001 or 30001 </param>
        public int FindNextValidmodbusRegisterAddress(int startAddress)
            {
            // Walks the items in address order and moves currentAddress past each item that begins
            // exactly at it. For example, items at 40001 (length 2), 40003 (length 2) and 40007
            // give 40005. Any other address at or above the start, whether past currentAddress or
            // inside an earlier item's span, ends the scan.
            int currentAddress = startAddress;
            var modbusAddresses = this.Select(p => new { address = p.ModbusRegisterAddress, length = p.PhysicalLength })
            .OrderBy(k => k.address);

            foreach (var regAdr in modbusAddresses)
                {
                if (regAdr.address < startAddress)
                    continue;
                else if (regAdr.address == currentAddress)
                    currentAddress += regAdr.length;
                else
                    break; //a gap was found
                }

            return currentAddress;
            }

        private int FindNextValidmodbusId(int startId)
            {
            int nextValidmodbusId = startId;
            // With an empty list this returns startId + 1, which is 1 for the callers here. Ids
            // below the largest are never reused.
            foreach (GcModbusMapItem modbusMapItem in this)
                {
                if (modbusMapItem.Id > nextValidmodbusId)
                    nextValidmodbusId = modbusMapItem.Id;
                }

            nextValidmodbusId++;

            return nextValidmodbusId;

            }

        private void Child_Fetch(GcAnalyzer analyzer, IList<IDtoGcModbusMapItem> list)
            {
            // List-changed events are turned off during the bulk load so that listeners are not
            // notified once per added item.
            this.RaiseListChangedEvents = false;
            foreach (IDtoGcModbusMapItem item in list)
                {
                GcModbusMapItem modbusMapItem = null;
                modbusMapItem = GcModbusMapItem.BuildModbusMapItem(analyzer, item);

                this.Add(modbusMapItem);
                }

            this.RaiseListChangedEvents = true;
            }
        #endregion

    }
}
