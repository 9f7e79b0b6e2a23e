/*
 * Shows a calibration options dialog for one method. The constructor scans the calibration levels
 * already stored on the method's named peaks and groups, builds the list of selectable levels from
 * the highest one, and titles the window with the owning application and method. The window is its
 * own data context, so the XAML binds directly to the level list and the option flags. Each flag
 * setter raises PropertyChanged only when the value actually changes. Pressing OK sets
 * DialogResult to true, and the caller reads the chosen level and flags afterwards.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.ComponentModel;
using Siemens.MelveTra.GC.GcModel;

namespace UiCommon.Views
{
  /// <summary>
  /// Interaction logic for CalibrationDlg.xaml
  /// </summary>
  public partial class CalibrationDlg : Window, INotifyPropertyChanged
  {
    public CalibrationDlg(Method met)
    {
      InitializeComponent();

      // 기존의 검량선 정보에서 가장 높은 레벨 정보를 확인한 후에 레벨 선택 콤보박스 초기화
      int maxLevel = 0;
      foreach (var peakArray in met.NamedPeakArrayList)
      {
        foreach (var peak in peakArray.NamedPeakList)
        {
          foreach (var calibLevel in peak.CalibObject.Calibration.CalibData.CalibLevelList)
          {
            if (calibLevel.Level > maxLevel)
              maxLevel = calibLevel.Level;
          }
        }
      }
      foreach (var groupArray in met.GroupArrayList)
      {
        foreach (var group in groupArray.GroupList)
        {
          foreach (var calibLevel in group.CalibObject.Calibration.CalibData.CalibLevelList)
          {
            if (calibLevel.Level > maxLevel)
              maxLevel = calibLevel.Level;
          }
        }
      }

      // Offers maxLevel + 1 entries numbered from 1: a highest stored level of 3 gives 1, 2, 3, 4,
      // and no stored levels gives just 1.
      for (int level = 0; level <= maxLevel; level++)
      {
        _calibrationLevelList.Add(level + 1);
      }

      // Bindings in the XAML resolve against this window's own properties.
      this.DataContext = this;

      Title = "Calibration";
      if (met != null)
      {
        GcApplication app = AnalyzerContext.GetParentApplication(met);
        if (app != null)
        {
          // Appends the application name and the method name, each followed by its id in
          // parentheses.
          Title += string.Format(" - {0}({1}) - {2}({3})", app.Name, app.Id, met.Name, met.Id);
        }
      }
    }

    List<int> _calibrationLevelList = new List<int>();
    public List<int> CalibrationLevelList
    {
      get { return _calibrationLevelList; }
    }

    /// <summary>
    /// Starts at 1, which is always the first entry of the level list.
    /// </summary>
    int _calibrationLevel = 1;
    public int CalibrationLevel
    {
      get
      {
        return _calibrationLevel;
      }
      set
      {
        if (_calibrationLevel != value)
        {
          _calibrationLevel = value;
          OnPropertyChanged("CalibrationLevel");
        }
      }
    }

    /// <summary>
    /// Defaults to true, while the other clear and replicate flags default to false.
    /// </summary>
    bool _clearThisCalibrationLevel = true;
    public bool ClearThisCalibrationLevel
    {
      get
      {
        return _clearThisCalibrationLevel;
      }
      set
      {
        if (_clearThisCalibrationLevel != value)
        {
          _clearThisCalibrationLevel = value;
          OnPropertyChanged("ClearThisCalibrationLevel");
        }
      }
    }

    bool _clearAllCalibrationLevels = false;
    public bool ClearAllCalibrationLevels
    {
      get
      {
        return _clearAllCalibrationLevels;
      }
      set
      {
        if (_clearAllCalibrationLevels != value)
        {
          _clearAllCalibrationLevels = value;
          OnPropertyChanged("ClearAllCalibrationLevels");
        }
      }
    }

    bool _clearReplicates = false;
    public bool ClearReplicates
    {
      get
      {
        return _clearReplicates;
      }
      set
      {
        if (_clearReplicates != value)
        {
          _clearReplicates = value;
          OnPropertyChanged("ClearReplicates");
        }
      }
    }

    bool _averageReplicates = false;
    public bool AverageReplicates
    {
      get
      {
        return _averageReplicates;
      }
      set
      {
        if(_averageReplicates != value)
        {
          _averageReplicates = value;
          OnPropertyChanged("AverageReplicates");
        }
      }
    }

    private void _btnOK_Click(object sender, RoutedEventArgs e)
    {
      // Setting DialogResult closes a window shown with ShowDialog and makes that call return
      // true.
      this.DialogResult = true;
    }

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
