/*
 * Wraps one GroupElement for binding and converts its Start and Stop between seconds in the model
 * and display time in the view. Changes to Start or Stop on the model are raised again on this
 * view model through a handler attached in the constructor. Error lookups for Start, Stop and
 * Peaknum are forwarded to the model's IDataErrorInfo. Dispose removes the handler, which is
 * needed so the model stops holding a reference to this view model.
 */
using System;
using System.ComponentModel;
using Csla.Wpf;
using Common;
using Siemens.MelveTra.GC.GcModel;

namespace Siemens.MelveTra.GC.GroupModule.ViewModels
{
    public class GroupRangeElementVm : ViewModel<GroupElement>, IDataErrorInfo, IDisposable
    {
        /// <summary>
        /// Becomes true after Dispose completes, which makes later calls skip the detach step.
        /// </summary>
        protected bool _isDisposed;

        public GroupRangeElementVm(GroupElement groupelement)
        {
            // The base class's edit-level handling of the model is switched off. Because Model is
            // assigned before subscribing, the argument must not be null.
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
                    // Returns 0 when there is no model. Otherwise the seconds from the model are
                    // converted to display time and cast to float.
                    start = (float)DisplayValueConversion.SecondsToDisplayTime(Model.Start);
                }
                return start;
            }

            set
            {
                if (Model != null)
                {
                    // The bound value is converted back to seconds before it is stored. Without a
                    // model the write is dropped.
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
            // Only Start and Stop are relayed, so bindings do not see other model property changes
            // through this object.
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

                // Peaknum is forwarded along with Start and Stop. Any other name yields null,
                // meaning no error.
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
            if (!_isDisposed)
            {
                try
                {
                    // SuppressFinalize runs only on the explicit Dispose path, so a finalizer run
                    // does not call it again.
                    if (disposing)
                    {
                        // Dispose managed resources.
                        //CA1816: Call System.GC.SuppressFinalize correctly
                        System.GC.SuppressFinalize(this);
                    }

                    if (Model != null)
                    {
                        // Removing the handler drops the model's reference to this view model,
                        // whichever path reached this point.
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
