/*
 * Wraps one NamedPeak for binding, exposing its expected retention time and window in display time
 * units while the model stores seconds. Model change notifications for those two properties are
 * re-raised as the view model's own, and validation errors for them come from the model's
 * IDataErrorInfo. The handler attached in the constructor is removed in Dispose, so each instance
 * keeps its model's event subscription until it is disposed.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Csla.Wpf;
using Siemens.MelveTra.GC.GcModel;
using Common;

namespace Siemens.MelveTra.GC.PeakModule
{
    public class PeakVm : ViewModel<NamedPeak>, IDataErrorInfo, IDisposable
    {
        #region Membervariables
        /// <summary>
        /// Flag indicating if this instance is disposed.
        /// </summary>
        protected bool _isDisposed;

        public PeakVm(NamedPeak peak)
        {
            this.ManageObjectLifetime = false;

            this.Model = peak;
            // This subscription links the model's event to this instance until Dispose removes it.
            this.Model.PropertyChanged += new PropertyChangedEventHandler(this.OnModelPropertyChanged);
        }

        /// <summary>
        /// This value is not read from the model. Callers must set it for DetectorName to find a
        /// detector.
        /// </summary>
        public int DetectorId
        { get; set; }

        public string DetectorName
        {
            get
            {
                // Returns an empty string when the parent application or a detector with
                // DetectorId cannot be found.
                string detectorName = string.Empty;
                GcApplication app = AnalyzerContext.GetParentApplication(this.Model);
                if (app != null)
                {
                    AppDetector detector = app.DetectorList.FirstOrDefault(p => p.Id == this.DetectorId);
                    if (detector != null)
                        detectorName = detector.Name;
                }
                return detectorName;
            }
        }

        public float ExpectedRT
        {
            get
            {
                float expectedRT = 0;
                if (this.Model != null)
                {
                    // The getter converts stored seconds to display time, and the setter converts
                    // back, so a value entered in display units is saved in seconds. With no model
                    // set, the getter returns 0 and the setter does nothing.
                    expectedRT = (float)DisplayValueConversion.SecondsToDisplayTime(this.Model.ExpectedRT);
                }
                return expectedRT;
            }
            set
            {
                if (this.Model != null)
                {
                    this.Model.ExpectedRT = (float)DisplayValueConversion.DisplayTimeToSeconds(value);
                }
            }
        }

        public float ExpectedRTWindow
        {
            get
            {
                float expectedRTWindow = 0;
                if (this.Model != null)
                {
                    expectedRTWindow = (float)DisplayValueConversion.SecondsToDisplayTime(this.Model.ExpectedRTWindow);
                }
                return expectedRTWindow;
            }
            set
            {
                if (this.Model != null)
                {
                    this.Model.ExpectedRTWindow = (float)DisplayValueConversion.DisplayTimeToSeconds(value);
                }
            }
        }

        #endregion

        #region Methods

        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these two names are re-raised, matching the two converted properties. Other
            // model changes are not forwarded.
            if (e.PropertyName == "ExpectedRT" ||
                e.PropertyName == "ExpectedRTWindow")
            {
                this.OnPropertyChanged(e.PropertyName);
            }
        }

        #region IDataErrorInfo Members

        string IDataErrorInfo.Error
        {
            get { return ((IDataErrorInfo)this.Model).Error; }
        }

        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                string result = null;
                // Only the two converted properties get model validation. Any other name returns
                // null, which binding treats as no error.
                switch (propertyName)
                {
                    case "ExpectedRT":
                    case "ExpectedRTWindow":
                        result = ((IDataErrorInfo)this.Model)[propertyName];
                        break;
                    default:
                        //do nothing
                        break;
                }
                return result;
            }
        }

        #endregion

        #region Dispose pattern

        /// <summary>
        /// Must be implemented to free model from memory. Do not remove.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // If cleanup throws, the flag is reset and the exception rethrown, so the final
            // assignment is skipped and a later Dispose tries again. Once a call succeeds, further
            // calls do nothing.
            if (!this._isDisposed)
            {
                try
                {
                    // First, free own state
                    if (disposing)
                    {
                        // Because dispose is already called there is not need for the
                        // finalizer to be run anymore.
                        System.GC.SuppressFinalize(this);
                    }

                    // Then, free state of referenced objects
                    if (this.Model != null)
                    {
                        // A newly built delegate for the same instance method removes the earlier
                        // subscription, because delegates compare by target and method.
                        this.Model.PropertyChanged -= new PropertyChangedEventHandler(this.OnModelPropertyChanged);
                    }
                }
                catch (Exception)
                {
                    //Need to clean this again later.
                    this._isDisposed = false;
                    throw;
                }
            }
            this._isDisposed = true;
        }

        #endregion Dispose pattern

        #endregion
    }
}
