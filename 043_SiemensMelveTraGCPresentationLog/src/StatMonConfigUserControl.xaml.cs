using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public partial class StatMonConfigUserControl : UserControl
    {
        /// <summary>
        /// The registered name must match the CLR wrapper. Bindings go through this field and
        /// bypass the wrapper, so logic added to its getter or setter would not run for bound
        /// updates.
        /// </summary>
        private static readonly DependencyProperty currentAnalyzerProperty =
            DependencyProperty.Register("CurrentAnalyzer", typeof(GcAnalyzer), typeof(StatMonConfigUserControl));

        public GcAnalyzer CurrentAnalyzer
        {
            get { return (GcAnalyzer)GetValue(currentAnalyzerProperty); }
            set { SetValue(currentAnalyzerProperty, value); }
        }

        /// <summary>
        /// Routed commands are handled by the CommandBindings added in the constructor. The buttons
        /// inside this control route to those bindings.
        /// </summary>
        public static RoutedCommand AddCommand = new RoutedCommand("AddCommand", typeof(StatMonConfigUserControl));
        public static RoutedCommand DeleteCommand = new RoutedCommand("DeleteCommand", typeof(StatMonConfigUserControl));

        public StatMonConfigUserControl()
        {
            InitializeComponent();
            // The XAML binding CurrentAnalyzer.StatMonConfigList resolves against this control's
            // own property.
            DataContext = this;

            //Add command
            CommandBindings.Add(new CommandBinding(AddCommand,
                    (sender, e) =>
                    {
                        // CurrentAnalyzer is dereferenced without a check. This relies on the
                        // CanExecute handler below disabling Add while it is null.
                        var newItem = CurrentAnalyzer.StatMonConfigList.AddItem();
                        // Selects the new row and makes it current so the user can edit it
                        // straight away.
                        objectPicker.SelectedItem = newItem;
                        objectPicker.CurrentItem = newItem;
                    },
                    (sender, e) =>
                    {
                        e.CanExecute = CurrentAnalyzer != null;
                    }
                ));
            CommandBindings.Add(new CommandBinding(DeleteCommand,
                    (sender, e) =>
                    {
                        // The selection is copied first because removing items changes
                        // SelectedItems while it is being enumerated. The cast throws if a
                        // selected row is not a GcStatMonConfig.
                        var itemsToRemove = objectPicker.SelectedItems.Cast<GcStatMonConfig>().ToArray();
                        foreach (var item in itemsToRemove)
                        {
                            CurrentAnalyzer.StatMonConfigList.Remove(item);
                        }
                    },
                    (sender, e) =>
                    {
                        e.CanExecute = objectPicker.SelectedItems.Count > 0;
                    }
                ));

            // Two-way binding to the shared window context, so this control follows the selected
            // analyzer, and a value set here is written back to WindowContext.Instance.
            Binding newBinding = new Binding("CurrentAnalyzer")
            {
                Source = WindowContext.Instance,
                Mode = BindingMode.TwoWay
            };
            BindingOperations.SetBinding(this, currentAnalyzerProperty, newBinding);
        }
   }

    /// <summary>
    /// One-way converter that maps a source attribute to a caption naming the data area it comes
    /// from. Many attributes share one caption.
    /// </summary>
    public class SourceAttributeHintConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result = string.Empty;
            // Null yields null, not an empty string, so the target shows nothing rather than an
            // empty caption.
            if (value == null)
            {
                return null;
            }

            // The value must be a boxed SourceAttributeType or its underlying integer type.
            // Anything else throws on unboxing.
            switch ((GC.BusinessLogic.Interfaces.SourceAttributeType)value)
            {
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanAlarmState:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanClockTime:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanCommentStr:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanEntryType:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanOperator:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanOverrange:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanPeakTrack:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanRecId:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanSdlId:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanSdlRevision:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanTrackInfo:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanTriggerType:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanUnderrange:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanRetrendFileId:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanRetrendInfo:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanRetrendInfo2:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanRetrendOffset:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanRetrendRate:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanRetrendRev:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanRetrendSegmentNum:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanRetrendSegmentSize:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanRetrendTime:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanVersion:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanAlarmLimHi:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanAlarmLimLo:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanAlarmPriority:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanPeak:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanPeakLimLo:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanPeakLimHi:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanUserKey:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanPeakTime:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanPeakArea:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanPeakHeight:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanPeakWidth:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanPeakAmount:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanPeakRetentionTime:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanPeakName:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanPeakNumber:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanPeakStatus:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanPeakUnits:
                    // A newly added enum member needs a case in one of these groups, otherwise it
                    // falls to the default and gets an empty caption.
                    result = MessageBuilder.BuildMessage("steCaption_GcStatMon_SourceKey_AppStrMethChanPeak", "Application Stream Method Channel Peak");
                    break;

                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanGrpBatchNum:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanGrpCenturyTime:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanGrpClockTime:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanGrpCommentStr:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanGrpGcMethChanNum:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanGrpOperator:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanGrpProcessTime:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanGrpRecId:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanGrpSdlId:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanGrpSdlRevision:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrMethChanGrpVersion:
                    result = MessageBuilder.BuildMessage("steCaption_GcStatMon_SourceKey_AppStrMethChanGrp", "Application Stream Method Channel Group");
                    break;

                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrResultIndexRetrendGcResultsIdx:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrResultIndexRev:
                    result = MessageBuilder.BuildMessage("steCaption_GcStatMon_SourceKey_AppStrResultIndex", "Application Stream Result_index");
                    break;
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrCalIdLevel:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrCalIdRev:
                    result = MessageBuilder.BuildMessage("steCaption_GcStatMon_SourceKey_AppStr", "Application Stream");
                    break;
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppStrContextContAlarmCode:
                    result = MessageBuilder.BuildMessage("steCaption_GcStatMon_SourceKey_AppContStrContAlarmCode", "Appcontext Streamcontext Alarm_code");
                    break;
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppMethChanRefTypCalIdLevelAmountUnits:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppMethChanRefTypCalIdLevelArea:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppMethChanRefTypCalIdLevelBatchSize:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppMethChanRefTypCalIdLevelCalDate:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppMethChanRefTypCalIdLevelCalIdReactionTime:
                    result = MessageBuilder.BuildMessage("steCaption_GcStatMon_SourceKey_AppMethChanRefTypCalIdLevel", "Application Method Channel Ref_type Cal_id Level");
                    break;

                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppIdLabel:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppIdRev:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppIdSdlId:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppIdSdlRevision:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppIdState:
                    result = MessageBuilder.BuildMessage("steCaption_GcStatMon_SourceKey_AppId", "Application Id");
                    break;

                // Unlisted values keep the empty-string result.
                default:
                    break;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only usable in OneWay or OneTime bindings. A TwoWay binding would throw when pushing
            // a value back.
            throw new NotSupportedException();
        }
    }
}
