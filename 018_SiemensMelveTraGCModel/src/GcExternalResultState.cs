using System;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// GcExternalResultState (read only object).<br/>
    /// This is a generated <see cref="GcExternalResultState"/> business object.
    /// </summary>
    [Serializable()]
    public class GcExternalResultState : GcBindableReadOnlyBase<GcExternalResultState>
    {
        #region Business Properties

        /// <summary>
        /// Maintains metadata about <see cref="AnalyzerId"/> property.
        /// </summary>
        private static readonly PropertyInfo<int> analyzerIdProperty = RegisterProperty<int>(o => o.AnalyzerId);
        /// <summary>
        /// Gets the Analyzer Id.
        /// </summary>
        /// <value>The Analyzer Id.</value>
        public int AnalyzerId
        {
            get { return GetProperty<int>(analyzerIdProperty); }
        }

        /// <summary>
        /// Maintains metadata about <see cref="RemoteApplication"/> property.
        /// </summary>
        private static readonly PropertyInfo<int?> remoteApplicationProperty = RegisterProperty<int?>(o => o.RemoteApplication);
        /// <summary>
        /// Gets the Remote Application.
        /// </summary>
        /// <value>The Remote Application.</value>
        public int? RemoteApplication
        {
            get { return GetProperty<int?>(remoteApplicationProperty); }
        }

        /// <summary>
        /// Maintains metadata about <see cref="RemoteStream"/> property.
        /// </summary>
        private static readonly PropertyInfo<int?> remoteStreamProperty = RegisterProperty<int?>(o => o.RemoteStream);
        /// <summary>
        /// Gets the Remote Stream.
        /// </summary>
        /// <value>The Remote Stream.</value>
        public int? RemoteStream
        {
            get { return GetProperty<int?>(remoteStreamProperty); }
        }

        /// <summary>
        /// Maintains metadata about <see cref="Id"/> property.
        /// </summary>
        private static readonly PropertyInfo<int?> idProperty = RegisterProperty<int?>(o => o.Id);
        /// <summary>
        /// Gets the Result Id.
        /// </summary>
        /// <value>The Result Id.</value>
        public int? Id
        {
            get { return GetProperty<int?>(idProperty); }
        }

        /// <summary>
        /// Maintains metadata about <see cref="Name"/> property.
        /// </summary>
        private static readonly PropertyInfo<string> nameProperty = RegisterProperty<string>(o => o.Name);
        /// <summary>
        /// Gets the Name.
        /// </summary>
        /// <value>The Name.</value>
        public string Name
        {
            get { return GetProperty<string>(nameProperty); }
        }

        /// <summary>
        /// Maintains metadata about <see cref="Status"/> property.
        /// </summary>
        private static readonly PropertyInfo<ResultStatusType> statusProperty = RegisterProperty<ResultStatusType>(o => o.Status);
        /// <summary>
        /// Gets the Result Status.
        /// </summary>
        /// <value>The Result Status.</value>
        public ResultStatusType Status
        {
            get { return GetProperty<ResultStatusType>(statusProperty); }
        }

        /// <summary>
        /// Maintains metadata about <see cref="Timestamp"/> property.
        /// </summary>
        private static readonly PropertyInfo<DateTime?> timestampProperty = RegisterProperty<DateTime?>(o => o.Timestamp);
        /// <summary>
        /// Gets the Timestamp.
        /// </summary>
        /// <value>The Timestamp.</value>
        public DateTime? Timestamp
        {
            get { return GetProperty<DateTime?>(timestampProperty); }
        }

        /// <summary>
        /// Maintains metadata about <see cref="SavedValue"/> property.
        /// </summary>
        private static readonly PropertyInfo<double?> savedValueProperty = RegisterProperty<double?>(o => o.SavedValue);
        /// <summary>
        /// Gets the Saved Value.
        /// </summary>
        /// <value>The Saved Value.</value>
        public double? SavedValue
        {
            get { return GetProperty<double?>(savedValueProperty); }
        }

        #endregion

        #region Factory Methods


        /// <summary>
        /// Private so that instances are only made through BuildExternalResult.
        /// </summary>
        private GcExternalResultState() { /* Prevent direct creation */ }


        /// <summary>
        /// Builds one item from a notification or query result; the analyzer is passed through to
        /// Child_Fetch.
        /// </summary>
        internal static GcExternalResultState BuildExternalResult(GcAnalyzer analyzer, IDtoGcExternalResultState elem)
        {
            return DataPortal.FetchChild<GcExternalResultState>(analyzer, elem);
        }
        #endregion

        #region Data Access

        /// <summary>
        /// Loads a <see cref="GcExternalResultState"/> object from the given data transfer object.
        /// </summary>
        /// <param name="analyzer">The analyzer the result belongs to.</param>
        /// <param name="dto">The data transfer object to use.</param>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcExternalResultState dto)
        {
            CS3Trace trace = this.CS3Trace();
            trace.Debug(msg => "Begin");

            // LoadProperty sets values without raising change notifications, which suits first
            // construction; Refresh uses SetProperty instead.
            LoadProperty<int>(analyzerIdProperty, dto.AnalyzerId);
            LoadProperty<int?>(remoteApplicationProperty, dto.RemoteApplication);
            LoadProperty<int?>(remoteStreamProperty, dto.RemoteStream);
            LoadProperty<int?>(idProperty, dto.Id);
            LoadProperty<string>(nameProperty, dto.Name);
            LoadProperty<ResultStatusType>(statusProperty, dto.Status);
            LoadProperty<DateTime?>(timestampProperty, dto.Timestamp);
            LoadProperty<double?>(savedValueProperty, dto.SavedValue);

            trace.Debug(msg => "End");
        }


        /// <summary>
        /// Refreshes this item from an update notification; a notification without a value object
        /// leaves it unchanged.
        /// </summary>
        private void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcExternalResultState> e)
        {
            IDtoGcExternalResultState dto = e.ValueObject;
            if (dto != null)
            {
                Refresh(dto);              
            }
        }

        /// <summary>
        /// Replaces every field, including the key fields, with the values from the data transfer
        /// object. SetProperty raises property change notifications so bound views see the new
        /// values, and per CSLA behaviour only for values that actually differ.
        /// </summary>
        internal void Refresh(IDtoGcExternalResultState dto)
        {

            this.SetProperty<int>(analyzerIdProperty, dto.AnalyzerId);
            this.SetProperty<int?>(remoteApplicationProperty, dto.RemoteApplication);
            this.SetProperty<int?>(remoteStreamProperty, dto.RemoteStream);
            this.SetProperty<int?>(idProperty, dto.Id);
            this.SetProperty<string>(nameProperty, dto.Name);
            this.SetProperty<ResultStatusType>(statusProperty, dto.Status);
            this.SetProperty<DateTime?>(timestampProperty, dto.Timestamp);
            this.SetProperty<double?>(savedValueProperty, dto.SavedValue);           
        }

        /// <summary>
        /// Both overrides only pass through to the base class; they keep the hooks in one place for
        /// later handling of property changes.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
        }

        protected override void OnPropertyChanging(string propertyName)
        {
            base.OnPropertyChanging(propertyName);
        }


        #endregion

    }
}
