/*
 * View-model for the application overview: it exposes lists of digital outputs, sequences,
 * applications and analyzers, plus a master/slave description, for binding. The base class raises
 * OnAnalyzerChanged and OnApplicationChanged. The analyzer hook rebuilds the output, application
 * and analyzer lists and the remote master/slave visibility. The application hook rebuilds the
 * sequence list and re-subscribes to the current application so the master/slave text follows its
 * property changes. Every property setter goes through SetField with the property's own name, so
 * bindings are notified.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    public class ApplicationOverviewUserControlVM : GcViewModel
    {
        private List<DigitalOutputInfoPair2> _doInfoPairs;
        private List<SequenceInfoPair> _sequenceInfoPair;
        private List<AppInfoPair> _applicationInfoPairs;
        private List<AnalyzerInfoPair> _analyzerInfoPairs;
        private string _masterSlaveText;
        private bool _remoteMasterSlaveVisible;
        /// <summary>
        /// The application whose PropertyChanged is observed; it is kept so the handler can be
        /// detached again when another application becomes current.
        /// </summary>
        private GcApplication _app;

        public ApplicationOverviewUserControlVM()
            : base(true)
        {
        }

        public List<DigitalOutputInfoPair2> DoInfoPairs
        {
            get { return _doInfoPairs; }
            set { SetField(ref _doInfoPairs, value, "DoInfoPairs"); }
        }

        public List<SequenceInfoPair> SequenceInfoPairs
        {
            get { return _sequenceInfoPair; }
            set { SetField(ref _sequenceInfoPair, value, "SequenceInfoPairs"); }
        }

        public List<AppInfoPair> ApplicationInfoPairs
        {
            get { return _applicationInfoPairs; }
            set { SetField(ref _applicationInfoPairs, value, "ApplicationInfoPairs"); }
        }

        public List<AnalyzerInfoPair> AnalyzerInfoPairs
        {
            get { return _analyzerInfoPairs; }
            set { SetField(ref _analyzerInfoPairs, value, "AnalyzerInfoPairs"); }
        }

        public string MasterSlaveText
        {
            get { return _masterSlaveText; }
            set { SetField(ref _masterSlaveText, value, "MasterSlaveText"); }
        }

        public bool RemoteMasterSlaveVisible
        {
            get { return _remoteMasterSlaveVisible; }
            set { SetField(ref _remoteMasterSlaveVisible, value, "RemoteMasterSlaveVisible"); }
        }

        /// <summary>
        /// Lists are rebuilt after the base handler has run, because they read CurrentAnalyzer from
        /// the base class.
        /// </summary>
        protected override void OnAnalyzerChanged()
        {
            base.OnAnalyzerChanged();

            BuildDoList();
            BuildApplicationList();
            BuildAnalyzerList();

            GcAnalyzer analyzerVm = WindowContext.Instance.CurrentAnalyzer;
            if (analyzerVm == null)
            {
                RemoteMasterSlaveVisible = false;
            }
            else
            {

                // The visibility follows the analyzer's SupportsRemoteMasterSlave capability; with
                // no current analyzer it is false.
                if (analyzerVm.Capabilities.Capabilities.SupportsRemoteMasterSlave)
                {
                    RemoteMasterSlaveVisible = true;
                }
                else
                {
                    RemoteMasterSlaveVisible = false;
                }
            }
        }

        protected override void OnApplicationChanged()
        {
            // The old subscription is removed first so the previous application can no longer
            // rewrite MasterSlaveText after it stops being current.
            if (_app != null)
            {
                _app.PropertyChanged -= _app_PropertyChanged;
                _app = null;
            }

            base.OnApplicationChanged();
            BuildSequenceList();

            // The new application is read from WindowContext.Instance, not from the base
            // CurrentApplication used by BuildSequenceList.
            _app = WindowContext.Instance.CurrentApplication;
            if (_app != null)
            {
                _app.PropertyChanged += _app_PropertyChanged;
            }
            EvaluateMasterSlave();
        }

        /// <summary>
        /// Builds a "local + remote" description from the application's master fields. The text is
        /// cleared first, so with no application it stays empty.
        /// </summary>
        private void EvaluateMasterSlave()
        {

            MasterSlaveText = string.Empty;
            if (_app == null)
            {
                return;
            }
            string local = string.Empty;
            if (_app.LocalMaster.HasValue)
            {

                // A set LocalMaster equal to the application's own Id means local master; any
                // other value means local slave, e.g. LocalMaster 5 on application 7 gives "Local
                // Slave".
                if (_app.LocalMaster == _app.Id)
                {
                    local = "Local Master";
                }
                else
                {
                    local = "Local Slave";
                }
            }

            string remote = string.Empty;
            // A remote role exists only when RemoteAnalyzerRef is set; RemoteMaster null or 0
            // means master, any other value means slave.
            if (_app.RemoteAnalyzerRef != null
                && (_app.RemoteMaster == null || _app.RemoteMaster == 0))
            {
                remote = "Remote Master";
            }
            else if (_app.RemoteAnalyzerRef != null && _app.RemoteMaster != null && _app.RemoteMaster != 0)
            {
                remote = "Remote Slave";
            }

            // Example: Local Slave with Remote Master gives "Local Slave + Remote Master"; only a
            // remote part gives that text alone; neither part gives an empty string.
            if (local.Length > 0 && remote.Length > 0)
            {
                MasterSlaveText = string.Format("{0} + {1}", local, remote);
            }
            else if (local.Length > 0)
            {
                MasterSlaveText = local;
            }
            else
            {
                MasterSlaveText = remote;
            }
        }

        /// <summary>
        /// Any property change on the application, relevant or not, recomputes the whole text.
        /// </summary>
        private void _app_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            EvaluateMasterSlave();
        }

        private void BuildSequenceList()
        {
            // Each list is reset to null first, so with no current application or analyzer the
            // binding sees null rather than the previous object's list.
            SequenceInfoPairs = null;
            if (CurrentApplication != null)
            {
                SequenceInfoPairs = SequenceInfoPair.BuildListWithAdditional(CurrentApplication);
            }
        }

        private void BuildDoList()
        {
            DoInfoPairs = null;
            if (CurrentAnalyzer != null)
            {
                DoInfoPairs = DigitalOutputInfoPair2.BuildListWithAdditional(CurrentAnalyzer);
            }
        }

        private void BuildApplicationList()
        {
            ApplicationInfoPairs = null;
            if (CurrentAnalyzer != null)
            {
                ApplicationInfoPairs = AppInfoPair.BuildListAllowNull(CurrentAnalyzer);
            }
        }

        private void BuildAnalyzerList()
        {
            AnalyzerInfoPairs = null;
            if (CurrentAnalyzer != null)
            {
                AnalyzerInfoPairs = AnalyzerInfoPair.BuildListAllowNull(CurrentAnalyzer);
            }
        }

        /// <summary>
        /// Rebuilds only the output list, the sequence list and the master/slave text; the
        /// application and analyzer lists and the remote visibility keep their values.
        /// </summary>
        internal void Refresh()
        {
            BuildDoList();
            BuildSequenceList();
            EvaluateMasterSlave();
        }
    }
}
