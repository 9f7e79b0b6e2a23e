/*
 * Wraps one Group for data binding and exposes its Type and IncludeNPKFlag as bindable properties.
 * The constructor attaches a handler to the model, and that handler raises changes to those two
 * properties again on this view model so bound controls update. Validation for the same two names
 * is read from the model through IDataErrorInfo. Dispose detaches the handler, which must happen
 * before the model lets go of this object.
 */
using System;
using System.ComponentModel;
using Csla.Wpf;
using Common;
using Siemens.MelveTra.GC.GcModel;

namespace Siemens.MelveTra.GC.GroupModule
{
    public class GroupVm : ViewModel<Group>, IDataErrorInfo, IDisposable
    {
        /// <summary>
        /// Becomes true once Dispose finishes, so later calls do not run the detach step again.
        /// </summary>
        protected bool _isDisposed;

        //////////////////////////////////////////////////////////////////////////

        public GroupVm(Group group)
        {
            // Turns off the base class's edit-level handling of the model. Model is assigned
            // before the handler is attached, so a null group fails at the subscription.
            ManageObjectLifetime = false;
            Model = group;
            Model.PropertyChanged += OnModelPropertyChanged;
        }

        //////////////////////////////////////////////////////////////////////////

        #region data-bind properties

        public GroupType Type
        {
            get
            {
                // CalibratedRange is what the getter reports when no model is attached.
                var type = GroupType.CalibratedRange;
                if (Model != null)
                {
                    type = Model.Type;
                }
                return type;
            }

            set
            {
                // Writes are ignored without a model. With one, the model raises its own change,
                // which comes back through OnModelPropertyChanged.
                if (Model != null)
                {
                    Model.Type = value;
                }
            }
        }

        public bool IncludeNPKFlag
        {
            get
            {
                bool includeNPKFlag = false;
                if (Model != null)
                {
                    includeNPKFlag = Model.IncludeNPKFlag;
                }
                return includeNPKFlag;
            }

            set
            {
                if (Model != null)
                {
                    Model.IncludeNPKFlag = value;
                }
            }
        }
        #endregion

        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these two names are relayed. Other model property changes are not raised on
            // this view model.
            if((e.PropertyName == "Type") || (e.PropertyName == "IncludeNPKFlag"))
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

                // Other property names return null, which binding reads as valid.
                if ((propertyName == "Type") || (propertyName == "IncludeNPKFlag"))
                {
                    validationMessage = ((IDataErrorInfo)Model)[propertyName];
                }

                return validationMessage;
            }
        }
        #endregion

        #region IDisposable

        public void Dispose()
        {
            //CA1063: Implement IDisposable correctly
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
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
                    // event keeps a delegate to this view model alive.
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
