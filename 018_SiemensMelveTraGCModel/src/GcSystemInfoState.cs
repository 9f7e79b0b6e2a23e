/*
 * Presents an analyzer's system information (OS and BIOS versions, OS date, flash status, carrier
 * mode) as a bindable read-only child object that keeps itself current. Child_Fetch creates an
 * ActiveDataSource for the analyzer, reads the initial DTO from it, loads the fields, and
 * subscribes to its UpdateEvent. Each later update event copies the pushed DTO into the properties
 * with SetProperty. Release disposes the data source and so ends these updates.
 */
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using System;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable()]
    public class GcSystemInfoState : GcBindableReadOnlyBase<GcSystemInfoState>, IDtoGcSystemInfo
    {
        private static PropertyInfo<int> idProperty =
            RegisterProperty<int>(o => o.Id);

        private static PropertyInfo<string> operatingSystemVersionProperty =
            RegisterProperty<string>(o => o.OperatingSystemVersion);

        private static PropertyInfo<string> biosVersionProperty =
            RegisterProperty<string>(o => o.BiosVersion);

        private static PropertyInfo<string> operatingSystemDateProperty =
            RegisterProperty<string>(o => o.OperatingSystemDate);

        private static PropertyInfo<FlashStatusType> flashStatusProperty =
            RegisterProperty<FlashStatusType>(o => o.FlashStatus);

        private static PropertyInfo<CarrierModeType> _carrierModeProperty =
           RegisterProperty<CarrierModeType>(o => o.CarrierMode);

        /// <summary>
        /// Kept for the object's whole lifetime so update events keep arriving; it is null until
        /// Child_Fetch runs.
        /// </summary>
        private ActiveDataSource<IDtoGcSystemInfo,IDtoGcSystemInfoAccessor,DtoGcSystemInfoCriteria> _ads;
        
        #region Properties
        public int Id
        {
            get { return GetProperty<int>(idProperty); }
        }

        public string OperatingSystemVersion
        {
            get { return GetProperty<String>(operatingSystemVersionProperty); }
        }

        public string BiosVersion
        {
            get { return GetProperty<String>(biosVersionProperty); }            
        }

        public string OperatingSystemDate
        {
            get { return GetProperty<String>(operatingSystemDateProperty); }
        }

        /// <summary>
        /// FlashStatus and CarrierMode, unlike the other properties, have public setters.
        /// </summary>
        public FlashStatusType FlashStatus
        {
            get { return GetProperty<FlashStatusType>(flashStatusProperty); }
            set { SetProperty(flashStatusProperty, value); }
        }

        public CarrierModeType CarrierMode
        {
            get { return GetProperty<CarrierModeType>(_carrierModeProperty); }
            set { SetProperty(_carrierModeProperty, value); }
        }

        public bool SupportsCarrierMode
        {
            get { return ParentAnalyzer.Capabilities.Capabilities.SupportsCarrierMode; }
        }

        #endregion


        #region Constructor and Factory Methods

        private GcSystemInfoState() { } // Use factory methods and DataPortal

        /// <summary>
        /// DataPortal.FetchChild constructs the object through the private constructor and calls
        /// Child_Fetch with the analyzer.
        /// </summary>
        internal static GcSystemInfoState BuildSystemInfo(GcAnalyzer analyzer)
        {

            return DataPortal.FetchChild<GcSystemInfoState>(analyzer);

        }



        #endregion


        #region DataAccess 

        protected void Child_Fetch(GcAnalyzer analyzer)
        {
            OBJECT.CS3Trace(this).Debug(msg => "Begin");

            _ads = new ActiveDataSource<IDtoGcSystemInfo, IDtoGcSystemInfoAccessor, DtoGcSystemInfoCriteria>(analyzer);
            // The first values come from this synchronous read; the handler below only reacts to
            // later pushes.
            var dto = _ads.ReadActiveObject( new DtoGcSystemInfoCriteria());
            _ads.UpdateEvent += accessor_UpdateEvent;
            
            // LoadProperty sets the initial state quietly, without property-change notifications.
            LoadProperty<int>(idProperty, dto.Id);
            LoadProperty<string>(operatingSystemVersionProperty, dto.OperatingSystemVersion);
            LoadProperty<string>(biosVersionProperty, dto.BiosVersion);
            LoadProperty<string>(operatingSystemDateProperty, dto.OperatingSystemDate);
            LoadProperty<FlashStatusType>(flashStatusProperty, dto.FlashStatus);
            LoadProperty<CarrierModeType>(_carrierModeProperty, dto.CarrierMode);

            OBJECT.CS3Trace(this).Debug(msg => "End");
        }

        /// <summary>
        /// SetProperty, unlike LoadProperty in Child_Fetch, goes through the base class's change
        /// handling, so bound views can see values pushed from the source even though most
        /// properties have no public setter.
        /// </summary>
        void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcSystemInfo> e)
        {
            OBJECT.CS3Trace(this).Debug(msg => "Begin");

            var dto = e.ValueObject;
            
            SetProperty<int>(idProperty, dto.Id);
            SetProperty<string>(operatingSystemVersionProperty, dto.OperatingSystemVersion);
            SetProperty<string>(biosVersionProperty, dto.BiosVersion);
            SetProperty<string>(operatingSystemDateProperty, dto.OperatingSystemDate);
            SetProperty<FlashStatusType>(flashStatusProperty, dto.FlashStatus);
            SetProperty<CarrierModeType>(_carrierModeProperty, dto.CarrierMode);
         
            OBJECT.CS3Trace(this).Debug(msg => "End");
        }


        /// <summary>
        /// The null check covers an object that was released without ever being fetched.
        /// </summary>
        public override void Release()
        {
            base.Release();
            if(_ads != null)
                _ads.Dispose();
        }

        #endregion

    }
}
