using System;
using System.ComponentModel;

using Csla.Core;
using Csla.Wpf;
using Siemens.MelveTra.GC.GcModel;

namespace Siemens.MelveTra.GC.MethodModule
{
    /// <summary>
    /// View model over a Method that reports its save state and the name of its owning application.
    /// It subscribes to the model's PropertyChanged, so Dispose must run to remove that handler.
    /// </summary>
    public class MethodVm : ViewModel<Method>, IDataErrorInfo, IDisposable
    {
        #region Fields
        protected bool _isDisposed;
        #endregion

        #region Constructors
        public MethodVm(Method method)
        {
            // Turned off so the base view model does not take over the model's edit lifetime. This
            // view model only reads the model.
            ManageObjectLifetime = false;
            Model = method;

            // SaveStatus and IsModified both come from IsDirty, so bindings to them are refreshed
            // from this handler.
            Model.PropertyChanged += OnModelPropertyChanged;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Empty when there is no model. Otherwise "Unsaved" while IsDirty is true and "Saved" once
        /// it is false.
        /// </summary>
        public string SaveStatus
        {
            get
            {
                string saveStatus = string.Empty;
                if (Model != null)
                {
                    saveStatus = Model.IsDirty ? "Unsaved" : "Saved";
                }

                return saveStatus;
            }
        }

        public bool IsModified
        {
            get
            {
                bool isModified = false;
                if (Model != null)
                {
                    isModified = Model.IsDirty;
                }

                return isModified;
            }
        }

        /// <summary>
        /// Empty when there is no model or when GetParentApplication returns no application.
        /// </summary>
        public string ApplicationName
        {
            get
            {
                string appName = string.Empty;
                if (Model != null)
                {
                    GcApplication app = AnalyzerContext.GetParentApplication(Model);
                    if (app != null)
                    {
                        appName = app.Name;
                    }
                }

                return appName;
            }
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Raised for every model property change, whatever its name, because either dependent
        /// value may have changed.
        /// </summary>
        void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("IsModified");
            OnPropertyChanged("SaveStatus");
        }

        #endregion

        #region IDataErrorInfo Members
        string IDataErrorInfo.Error
        {
            get { return ((IDataErrorInfo)this.Model).Error; }
        }

        /// <summary>
        /// Always null, so no property shows an error of its own. Only Error forwards to the model.
        /// </summary>
        string IDataErrorInfo.this[string propertyName]
        {
            get 
            {
                string result = null;

                return result;
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Dispose('this' obj may holds resources), call both protected and public (overridden) dispose functions, and suppress finalization (done later if in protected dispose).
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// dispose the managed and unmanaged pointers/instancess
        /// </summary>
        /// <param name="disposing">true is unmanaed/managed is called from Public(parameter less) Dispose function,
        /// false if called from the Finalize Method(Destructor)</param>
        protected virtual void Dispose(bool disposing)
        {
            // Guard makes any later Dispose call a no-op once disposal has succeeded.
            if (!_isDisposed)
            {
                try
                {
                    if (disposing)
                    {
                        // calling this here means that the obj will not have finalize method, this means disposing in the garbage collection cycle is more performant
                        System.GC.SuppressFinalize(this);
                    }

                    if (this.Model != null)
                    {
                        this.Model.PropertyChanged -= OnModelPropertyChanged;
                    }
                }
                catch (Exception)
                {
                    // The flag is left false so a later Dispose can retry the unsubscribe. The
                    // exception is rethrown, so the final assignment is never reached on failure.
                    _isDisposed = false;
                    throw;
                }
            }
            _isDisposed = true;
        }

        #endregion
    }


}
