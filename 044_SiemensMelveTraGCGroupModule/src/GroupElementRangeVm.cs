/*
 * Wraps one GroupElement for data binding, showing its Start and Stop in display time while the
 * model stores them in seconds. The constructor attaches a handler to the model, and that handler
 * raises model changes to Start or Stop again on this view model so bound controls refresh.
 * Validation for a fixed set of property names is read from the model through IDataErrorInfo.
 * Dispose detaches the handler, so the model no longer holds a reference to this object.
 */
using System;
using System.ComponentModel;
using Csla.Wpf;
using Common;
using Siemens.MelveTra.GC.GcModel;

namespace Siemens.MelveTra.GC.GroupModule
{
    public class GroupElementRangeVm : ViewModel<GroupElement>, IDataErrorInfo, IDisposable
    {
        /// <summary>
        /// Becomes true once Dispose finishes, so a second call skips the detach step.
        /// </summary>
        protected bool _isDisposed;

        public GroupElementRangeVm(GroupElement groupelement)
        {
            // Turns off the base class's edit-level handling of the model. Model is assigned
            // before the handler is attached, so a null argument fails at the subscription.
            ManageObjectLifetime = false;
            Model = groupelement;
            Model.PropertyChanged += OnModelPropertyChanged;
        }

        public float Start
        {
            get
            {
                float start = 0f;
                if (Model != null)
                {
                    // With no model the getter yields 0. Otherwise the stored seconds are
                    // converted to display time and narrowed to float.
                    start = (float)DisplayValueConversion.SecondsToDisplayTime(Model.Start);
                }
                return start;
            }

            set
            {
                if (Model != null)
                {
                    // Written values are converted back to seconds before they reach the model,
                    // and are dropped when no model is attached.
                    Model.Start = (float)DisplayValueConversion.DisplayTimeToSeconds(value);
                }
            }
        }

        public float Stop
        {
            get
            {
                float stop = 0f;
                if (Model != null)
                {
                    stop = (float)DisplayValueConversion.SecondsToDisplayTime(Model.Stop);
                }
                return stop;
            }

            set
            {
                if (Model != null)
                {
                    Model.Stop = (float)DisplayValueConversion.DisplayTimeToSeconds(value);
                }
            }
        }


        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these two names are relayed. Other model changes do not reach bindings through
            // this object.
            if (e.PropertyName == "Start" || e.PropertyName == "Stop")
            {
                OnPropertyChanged(e.PropertyName);
            }
        }

        #region IDataErrorInfo Members

        string IDataErrorInfo.Error
        {
            get { return ((IDataErrorInfo)Model).Error; }
        }

        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                string validationMessage = null;

                // Only these three names are forwarded to the model. Any other name gets null,
                // which WPF binding treats as no error.
                if ((propertyName == "Start") || (propertyName == "Stop") || (propertyName == "Peaknum"))
                {
                    validationMessage = ((IDataErrorInfo)Model)[propertyName];
                }

                return validationMessage;
            }
        }

        #endregion

        #region IDisposable

        //CA1063: Implement IDisposable correctly
        public void Dispose()
        {
            Dispose(true);
        }

        //CA1063: Implement IDisposable correctly
        protected virtual void Dispose(bool disposing)
        {
            // The flag guard makes repeated calls harmless: after the first full run, later calls
            // only set the flag again.
            if (!_isDisposed)
            {
                try
                {
                    if (disposing)
                    {
                        // Dispose managed resources.
                        //CA1816: Call System.GC.SuppressFinalize correctly
                        System.GC.SuppressFinalize(this);
                    }

                    // Detaching runs whether or not disposing is true. Without it, the model's
                    // event keeps a delegate to this view model and keeps it alive.
                    if (Model != null)
                    {
                        Model.PropertyChanged -= OnModelPropertyChanged;
                    }
                }
                catch (Exception)
                {
                    //Make sure finalize is called next time.
                    _isDisposed = false;
                    throw;
                }
            }

            _isDisposed = true;
        }

        #endregion
    }
}
