#region using

using System;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
#endregion

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Represents a pic from the analyzer.
    /// </summary>
    [Serializable]
    public class GcSnePic : GcBindableReadOnlyBase<GcSnePic>, IHasIdentificationTag
    {
        #region Properties & Fields

        #region IdentificationTag

        /// <summary>
        /// Provides a display of identification, made of the analyzer's identification tag
        /// followed by ":GcSnePic-" and the hardware id.
        /// </summary>
        public string IdentificationTag
        {
            get
            {
                // The tag depends on the parent analyzer, so reading it before the pic has a
                // parent analyzer depends on what ParentAnalyzer returns then.
                return string.Format("{0}:GcSnePic-{1}", ParentAnalyzer.IdentificationTag, HardwareId);
            }
        }

        #endregion

        #region HardwareId

        private static readonly PropertyInfo<string> hardwareIdProperty = RegisterProperty<string>(c => c.HardwareId);
        
        /// <summary>
        /// Gets or sets the underlying value for the hardware id
        /// </summary>
        /// <value></value>
        public string HardwareId
        {
            get { return GetProperty(hardwareIdProperty); }
            set { SetProperty(hardwareIdProperty, value); }
        }
        #endregion

        #region Address

        private static readonly PropertyInfo<int> addressProperty = RegisterProperty<int>(c => c.Address);

        /// <summary>
        /// gets or sets the Address of this pic
        /// </summary>
        public int Address
        {
            get
            {
                return GetProperty(addressProperty);
            }
            set
            {
                SetProperty(addressProperty, value);
            }
        }

        #endregion

        #region Type

        private static readonly PropertyInfo<SneType> typeProperty = RegisterProperty<SneType>(c => c.Type);

        /// <summary>
        /// Gets or sets the type
        /// </summary>
        /// <value></value>
        public SneType Type
        {
            get { return GetProperty(typeProperty); }
            set { SetProperty(typeProperty, value); }
        }
        #endregion

        #region Number

        private static readonly PropertyInfo<int?> numberProperty = RegisterProperty<int?>(c => c.Number);
        
        /// <summary>
        /// Gets or sets the underlying value for the hardware module number
        /// </summary>
        /// <value></value>
        public int? Number
        {
            get { return GetProperty(numberProperty); }
            set { SetProperty(numberProperty, value); }
        }
        #endregion

        #region Name

        private static readonly PropertyInfo<string> nameProperty = RegisterProperty<string>(c => c.Name);
        
        /// <summary>
        /// Gets or sets the name of this sne
        /// </summary>
        /// <value></value>
        public string Name
        {
            get { return GetProperty(nameProperty); }
            set { SetProperty(nameProperty, value); }
        }
        #endregion

        #region Revision

        private static readonly PropertyInfo<string> revisionProperty = RegisterProperty<string>(c => c.Revision);
        
        /// <summary>
        /// Gets or sets the underlying value for the revision
        /// </summary>
        /// <value></value>
        public string Revision
        {
            get { return GetProperty(revisionProperty); }
            set { SetProperty(revisionProperty, value); }
        }
        #endregion

        #region SerialNumber

        private static readonly PropertyInfo<string> serialNumberProperty = RegisterProperty<string>(c => c.SerialNumber);
        
        /// <summary>
        /// Gets or sets the underlying value for the serial number
        /// </summary>
        /// <value></value>
        public string SerialNumber
        {
            get { return GetProperty(serialNumberProperty); }
            set { SetProperty(serialNumberProperty, value); }
        }
        #endregion

        #region Status

        private static readonly PropertyInfo<SneStatusType> statusProperty = RegisterProperty<SneStatusType>(c => c.Status);
        
        /// <summary>
        /// Gets or sets the status of this pic
        /// </summary>
        /// <value></value>
        public SneStatusType Status
        {
            get { return GetProperty(statusProperty); }
            set { SetProperty(statusProperty, value); }
        }
        #endregion
        #endregion

        #region Constructors

        #region CSLA
        /// <summary>
        /// Empty CSLA constructor required for the serialization architecture.
        /// </summary>
        private GcSnePic()
        {
            /* Require use of factory method */
        }
        #endregion
        #endregion

        #region Factory Methods

        /// <summary>
        /// Builds a <see cref="GcSnePic">GcSnePic</see>.
        /// </summary>
        /// <param name="analyzer">The Analyzer the pic belongs to</param>
        /// <param name="gcSnePicList">The pic List that the current pic is a part of</param>
        /// <param name="dto">a data transfer object</param>
        /// <returns></returns>
        internal static GcSnePic BuildSnePic(GcAnalyzer analyzer, GcSnePicList gcSnePicList, IDtoGcSnePic dto)
        {
            // The list argument is not passed on, so the fetched pic gets only the analyzer and
            // the dto.
            return Csla.DataPortal.FetchChild<GcSnePic>(analyzer, dto);
        }
        #endregion

        #region DataPortal

        #region Child_XXXX

        /// <summary>
        /// Fetch the instance data for the Given analyzer and hardware ID.
        /// This method is used by the Factory method.
        /// </summary>
        /// <param name="analyzer">The analyzer that the pic belongs to</param>
        /// <param name="dto">The data of the pic</param>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcSnePic dto)
        {
            // The trace brackets the load with Begin and End messages, which lets a slow or
            // failing dto read be located in the debug output.
            CS3Trace cs3Trace = this.CS3Trace();
            cs3Trace.Debug((msg) => { return "Begin"; });

            // LoadProperty sets values without running rules or raising change events, which suits
            // the first load of a read-only object.
            LoadProperty(hardwareIdProperty, dto.HardwareId);
            LoadProperty(addressProperty, dto.Address);
            LoadProperty(typeProperty, dto.Type);
            LoadProperty(numberProperty, dto.Number);
            LoadProperty(nameProperty, dto.Name);
            LoadProperty(revisionProperty, dto.Revision);
            LoadProperty(serialNumberProperty, dto.SerialNumber);
            LoadProperty(statusProperty, dto.Status);

            cs3Trace.Debug((msg) => { return "End"; });
        }

        /// <summary>
        /// This handler updates the pic only when the event carries a dto, and nothing in this
        /// class subscribes it to an event.
        /// </summary>
        private void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcSnePic> e)
        {
            if (e.ValueObject != null)
            {
                Refresh(e.ValueObject);
            }
        }
        #endregion

        #region Refresh

        /// <summary>
        /// Refresh this instance
        /// </summary>
        /// <param name="dto">the information to refresh with</param>
        internal void Refresh(IDtoGcSnePic dto)
        {
            // SetProperty is used here and not LoadProperty, so each changed value raises
            // PropertyChanged and bound views show live updates.
            SetProperty(hardwareIdProperty, dto.HardwareId);
            SetProperty(addressProperty, dto.Address);
            SetProperty(typeProperty, dto.Type);
            // Number is nullable, so a module that reports no number is kept as null, not as zero.
            SetProperty(numberProperty, dto.Number);
            SetProperty(nameProperty, dto.Name);
            SetProperty(revisionProperty, dto.Revision);
            SetProperty(serialNumberProperty, dto.SerialNumber);
            SetProperty(statusProperty, dto.Status);
        }
        #endregion
        #endregion

        #region Event Handlers

        /// <summary>
        /// Raises the <see cref="PropertyChanged">PropertyChanged</see> event. 
        /// </summary>
        /// <param name="propertyName">The name of the property that has changed</param>
        protected override void OnPropertyChanged(string propertyName)
        {
            // This only forwards to the base class and is a single place to hook per-property
            // change handling.
            base.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanging">PropertyChanging</see> event. 
        /// </summary>
        /// <param name="propertyName">The name of the property that is changing</param>
        protected override void OnPropertyChanging(string propertyName)
        {
            base.OnPropertyChanging(propertyName);
        }
        #endregion
    }
}
