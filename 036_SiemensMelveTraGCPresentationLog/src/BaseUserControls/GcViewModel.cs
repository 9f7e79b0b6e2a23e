namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Windows.Data;

    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.GC.Model;

    [DataContract]
    public class GcViewModel : INPC
    {

        /// <summary>
        /// This constructor has been added to implement RQ921, GC 4.05 Session Support.
        /// The parameter useOldBehaviour (which has been introduced with default value true) is for the sake
        /// of the latest GoldenRule "Minimum impact to production", which means also that it shall be possible
        /// to have a minimum impact if new versions of common NuGet packages are deliverd in the future.
        /// With this constructor og GcAnalyzerSessionViewModel the actual has a smaller impact, because only the
        /// version of useOldBehaviour must be changed and RQ921_GC_4_05_SessionSupport disabled, to be back to
        /// the old behaviour.
        /// </summary>
        /// <param name="useOldBehaviour">false means
        /// 1. not to do nothing, if CurrentAnalyzer is set, and
        /// 2. not to do nothing, if CurrentApplication is set.
        /// </param>
        public GcViewModel(bool useOldBehaviour = true)
        {
            // Subscribing to the singleton keeps this instance alive until Cleanup removes the
            // handlers.
            WindowContext.Instance.AnalyzerChanged += WindowContext_AnalyzerChanged;
            WindowContext.Instance.ApplicationChanged += WindowContext_ApplicationChanged;

            // RQ921_GC_4_05_SessionSupport 
            if (useOldBehaviour)
            {
                OnAnalyzerChanged();
                OnApplicationChanged();
            }
        }

        void WindowContext_AnalyzerChanged(object sender, System.EventArgs e)
        {
            OnAnalyzerChanged();
        }

        void WindowContext_ApplicationChanged(object sender, System.EventArgs e)
        {
            OnApplicationChanged();
        }

        public GcAnalyzer CurrentAnalyzer
        {
            get { return WindowContext.Instance.CurrentAnalyzer; }
        }

        protected virtual void OnAnalyzerChanged()
        {
            OnPropertyChanged("CurrentAnalyzer");
        }

        public GcApplication CurrentApplication
        {
            get { return WindowContext.Instance.CurrentApplication; }
        }

        protected virtual void OnApplicationChanged()
        {
            OnPropertyChanged("CurrentApplication");
        }

        #region IDisposable Members

        /// <summary>
        /// Must be called when the view model is dropped, otherwise the WindowContext events keep
        /// it referenced and keep calling it.
        /// </summary>
        public virtual
        void Cleanup()
        {
            WindowContext.Instance.AnalyzerChanged -= WindowContext_AnalyzerChanged;
            WindowContext.Instance.ApplicationChanged -= WindowContext_ApplicationChanged;
        }

        #endregion //IDisposable Members

        #region CollectionViewSource & Filter

        private CollectionViewSource _cvs;
        private ICollectionViewSourceFilter _filter;

        public CollectionViewSource CollectionViewSource
        {
            get { return _cvs; }
            set
            {
                // The filter handler is taken off the old source and attached to the new one.
                if (_cvs != null && _filter != null)
                {
                    _cvs.Filter -= _filter.FilterEventHandler; 
                }
                SetField(ref _cvs, value, "CollectionViewSource");
                if (_cvs != null && _filter != null)
                {
                    _cvs.Filter += _filter.FilterEventHandler;
                }
                OnPropertyChanged("CollectionView");
            }
        }

        // Order is: filter CollectionView

        public ICollectionView CollectionView
        {
            get
            {
                if (CollectionViewSource != null)
                {
                    return CollectionViewSource.View;
                }
                return null;
            }
        }

        public ICollectionViewSourceFilter CollectionViewSourceFilter
        {
            get { return _filter; }
            set
            {
                // Detach from the old source and the old filter before the field changes, so no
                // handler is left on either.
                if (_cvs != null && _filter != null)
                {
                    _cvs.Filter -= _filter.FilterEventHandler;
                }
                if (_filter is INotifyPropertyChanged)
                {
                    (_filter as INotifyPropertyChanged).PropertyChanged -= OnFilterChanged;
                }
                // Raises "Filter" rather than the property name, so bindings to
                // CollectionViewSourceFilter do not get this notification.
                SetField(ref _filter, value, "Filter");
                if (_cvs != null && _filter != null)
                {
                    _cvs.Filter += _filter.FilterEventHandler;
                }
                if (_filter is INotifyPropertyChanged)
                {
                    (_filter as INotifyPropertyChanged).PropertyChanged += OnFilterChanged;
                }
                OnPropertyChanged("CollectionView");
            }
        }

        void OnFilterChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the FilterEventHandler property re-runs the filter on the current
            // view; other property changes on the filter are ignored.
            if (e.PropertyName == "FilterEventHandler" && CollectionView != null)
            {
                CollectionView.Refresh(); 
            }
        }

        #endregion //CollectionViewSource & Filter
    }
}
