using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common;
using Siemens.MelveTra.GC.GcModel;
using UiCommon.Views;

namespace Siemens.MelveTra.GC.SmoothingModule
{
    /// <summary>
    /// The smoothing of a method, one row per detector of its application; a double click opens the
    /// detector's smoothing configuration through the navigation tree.
    /// </summary>
    public partial class SmoothingConfigurationListView : UserControlBase
    {
        private Method _model;
        private List<SmoothArray> _smoothArrays = new List<SmoothArray>();

        public SmoothingConfigurationListView()
        {
            InitializeComponent();
            DataContext = this;
        }

        public Method Model
        {
            get { return _model; }
            set
            {
                _model = value;
                // Every detector gets its array; the method creates a missing one on request.
                GcApplication app = _model == null ? null : AnalyzerContext.GetParentApplication(_model);
                _smoothArrays = app == null ? new List<SmoothArray>() :
                    app.DetectorList.Select(d => _model.SmoothArrayList.GetSmoothArray(d.Id)).ToList();
                OnPropertyChanged(string.Empty);
            }
        }

        public List<SmoothArray> SmoothArrays
        {
            get { return _smoothArrays; }
        }

        public string ViewTitle
        {
            get { return _model == null ? "Smoothing" : string.Format("Smoothing for {0}({1})", _model.Name, _model.Id); }
        }

        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SmoothArray smoothArray = _dataGrid.SelectedItem as SmoothArray;
            if (smoothArray != null && _model != null)
            {
                ServiceManager.GetAppNavService().SelectNavigationNode(typeof(SmoothArray),
                    _model.ApplicationId, _model.Id, smoothArray.DetectorId);
            }
        }
    }
}
