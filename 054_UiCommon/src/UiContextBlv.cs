/*
 * Keeps one process-wide context object in step with ContextMediator: the current Analyzer, its
 * default application and the selected method. The private constructor runs from the static
 * initializer and subscribes to the mediator's PropertyChanged and PostApplicationChanged events.
 * Init must then be called once to load the analyzer for the connection the mediator already
 * holds. A connection change loads an Analyzer, mirrors it into AnalyzerContext and hooks the
 * database Closed event, which tears the analyzer down again. Application and default-method
 * changes are written back to ContextMediator.MethodId.
 */
using System;
using System.Linq;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Common;

namespace UiCommon
{
    /// <summary>
    /// Wapper context instance in ContextMediator, and provide more context info as the application requirment.
    /// </summary>
    public class UiContextBlv : InpcViewModel
    {
        #region Initialize

        /// <summary>
        /// Created eagerly when the type loads, so the mediator subscriptions exist before any
        /// caller reaches Instance.
        /// </summary>
        private static UiContextBlv _instance = new UiContextBlv();

        public static UiContextBlv GetInstance()
        {
            return _instance;
        }

        public static UiContextBlv Instance
        {
            get
            {
                return GetInstance();
            }
        }

        private UiContextBlv()
        {
            ContextMediator.Instance.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ContextMediator_PropertyChanged);
            ContextMediator.Instance.PostApplicationChanged += new EventHandler(ContextMediator_PostApplicationChanged);
        }

        /// <summary>
        /// Handles a connection that already exists, because the PropertyChanged subscription
        /// reacts only to later changes.
        /// </summary>
        public void Init()
        {
            ContextMediator_ConnectionChanged();
        }

        #endregion

        #region Context Properties

        /// <summary>
        /// Static backing field behind an instance property, and SetField is given the name
        /// "Analyzer" for its change notification.
        /// </summary>
        private static Analyzer _analyzer;
        public Analyzer Analyzer
        {
            get
            {
                return _analyzer;
            }
            set
            {
                SetField<Analyzer>(ref _analyzer, value, "Analyzer");
            }
        }
        
        #endregion

        #region Context Mediator Event Handlers

        private void ContextMediator_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Both names are tested independently, and any other property name is ignored.
            if (e.PropertyName.Equals("Connection"))
            {
                ContextMediator_ConnectionChanged();
            }

            if (e.PropertyName.Equals("ApplicationId"))
            {
                ContextMediator_ApplicationChanged();            
            }
        }

        private void ContextMediator_ConnectionChanged()
        {
            // A registry key takes precedence. Otherwise the analyzer is built from the mediator's
            // connection cast to RtrdbConnection.
            if (ContextMediator.Instance.AnalyzerKey != null)
            {
                _instance.Analyzer = AnalyzerRegistry.Instance.RetrieveRight(ContextMediator.Instance.AnalyzerKey.Value) as Analyzer;
            }
            else
            {
                _instance.Analyzer = Analyzer.GetAnalyzer(ContextMediator.Instance.Connection as RtrdbConnection);
            }

            // AnalyzerContext must be set before this line, because converters and helpers read
            // AnalyzerContext.Analyzer and not this property. A null analyzer leaves nothing to
            // hook.
            AnalyzerContext.Analyzer = _instance.Analyzer;
            if (AnalyzerContext.Analyzer == null)
            {
                return;
            }

            AnalyzerContext.Analyzer.DbConnection.Closed += new EventHandler<EventArgs>(DbConnection_Closed);
            // Each application starts with its first listed method as its default, or null when
            // its method list is empty.
            foreach (GcApplication app in AnalyzerContext.Analyzer.GcApplicationList)
            {
                app.DefaultMethod = app.MethodList.Count > 0 ? app.MethodList[0] : null;
            }
        }

        private void DbConnection_Closed(object sender, EventArgs e)
        {
            // Unsubscribes first, then announces the disconnect and disposes every navigation
            // content view. It disposes the analyzer last and sets AnalyzerContext.Analyzer to
            // null, so later handlers see no analyzer.
            if (AnalyzerContext.Analyzer != null)
            {
                AnalyzerContext.Analyzer.DbConnection.Closed -= new EventHandler<EventArgs>(DbConnection_Closed);
                ExtensionServices.PublishEvent<RtrdbConnection>(AnalyzerContext.Analyzer.DbConnection, EventNames.DatabaseDisconnected);

                IAppNavService appNav = ServiceManager.GetAppNavService();
                appNav.DisposeAllNavigationContentViews();

                AnalyzerContext.Analyzer.Dispose();
                AnalyzerContext.Analyzer = null;
            }
        }

        private void ContextMediator_ApplicationChanged()
        {
            int? appId = ContextMediator.Instance.ApplicationId;
            if (AnalyzerContext.Analyzer != null && appId.HasValue)
            {
                // Subscribing to the application's PropertyChanged lets later DefaultMethod
                // changes reach ContextMediator.MethodId.
                _instance.Analyzer.DefaultApplication = AnalyzerContext.GetApplication(ContextMediator.Instance.ApplicationId.Value);

                if (_instance.Analyzer.DefaultApplication != null)
                {
                    _instance.Analyzer.DefaultApplication.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(DefaultApplication_PropertyChanged);

                    ExtensionServices.PublishEvent<GcApplication>(_instance.Analyzer.DefaultApplication, EventNames.CurrentApplicationChanged);
                }
            }
            else
            {
                // Without an application id or a context analyzer, any previous default
                // application is cleared.
                if (_instance.Analyzer != null)
                {
                    _instance.Analyzer.DefaultApplication = null;
                }
            }
        }

        private void ContextMediator_PostApplicationChanged(object sender, EventArgs e)
        {
            if (this.Analyzer != null && this.Analyzer.DefaultApplication != null)
            {
                if (this.Analyzer.DefaultApplication.MethodList.Count > 0)
                {
                    // Picks the method with the lowest Id, which can differ from the first-listed
                    // method chosen as DefaultMethod at connection time.
                    Method method = this.Analyzer.DefaultApplication.MethodList.OrderBy(p => p.Id).ElementAt(0);
                    ContextMediator.Instance.MethodId = method.Id;
                }
            }
        }

        private void DefaultApplication_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DefaultMethod")
            {
                DefaultApplication_DefaultMethodChanged(sender as GcApplication);
            }
        }

        /// <summary>
        /// A null application or a null DefaultMethod clears the mediator's MethodId.
        /// </summary>
        private static void DefaultApplication_DefaultMethodChanged(GcApplication application)
        {
            if (application != null && application.DefaultMethod != null)
            {
                ContextMediator.Instance.MethodId = application.DefaultMethod.Id;
            }
            else
            {
                ContextMediator.Instance.MethodId = null;
            }
        }
        #endregion
    }
}
