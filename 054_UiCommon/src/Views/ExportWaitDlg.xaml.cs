/*
 * Shows a modal wait dialog while a method, sequence or stream is saved to the analyzer. The
 * constructor puts a running application on hold, remembers whether it was running, and builds the
 * title from the object type, the application and the object's name. After the window loads, it
 * listens to the application's PropertyChanged. When SneMode changes and SNE is no longer running,
 * the dialog closes with true. Cancel instead returns the application to its original run state
 * and closes with false. The handler is removed on both paths and again on Closed.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.ComponentModel;
using Siemens.MelveTra.GC.GcModel;
using Common;
using Siemens.MelveTra.GC.CommonUtilities;

namespace UiCommon.Views
{
  public partial class ExportWaitDlg : Window, INotifyPropertyChanged
  {
    #region Constructors
    public ExportWaitDlg(int appId, ExportObjectType objectType, int objectId)
    {
      InitializeComponent();

      this.Owner = System.Windows.Application.Current.MainWindow;

      Analyzer = AnalyzerContext.Analyzer;
      GcApplication = AnalyzerContext.GetApplication(appId);
      // _isAppRunning keeps the state at open time so Cancel can restore it; RunAfterExport starts
      // true only when the application was running.
      _isAppRunning = GcApplication.IsAppRunning;
      if (_isAppRunning)
      {
        RunAfterExport = _isAppRunning;
        GcApplication.Hold();
      }

      this.DataContext = this;
      // Subscribing on Loaded and unsubscribing on Closed ties the application handler to the
      // window's lifetime, so the application's event does not keep referencing a closed dialog.
      this.Loaded += new RoutedEventHandler(ExportWaitDlg_Loaded);
      this.Closed += (s, e) => UnregisterEventHandlers();

      // If no object matches objectId, or the type matches no case, the name stays empty and only
      // the id appears in the title.
      string name = string.Empty;
      switch (objectType)
      {
        case ExportObjectType.Method:
          Method method = GcApplication.MethodList.FirstOrDefault(p => p.Id == objectId);
          if (method != null)
            name = method.Name;
          break;
        case ExportObjectType.Sequence:
          Sequence sequence = GcApplication.SequenceList.FirstOrDefault(p => p.Id == objectId);
          if (sequence != null)
            name = sequence.Name;
          break;
        case ExportObjectType.Stream:
          Stream stream = GcApplication.StreamList.FirstOrDefault(p => p.Id == objectId);
          if (stream != null)
            name = stream.Name;
          break;
      }
      Title = string.Format("Save {0} To Analyzer - {1}({2}) - {3}({4})",
                            EnumValueStringConversion.EnumValueToString(objectType),
                            GcApplication.Name, GcApplication.Id,
                            name, objectId);
    }
    #endregion

    #region Properties
    public bool RunAfterExport
    {
      get { return _runAfterExport; }
      set
      {
        if (_runAfterExport != value)
        {
          _runAfterExport = value;
          OnPropertyChanged("RunAfterExport");
        }
      }
    }

    public Analyzer Analyzer { get; private set; }
    public GcApplication GcApplication { get; private set; }

    #region Private Variables
    private bool _runAfterExport;
    private bool _isAppRunning;
    #endregion
    #endregion

    #region Private Methods
    void ExportWaitDlg_Loaded(object sender, RoutedEventArgs e)
    {
      RegisterEventHandlers();
    }

    // 응용프로그램 상태가 변경되었을 때...
    private void GcApplication_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "SneMode")
      {
        if (GcApplication.IsSneRunning == false)
        {
          UnregisterEventHandlers();
          this.DialogResult = true;
        }
      }
    }

    private void _btnCancel_Click(object sender, RoutedEventArgs e)
    {
      bool currentIsAppRunning = GcApplication.IsAppRunning;
      // For example, if the dialog opened while the application was running (held in the
      // constructor) and it is now stopped, it runs again; if it opened stopped and is now
      // running, it is held; otherwise nothing changes.
      if (currentIsAppRunning && !_isAppRunning)
        GcApplication.Hold();
      else if (!currentIsAppRunning && _isAppRunning)
        GcApplication.Run();

      UnregisterEventHandlers();
      this.DialogResult = false;
    }

    private void RegisterEventHandlers()
    {
      GcApplication.PropertyChanged += new PropertyChangedEventHandler(GcApplication_PropertyChanged);
    }

    private void UnregisterEventHandlers()
    {
      // Removing with a new delegate works because delegates compare by target and method;
      // removing when not subscribed does nothing, so the repeated calls are harmless.
      GcApplication.PropertyChanged -= new PropertyChangedEventHandler(GcApplication_PropertyChanged);
    }
    #endregion

    #region INotifyPropertyChanged
    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
    #endregion
  }
}
