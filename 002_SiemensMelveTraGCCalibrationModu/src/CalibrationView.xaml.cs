/*
 * Lets the user edit one calibration object: its levels and replicates in data grids, and its
 * curve as a chart. Whenever the curve fit, the replicate averaging or a replicate's "used" flag
 * changes, the calibration is recomputed. The region context's Value supplies the Model. Its
 * setter moves the change handlers from the old object tree to the new one, sets up the FPD-only
 * controls and redraws the chart. To recompute, UpdateCalibration serializes the model, passes it
 * to the unmanaged engine, copies the result back into the same model object and redraws the
 * curve. Chart point clicks and grid edits keep each replicate's Used flag and its point colour
 * (black used, red unused) in step. Navigation and list-change notices are published on the
 * nearest peak array ancestor, or else on the group array ancestor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;

using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.ChartControl;
using Siemens.MelveTra.GC.CommonUtilities;
using MathEx = Siemens.MelveTra.GC.CommonUtilities.MathEx;
using UiCommon;
using UiCommon.Views;

using Xceed.Wpf.DataGrid;
using System.ComponentModel;
using Common;
using Group = Siemens.MelveTra.GC.GcModel.Group;


namespace Siemens.MelveTra.GC.CalibrationModule
{
    /// <summary>
    /// Interaction logic for CalibrationView.xaml
    /// </summary>
    public partial class CalibrationView : UserControlBase, IDataErrorInfo
    {
        IRegionManager _regionManager;
        /// <summary>
        /// InitializeComponent must run first, because SubscribeEvents hooks _chart, which the XAML
        /// creates.
        /// </summary>
        public CalibrationView()
        {
            InitializeComponent();
            SubscribeEvents();

            // XAML bindings such as ViewTitle, EnableCalibration and the visibility properties
            // resolve against this view itself.
            this.DataContext = this;
        }
               
        #region Properties
        public IRegionManager RegionManager
        {
            get { return _regionManager; }
            set { if (_regionManager != value) { _regionManager = value; OnPropertyChanged(PropertyNames.RegionManager); } }
        }

        CalibObject _model;
        /// <summary>
        /// This setter is the only place that swaps event subscriptions. The unsubscribe has to run
        /// while _model still holds the old object, because UnsubscribeCalibObjectEvents walks the
        /// tree through Model. Setting the same instance again does nothing.
        /// </summary>
        public CalibObject Model
        {
            get { return _model; }
            set
            {
                if (_model != value)
                {
                    UiHelper.DoEvents();    // let related grid cells update properly

                    // Detaching from the old tree first means edits to an object that is no longer
                    // shown cannot trigger recalculation against the new _model.
                    UnsubscribeCalibObjectEvents();
                    _model = value;
                    SubscribeCalibObjectEvents();

                    if (_model != null)
                    {
                        // DetectorId comes from the nearest peak array, or else the group array,
                        // and is -1 when neither exists. The application decides from that id
                        // whether the FPD exponent controls are shown.
                        GcApplication gcAppl = AnalyzerContext.GetParentApplication(_model);
                        Visibility isFpdVisibility = Visibility.Collapsed;
                        if (gcAppl.IsFpd(DetectorId))
                            isFpdVisibility = Visibility.Visible;
                        FPDExponentLabel.Visibility = isFpdVisibility;
                        FPDExponentTextBox.Visibility = isFpdVisibility;
                        FPDExponentCheckBox.Visibility = isFpdVisibility;

                        // The fit type combo is editable only for non-FPD detectors, and only
                        // while calibration is enabled, because FPD calibrations are pinned to
                        // point-to-point below.
                        _cboCurveFitTypes.IsEnabled = (isFpdVisibility == Visibility.Collapsed && EnableCalibration);

                        // set curve fit type to 'linear thru zero' if it is FPD.
                        if (isFpdVisibility == Visibility.Visible && _model.Calibration.CurveFit.Type != CurveFitType.PointToPoint)
                        {
                            // The CurveFit handlers are already attached at this point. If
                            // CurveFit raises a notification for Type, CurveFit_PropertyChanged
                            // therefore recomputes the calibration.
                            _model.Calibration.CurveFit.Type = CurveFitType.PointToPoint;
                        }
                    }

                    UpdateCalibrationCurve();
                    // An empty property name tells WPF that every property changed, so all
                    // bindings (title, button texts, visibilities, enable flags) refresh at once.
                    OnPropertyChanged(string.Empty);
                    UiHelper.DoEvents();    // let related grid cells update properly

                    // Gives the level view a current item. DeleteLevel_Click removes the current
                    // item, and does nothing while there is none.
                    CollectionViewSource calLevelCVS = (CollectionViewSource)Resources["LevelCollectionViewSource"];
                    if (calLevelCVS.View != null && calLevelCVS.View.CurrentItem == null)
                    {
                        calLevelCVS.View.MoveCurrentToFirst();
                    }
                }
            }
        }

        /// <summary>
        /// Rules are checked in order. Under a group ancestor: uncalibrated range, then named-peak
        /// group, then manual RF, else the name and id. Without a group: another peak's
        /// calibration, then manual RF, else the name and id. Example: Name "N2" and Id 5 give
        /// "Calibration - N2(5)".
        /// </summary>
        public string ViewTitle
        {
            get
            {
                string strViewTitle = "Calibration not available";

                if (_model != null)
                {
                    Group groupModel = ((GcModel.ObjectBase.IChild)Model).GetAncestor(typeof(Group)) as Group;
                    if (groupModel != null)
                    {
                        // disable calibration for uncalibrated and peak group
                        if (groupModel.Type == GroupType.UncalibratedRange)
                        {
                            strViewTitle = "Calibration disabled for uncalibrated group";
                        }
                        else if (groupModel.Type == GroupType.NamedPeak)
                        {
                            strViewTitle = "Calibration disabled for peak group";
                        }
                        else
                        {
                            if (Model.UseManualRf == true)
                                strViewTitle = "Calibration disabled by using manual RF";
                            else
                                strViewTitle = string.Format("Calibration - {0}({1})", Model.Name, Model.Id);
                        }
                    }
                    else
                    {
                        if (Model.UseAnotherPeakCalibration == true)
                            strViewTitle = "Calibration disabled by using standard peak";
                        else if (Model.UseManualRf == true)
                            strViewTitle = "Calibration disabled by using manual RF";
                        else
                            strViewTitle = string.Format("Calibration - {0}({1})", Model.Name, Model.Id);
                    }
                }

                return strViewTitle;
            }
        }

        /// <summary>
        /// Without a model the text is plain "Prev". With a model it is "Prev Peak" when a
        /// NamedPeakArray ancestor exists, otherwise "Prev Group".
        /// </summary>
        public string PrevButtonText
        {
            get
            {
                string strText = "Prev";
                if (_model != null)
                {
                    if (IsPeakCalibration) strText = "Prev Peak"; else strText = "Prev Group";
                }

                return strText;
            }
        }

        /// <summary>
        /// Mirrors PrevButtonText, using the same IsPeakCalibration test.
        /// </summary>
        public string NextButtonText
        {
            get
            {
                string strText = "Next";
                if (_model != null)
                {
                    if (IsPeakCalibration) strText = "Next Peak"; else strText = "Next Group";
                }

                return strText;
            }
        }

        /// <summary>
        /// Follows the same rules as ViewTitle. It is false with no model, when another peak's
        /// calibration or manual RF is used, or under an uncalibrated-range or named-peak group.
        /// </summary>
        public bool EnableCalibration
        {
            get
            {
                bool bEnabled = false;
                if (Model != null)
                {
                    bEnabled = (!Model.UseAnotherPeakCalibration) && (!Model.UseManualRf);
                    if (bEnabled)
                    {
                        Group groupModel = ((GcModel.ObjectBase.IChild)Model).GetAncestor(typeof(Group)) as Group;
                        if (groupModel != null)
                        {
                            if (groupModel.Type == GroupType.UncalibratedRange || groupModel.Type == GroupType.NamedPeak)
                                bEnabled = false;
                        }
                    }
                }
                return bEnabled;
            }
        }

        /// <summary>
        /// Counts every level, including those used for the FPD exponent that the grid filter
        /// hides. One level gives false; two or more give true.
        /// </summary>
        public bool CanUpdateFpdExponent
        {
            get
            {
                bool bEnabled = false;
                if (Model != null)
                    bEnabled = (Model.Calibration.CalibData.CalibLevelList.Count > 1) ? true : false;

                return bEnabled;
            }
        }

        /// <summary>
        /// The flag lives on the ancestor Method, so every calibration object under that method
        /// shares it. The setter reads the parent method of the current Model and raises a change
        /// only when the value actually differs.
        /// </summary>
        public bool UpdateFpdExponentOnCalibration
        {
            get
            {
                bool bFpdExponentUpdate = false;
                if (Model != null)
                {
                    Method method = AnalyzerContext.GetParentMethod(Model);
                    bFpdExponentUpdate = method.UpdateFpdExponentOnCalibration;
                }

                return bFpdExponentUpdate;
            }
            set
            {
                Method method = AnalyzerContext.GetParentMethod(Model);
                if (method.UpdateFpdExponentOnCalibration != value)
                {
                    method.UpdateFpdExponentOnCalibration = value;
                    OnPropertyChanged(PropertyNames.UpdateFpdExponentOnCalibration);
                }
            }
        }

        /// <summary>
        /// Re-evaluated whenever CurveFit_PropertyChanged sees a Type or ForceThruZero change.
        /// </summary>
        public Visibility ForceThruZeroVisibility
        {
            get
            {
                var vis = Visibility.Hidden;
                if (Model != null)
                {
                    // Force thru zero is offered only for the three polynomial fit types.
                    // Hidden is used rather than Collapsed so the panel layout does not shift.
                    if (Model.Calibration.CurveFit.Type == CurveFitType.Linear || Model.Calibration.CurveFit.Type == CurveFitType.Quadratic ||
                        Model.Calibration.CurveFit.Type == CurveFitType.Cubic)
                        vis = Visibility.Visible;
                }

                return vis;
            }
        }

        /// <summary>
        /// Only weighted-average replicate use shows the averaging weight input.
        /// CalibData_PropertyChanged refreshes this when RepUse changes.
        /// </summary>
        public Visibility AveragingWeightVisibility
        {
            get
            {
                var vis = Visibility.Collapsed;
                if (Model != null)
                {
                    if (Model.Calibration.CalibData.RepUse == RepUseType.eWtAvg)
                        vis = Visibility.Visible;
                }

                return vis;
            }
        }

        #endregion

        #region Overridden methods

        /// <summary>
        /// Detaches the chart, group-event and model-tree handlers before the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            UnsubscribeEvents();

            base.Dispose(disposing);
        }

        #endregion


        #region Event Handling Methods

        /// <summary>
        /// Group type changes can alter both the title and the enable rules. The group passed in is
        /// not read; both values are simply recomputed.
        /// </summary>
        void OnCurrentGroupChanged(EventParameters<Group> e)
        {
            OnPropertyChanged(PropertyNames.ViewTitle);
            OnPropertyChanged(PropertyNames.EnableCalibration);
        }

        /// <summary>
        /// The region context value is cast straight to CalibObject, so it must be null or a
        /// CalibObject.
        /// </summary>
        private void ViewRegionContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropertyNames.Value)
            {
                Microsoft.Practices.Composite.Presentation.ObservableObject<object> observableContext = (Microsoft.Practices.Composite.Presentation.ObservableObject<object>)sender;
                Model = (CalibObject)observableContext.Value;
            }
        }


        /// <summary>
        /// Allows at most nine levels, and that count includes levels hidden by the filter. The new
        /// level's number is HighestLevelUsed + 1; for example, 4 gives 5. Adding the level raises
        /// ListChanged, which refreshes CanUpdateFpdExponent and publishes the list change. The
        /// calibration is not recomputed here.
        /// </summary>
        private void AddLevel_Click(object sender, RoutedEventArgs e)
        {
            if (Model != null)
            {
                CalibLevelList levels = Model.Calibration.CalibData.CalibLevelList;
                if (levels.Count < 9)
                {
                    var cLev = CalibLevel.NewCalibLevel();
                    cLev.Level = levels.HighestLevelUsed + 1;
                    levels.Add(cLev);

                    CollectionViewSource calLevelCVS = (CollectionViewSource)Resources["LevelCollectionViewSource"];
                    // Making the new level current selects it in the level grid, ready for
                    // editing.
                    calLevelCVS.View.MoveCurrentTo(cLev);
                }
            } 
        }

        /// <summary>
        /// Removes the current level and recomputes. On an FPD detector, with exponent updating
        /// enabled on the method, the method's FPD exponent is also updated. That happens only when
        /// the removed level had positive known and measured values.
        /// </summary>
        private void DeleteLevel_Click(object sender, RoutedEventArgs e)
        {
            if (Model != null)
            {
                CollectionViewSource calLevelCVS = (CollectionViewSource)Resources["LevelCollectionViewSource"];
                CalibLevel selectedLevel = calLevelCVS.View.CurrentItem as CalibLevel;
                if (selectedLevel != null)
                {
                    CalibLevelList levels = Model.Calibration.CalibData.CalibLevelList;
                    levels.Remove(selectedLevel);
                    UpdateCalibration();

                    GcApplication appl = ((GcModel.ObjectBase.IChild)Model).GetAncestor(typeof(GcApplication)) as GcApplication;
                    if (appl.IsFpd(this.DetectorId) && UpdateFpdExponentOnCalibration)
                    {
                        if (MathEx.DoubleCompare(selectedLevel.Known, 0.0) > 0 && MathEx.DoubleCompare(selectedLevel.Measured, 0.0) > 0)
                        {
                            Method method = ((GcModel.ObjectBase.IChild)Model).GetAncestor(typeof(Method)) as Method;
                            method.UpdateFpdExponent();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Maps model property names to the view properties that depend on them. Other names are
        /// ignored.
        /// </summary>
        void CalibObject_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case PropertyNames.UseAnotherPeakCalibration:
                case PropertyNames.UseManualRf:
                    OnPropertyChanged(PropertyNames.EnableCalibration);
                    OnPropertyChanged(PropertyNames.ViewTitle);
                    break;
                case PropertyNames.Name:
                case PropertyNames.Id:
                    OnPropertyChanged(PropertyNames.ViewTitle);
                    break;
            }
        }


        /// <summary>
        /// Any change on the Calibration object is announced as a list change on the nearest peak
        /// array or group array.
        /// </summary>
        void Calibration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PublishListChangedEvent();
        }


        /// <summary>
        /// Only the fit type and the force-through-zero flag trigger an engine recompute. Other
        /// CurveFit properties do not.
        /// </summary>
        void CurveFit_PropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            if( e.PropertyName == PropertyNames.Type || e.PropertyName == PropertyNames.ForceThruZero )
            {
                UpdateCalibration();
                OnPropertyChanged( PropertyNames.ForceThruZeroVisibility );
            }
        }


        /// <summary>
        /// Averaging mode and weight both feed the engine, so either one recomputes. The weight
        /// field's visibility depends on RepUse.
        /// </summary>
        void CalibData_PropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            switch( e.PropertyName )
            {
                case PropertyNames.RepUse:
                case PropertyNames.AvgWeight:
                    UpdateCalibration();
                    OnPropertyChanged( PropertyNames.AveragingWeightVisibility );
                    break;
            }
        }


        /// <summary>
        /// Both branches raise the same notification. Every list change, including types not listed
        /// here, is also published through PublishListChangedEvent.
        /// </summary>
        void CalibLevelList_ListChanged( object sender, ListChangedEventArgs e )
        {
            switch( e.ListChangedType )
            {
                case ListChangedType.Reset:
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemDeleted:
                    OnPropertyChanged( PropertyNames.CanUpdateFpdExponent );
                    break;
                case ListChangedType.ItemChanged:
                    OnPropertyChanged(PropertyNames.CanUpdateFpdExponent);
                    break;
            }
            PublishListChangedEvent();
        }


        /// <summary>
        /// Checked: row 1 gets 1.2 star, row 2 sizes to content and row 3 gets 1 star, so row 3 has
        /// 1/2.2 (about 45%) of the star space. Unchecked: rows 2 and 3 shrink to zero pixels and
        /// row 1 keeps all of the star space. Because UpdateCalibrationCurve does nothing while
        /// unchecked, the curve is redrawn here when it is shown again.
        /// </summary>
        void CalibrationCurve_Click( object sender, RoutedEventArgs e )
        {
            var cb = sender as CheckBox;
            if( cb.IsChecked == true )
            {
                _grid.RowDefinitions[1].Height = new GridLength( 1.2d, GridUnitType.Star );
                _grid.RowDefinitions[2].Height = new GridLength( 0, GridUnitType.Auto );
                _grid.RowDefinitions[3].Height = new GridLength( 1.0d, GridUnitType.Star );
                UpdateCalibrationCurve();
            }
            else
            {
                _grid.RowDefinitions[2].Height = new GridLength( 0, GridUnitType.Pixel );
                _grid.RowDefinitions[3].Height = new GridLength( 0, GridUnitType.Pixel );
            }
        }


        /// <summary>
        /// A left click toggles the point between black (used) and red (unused). The Tag holds
        /// {level index in the full CalibLevelList, replicate index} as set in
        /// UpdateCalibrationCurve. The matching replicate's Used flag is written and the
        /// calibration recomputed, and that recompute clears and redraws every annotation.
        /// </summary>
        void OnCalChartAnnotationEvent( object sender, AnnotationEventArgs e )
        {
            if( e.EventType == AnnotationEventType.LeftClick )
            {
                bool bUsed;
                if (e.Annotation.FillColor == System.Drawing.Color.Black)
                {
                    e.Annotation.FillColor = System.Drawing.Color.Red;
                    e.Annotation.LineColor = System.Drawing.Color.Red;
                    bUsed = false;
                }
                else
                {
                    e.Annotation.FillColor = System.Drawing.Color.Black;
                    e.Annotation.LineColor = System.Drawing.Color.Black;
                    bUsed = true;
                }
                _chart.Invalidate();

                var index = e.Annotation.Tag as int[];
                if( index != null && index.Length > 1 )
                {
                    int iLev = index[0];
                    int iRep = index[1];
                    var levels = _model.Calibration.CalibData.CalibLevelList;
                    var lev = levels[iLev];
                    var rep = lev.CalibRepList[iRep];
                    rep.Used = bUsed;
                    UpdateCalibration();
                }
            }
        }


        /// <summary>
        /// Runs when a replicate grid cell pushes its value to the source. Only the "Used" field
        /// matters. The level index and replicate index are rebuilt the same way
        /// UpdateCalibrationCurve builds annotation tags, so the matching chart point can be
        /// recoloured before the recompute. The type check is exact, so subclasses of DataCell are
        /// not handled.
        /// </summary>
        void _dgReplicate_SourceUpdated( object sender, DataTransferEventArgs e )
        {
            if( ( _model != null ) && ( e.TargetObject.GetType() == typeof( DataCell ) ) )
            {
                var dc = e.TargetObject as DataCell;
                var calRep = dc.ParentRow.DataContext as CalibRep;

                if (calRep != null && dc.FieldName == "Used")
                {
                    CalibLevel calLevel = ((GcModel.ObjectBase.IChild)calRep).GetAncestor(typeof(CalibLevel)) as CalibLevel;
                    var levels = _model.Calibration.CalibData.CalibLevelList;
                    int iLev = levels.IndexOf(calLevel);
                    int iRep = calLevel.CalibRepList.IndexOf(calRep);

                    var ann = _chart.PointAnnotationList.FirstOrDefault(p => ((p.Tag as int[])[0] == iLev) && ((p.Tag as int[])[1] == iRep));
                    if (ann != null)
                    {
                        var color = System.Drawing.Color.Black;
                        if (!calRep.Used) color = System.Drawing.Color.Red;
                        ann.FillColor = color;
                        ann.LineColor = color;
                        _chart.Invalidate();
                    }

                    UpdateCalibration();
                }
            }
        }


        /// <summary>
        /// Escape reverts the numeric box through its Undo.
        /// </summary>
        void NumericTextBox_PreviewKeyUp( object sender, KeyEventArgs e )
        {
            if( e.Key == Key.Escape )
            {
                var tb = (Xceed.Wpf.Controls.NumericTextBox)sender;
                tb.Undo();
            }
        }

        /// <summary>
        /// Resource keys SplitterColor and BorderColor must exist, because the casts from Resources
        /// expect SolidColorBrush values.
        /// </summary>
        void GridSplitter_DragStarted( object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e )
        {
            var splitter = (GridSplitter)sender;
            splitter.Background = (System.Windows.Media.SolidColorBrush)Resources["SplitterColor"];
        }


        void GridSplitter_DragCompleted( object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e )
        {
            var splitter = (GridSplitter)sender;
            splitter.Background = (System.Windows.Media.SolidColorBrush)Resources["BorderColor"];
        }


        /// <summary>
        /// Hides levels flagged for the FPD exponent from the level grid. Their values still take
        /// part in CanUpdateFpdExponent and in the nine-level limit.
        /// </summary>
        void LevelCollectionViewSource_Filter( object sender, FilterEventArgs e )
        {
            var cLev = (CalibLevel)e.Item;
            e.Accepted = !cLev.IsUsedForFpdExponent;
        }

        /// <summary>
        /// Publishes on the NamedPeakArray ancestor if there is one, otherwise on the GroupArray.
        /// With neither, nothing happens. Next_Click follows the same path.
        /// </summary>
        private void Prev_Click(object sender, RoutedEventArgs e)
        {
            if (Model != null)
            {
                NamedPeakArray namedPeakArray = ((GcModel.ObjectBase.IChild)Model).GetAncestor(typeof(NamedPeakArray)) as NamedPeakArray;
                if (namedPeakArray != null)
                {
                    namedPeakArray.PublishEvent(EventNames.MoveToPrevPeak);
                }
                else
                {
                    GroupArray groupArray = ((GcModel.ObjectBase.IChild)_model).GetAncestor(typeof(GroupArray)) as GroupArray;
                    if (groupArray != null)
                    {
                        groupArray.PublishEvent(EventNames.MoveToPrevGroup);
                    }
                }
            }
        }

        private void Next_Click(object sender, RoutedEventArgs e)
        {
            if (Model != null)
            {
                NamedPeakArray namedPeakArray = ((GcModel.ObjectBase.IChild)Model).GetAncestor(typeof(NamedPeakArray)) as NamedPeakArray;
                if (namedPeakArray != null)
                {
                    namedPeakArray.PublishEvent(EventNames.MoveToNextPeak);
                }
                else
                {
                    GroupArray groupArray = ((GcModel.ObjectBase.IChild)_model).GetAncestor(typeof(GroupArray)) as GroupArray;
                    if (groupArray != null)
                    {
                        groupArray.PublishEvent(EventNames.MoveToNextGroup);
                    }
                }
            }
        }

        /// <summary>
        /// A click on the row selector of a row being edited ends the edit: it commits when the row
        /// is valid and cancels when it has a validation error.
        /// </summary>
        private void RowSelector_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            RowSelector rs = sender as RowSelector;
            if (rs.IsBeingEdited)
            {
                DataRow currentRow = rs.DataContext as DataRow;
                if (currentRow != null)
                {
                    if (currentRow.HasValidationError)
                    {
                        currentRow.CancelEdit();
                    }
                    else
                    {
                        currentRow.EndEdit();
                    }
                }
            }
        }

        #endregion


        #region Private methods

        /// <summary>
        /// Expects _model to be non-null. The serialized model (at the analyzer's DB version) and
        /// its length go to the engine; len is passed by ref and comes back as the result length.
        /// The unmanaged bytes are copied out before the buffer is freed. The result is copied into
        /// the existing _model, not assigned to it, so subscriptions and bindings stay on the same
        /// object. The curve is then redrawn.
        /// </summary>
        void UpdateCalibration()
        {
            byte[] calBuf = _model.ToByteArray(AnalyzerContext.Analyzer.DbVersion);
            int len = calBuf.Count();
            var ip = EZChromEngine.UpdateCalibration(calBuf, ref len);
            calBuf = new byte[len];
            System.Runtime.InteropServices.Marshal.Copy(ip, calBuf, 0, len);
            EZChromEngine.FreeUnmanagedBuffer(ip);

            var calObj = CalibObject.GetCalibObject(calBuf);
            calObj.CopyTo(_model);

            UpdateCalibrationCurve();
        }


        /// <summary>
        /// Does nothing while the curve checkbox is unchecked. Each replicate of a level with
        /// positive known and measured values becomes a diamond point, with levels ordered by known
        /// amount. Both axes start at 0 and end at 110% of the largest known value and the largest
        /// replicate. Example: max known 50 and max replicate 2000 give X 0..55 and Y 0..2200.
        /// </summary>
        void UpdateCalibrationCurve()
        {
            if (_cbShowCalibrationCurve.IsChecked == true)
            {
                _chart.Title = "Calibration Curve";
                _chart.XLabel = "Amount";
                _chart.YLabel = "Area";

                _chart.DataCollection.Clear();
                _chart.ClearAllAnnotations();

                if (Model != null)
                {
                    _chart.XLabel = string.Format("Amount ( {0} )", Model.Calibration.CalibData.KnownUnits);

                    // This is a deferred LINQ query, so it is re-evaluated by each foreach and by
                    // Count() below. Tags use indexes into the unfiltered CalibLevelList, so
                    // clicks map back correctly.
                    var levelList = Model.Calibration.CalibData.CalibLevelList.Where(c => MathEx.DoubleCompare(c.Known, 0) > 0 && MathEx.DoubleCompare(c.Measured, 0) > 0).OrderBy(c => c.Known);
                    double maxKnown = 0;
                    double maxMeasured = 0;
                    foreach (var lev in levelList)
                    {
                        if (lev.Known > maxKnown) maxKnown = lev.Known;
                        for (int iRep = 0; iRep < lev.CalibRepList.Count; iRep++)
                        {
                            var rep = lev.CalibRepList[iRep];
                            // The Y limit comes from replicate values, including unused ones. The
                            // point-to-point line instead uses each level's Measured value.
                            if (rep.Rep > maxMeasured) maxMeasured = rep.Rep;

                            var ann = new PointAnnotation(_chart, (float)lev.Known, (float)rep.Rep, PointShape.Diamond);
                            ann.Tag = new int[] { Model.Calibration.CalibData.CalibLevelList.IndexOf(lev), iRep };
                            ann.HitTestEnabled = true;
                            var color = System.Drawing.Color.Black;
                            if (!rep.Used) color = System.Drawing.Color.Red;
                            ann.FillColor = color;
                            ann.LineColor = color;
                        }
                    }

                    double maxKnownLimit = maxKnown * 1.1f;
                    double maxMeasuredlimit = maxMeasured * 1.1f;
                    // When no level passes the filter, both limits are 0. The polynomial step is
                    // then 0 and every sample lands at x = 0.
                    _chart.XAxisLimits = new float[2] { 0, (float)maxKnownLimit };
                    _chart.YAxisLimits = new float[2] { 0, (float)maxMeasuredlimit };

                    List<double> points = null;
                    List<double> curve = null;
                    switch (Model.Calibration.CurveFit.Type)
                    {
                        case CurveFitType.PointToPoint:
                            {
                                // One extra slot for the leading near-zero point that comes before
                                // the level points.
                                int listCount = levelList.Count() + 1;
                                points = new List<double>(listCount);
                                curve = new List<double>(listCount);
                                float zero = (float)3e-45;
                                points.Add(zero);
                                curve.Add(zero);
                                foreach (var lev in levelList)
                                {
                                    points.Add(lev.Known);
                                    curve.Add(lev.Measured);
                                }
                                break;
                            }
                        case CurveFitType.Linear:
                            {
                                // Sample count is the larger primary-screen dimension in
                                // device-independent units; for example, 1920 x 1080 gives 1920
                                // samples, so step = maxKnownLimit / 1919. Coeff[0] is the
                                // constant term and Coeff[1] the slope.
                                int listCount = (int)(SystemParameters.PrimaryScreenWidth > SystemParameters.PrimaryScreenHeight ? SystemParameters.PrimaryScreenWidth : SystemParameters.PrimaryScreenHeight);
                                points = new List<double>(listCount);
                                curve = new List<double>(listCount);
                                double step = maxKnownLimit / (listCount - 1);
                                var pnFit = Model.Calibration.CurveFit.PolynomialFit;
                                for (int i = 0; i < listCount; i++)
                                {
                                    double x = (i * step);
                                    double y = pnFit.Coeff[0] + (pnFit.Coeff[1] * x);
                                    points.Add(x);
                                    curve.Add(y);
                                }
                                break;
                            }
                        case CurveFitType.Quadratic:
                            {
                                // Quadratic and cubic size their samples from the larger chart
                                // dimension instead. For example, a width of 601 splits
                                // 0..maxKnownLimit into 600 equal steps.
                                int listCount = _chart.Width > _chart.Height ? _chart.Width : _chart.Height;
                                points = new List<double>(listCount);
                                curve = new List<double>(listCount);
                                double step = maxKnownLimit / (listCount - 1);
                                var pnFit = Model.Calibration.CurveFit.PolynomialFit;
                                for (int i = 0; i < listCount; i++)
                                {
                                    double x = (i * step);
                                    double y = pnFit.Coeff[0] + (pnFit.Coeff[1] * x) + (pnFit.Coeff[2] * x * x);
                                    points.Add(x);
                                    curve.Add(y);
                                }
                                break;
                            }
                        case CurveFitType.Cubic:
                            {
                                int listCount = _chart.Width > _chart.Height ? _chart.Width : _chart.Height;
                                points = new List<double>(listCount);
                                curve = new List<double>(listCount);
                                double step = maxKnownLimit / (listCount - 1);
                                var pnFit = Model.Calibration.CurveFit.PolynomialFit;
                                for (int i = 0; i < listCount; i++)
                                {
                                    double x = (i * step);
                                    double y = pnFit.Coeff[0] + (pnFit.Coeff[1] * x) + (pnFit.Coeff[2] * x * x) + (pnFit.Coeff[3] * x * x * x);
                                    points.Add(x);
                                    curve.Add(y);
                                }
                                break;
                            }
                        // No line is drawn for average RF fits; the data series is still created, with
                        // null data.
                        case CurveFitType.AvgRf:
                            break;
                    }

                    // A new black series is created on every redraw. Null lists, as with AvgRf,
                    // leave the series without data.
                    var ds = _chart.CreateDataSeries();
                    ds.LineStyle.Color = System.Drawing.Color.Black;
                    ds.XData = points == null ? null : points.ConvertAll(p => (float)p);
                    ds.YData = curve == null ? null : curve.ConvertAll(p => (float)p);
                }
                _chart.Invalidate();
            }
        }

        /// <summary>
        /// Counts only the levels that pass the grid filter, meaning those not used for the FPD
        /// exponent. Returns 0 with no model.
        /// </summary>
        int GetCalibrationLevelCount()
        {
            int iCount = 0;
            if (_model != null)
            {
                foreach (var level in this.Model.Calibration.CalibData.CalibLevelList)
                    if (!level.IsUsedForFpdExponent)
                        iCount++;
            }
            return iCount;
        }

        /// <summary>
        /// The peak array takes precedence over the group array. With neither ancestor, nothing is
        /// published.
        /// </summary>
        void PublishListChangedEvent()
        {
            if (_model != null)
            {
                NamedPeakArray namedPeakArray = ((GcModel.ObjectBase.IChild)Model).GetAncestor(typeof(NamedPeakArray)) as NamedPeakArray;
                if (namedPeakArray != null)
                {
                    namedPeakArray.PublishEvent(EventNames.PeakListChanged);
                }
                else
                {
                    GroupArray groupArray = ((GcModel.ObjectBase.IChild)_model).GetAncestor(typeof(GroupArray)) as GroupArray;
                    if (groupArray != null)
                    {
                        groupArray.PublishEvent(EventNames.GroupListChanged);
                    }
                }
            }
        }

        #endregion

        #region Event Subscription Handling Methods

        /// <summary>
        /// Three subscriptions are made: the region context's Value feeds Model, chart clicks
        /// toggle replicates, and group changes refresh the title and enable flag.
        /// </summary>
        void SubscribeEvents()
        {
            var observableContext = Microsoft.Practices.Composite.Presentation.Regions.RegionContext.GetObservableContext(this);
            observableContext.PropertyChanged += new PropertyChangedEventHandler(ViewRegionContext_PropertyChanged);
            _chart.AnnotationEvent += new EventHandler<AnnotationEventArgs>( OnCalChartAnnotationEvent );
            ServiceManager.EventService.GetEvent<GenericEvent<Group>>().Subscribe(OnCurrentGroupChanged);
        }

        /// <summary>
        /// Removing with a new delegate works because delegates compare equal on target and method.
        /// </summary>
        void UnsubscribeEvents()
        {
            _chart.AnnotationEvent -= new EventHandler<AnnotationEventArgs>( OnCalChartAnnotationEvent );
            ServiceManager.EventService.GetEvent<GenericEvent<Group>>().Unsubscribe(OnCurrentGroupChanged);

            UnsubscribeCalibObjectEvents();
        }

        /// <summary>
        /// Attaches to the objects reachable from the model at this moment.
        /// UnsubscribeCalibObjectEvents walks the same five-step path to detach them again.
        /// </summary>
        void SubscribeCalibObjectEvents()
        {
            if (_model != null)
            {
                Model.PropertyChanged += new PropertyChangedEventHandler(CalibObject_PropertyChanged);
                Model.Calibration.PropertyChanged += new PropertyChangedEventHandler(Calibration_PropertyChanged);
                Model.Calibration.CurveFit.PropertyChanged += new PropertyChangedEventHandler( CurveFit_PropertyChanged );
                Model.Calibration.CalibData.PropertyChanged += new PropertyChangedEventHandler( CalibData_PropertyChanged );
                Model.Calibration.CalibData.CalibLevelList.ListChanged += new ListChangedEventHandler( CalibLevelList_ListChanged );
            }
        }

        void UnsubscribeCalibObjectEvents()
        {
            if (_model != null)
            {
                Model.PropertyChanged -= new PropertyChangedEventHandler(CalibObject_PropertyChanged);
                Model.Calibration.PropertyChanged -= new PropertyChangedEventHandler(Calibration_PropertyChanged);
                Model.Calibration.CurveFit.PropertyChanged -= new PropertyChangedEventHandler( CurveFit_PropertyChanged );
                Model.Calibration.CalibData.PropertyChanged -= new PropertyChangedEventHandler( CalibData_PropertyChanged );
                Model.Calibration.CalibData.CalibLevelList.ListChanged -= new ListChangedEventHandler( CalibLevelList_ListChanged );
            }
        }

        #endregion

        #region Additional Properties

        /// <summary>
        /// True when there is no model or when a NamedPeakArray ancestor exists; false only for a
        /// model without one.
        /// </summary>
        bool IsPeakCalibration
        {
            get
            {
                bool bIsPeakCal = true;
                if (_model != null)
                {
                    NamedPeakArray namedPeakArray = ((GcModel.ObjectBase.IChild)_model).GetAncestor(typeof(NamedPeakArray)) as NamedPeakArray;
                    if (namedPeakArray == null)
                        bIsPeakCal = false;
                }

                return bIsPeakCal;
            }
        }

        /// <summary>
        /// The peak array is checked first, then the group array. The result is -1 when there is no
        /// model or neither ancestor exists.
        /// </summary>
        int DetectorId
        {
            get
            {
                int iDetectorId = -1;

                if (_model != null)
                {
                    NamedPeakArray namedPeakArray = ((GcModel.ObjectBase.IChild)_model).GetAncestor(typeof(NamedPeakArray)) as NamedPeakArray;
                    if (namedPeakArray != null)
                        iDetectorId = namedPeakArray.DetectorId;
                    else
                    {
                        GroupArray groupArray = ((GcModel.ObjectBase.IChild)_model).GetAncestor(typeof(GroupArray)) as GroupArray;
                        if (groupArray != null)
                            iDetectorId = groupArray.DetectorId;
                    }
                }
                return iDetectorId;
            }
        }

        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// Both IDataErrorInfo members return null, so the view itself never reports a validation
        /// error.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get
            {
                string strError = null;

                return strError;
            }
        }

        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                string strError = null;
                return strError;
            }
        }


        #endregion
    }
}
