/*
 * Lets the user add and delete entries in the current analyzer's StatMonConfigList, and turns
 * SourceAttributeType values into captions. StatMonConfigUserControl binds its CurrentAnalyzer
 * two-way to the shared WindowContext.Instance and acts as its own data context. It handles Add
 * and Delete routed commands that change CurrentAnalyzer.StatMonConfigList and drive the selection
 * in objectPicker. SourceAttributeHintConverter is one-way: it maps each listed
 * SourceAttributeType to one of a few fixed captions, with related types sharing a caption, and
 * gives an empty string for the rest.
 */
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
        /// Registered under the name CurrentAnalyzer but kept private. The CLR property below wraps
        /// it, and the binding set at the end of the constructor targets it directly.
        /// </summary>
        private static readonly DependencyProperty currentAnalyzerProperty =
            DependencyProperty.Register("CurrentAnalyzer", typeof(GcAnalyzer), typeof(StatMonConfigUserControl));

        public GcAnalyzer CurrentAnalyzer
        {
            get { return (GcAnalyzer)GetValue(currentAnalyzerProperty); }
            set { SetValue(currentAnalyzerProperty, value); }
        }

        /// <summary>
        /// These are routed commands, so elements in the XAML can raise them, and the
        /// CommandBindings added in the constructor handle them once they are routed to this
        /// control.
        /// </summary>
        public static RoutedCommand AddCommand = new RoutedCommand("AddCommand", typeof(StatMonConfigUserControl));
        public static RoutedCommand DeleteCommand = new RoutedCommand("DeleteCommand", typeof(StatMonConfigUserControl));

        public StatMonConfigUserControl()
        {
            InitializeComponent();
            // Making the control its own DataContext lets bindings in its XAML reach
            // CurrentAnalyzer and its other members directly.
            DataContext = this;

            //Add command
            CommandBindings.Add(new CommandBinding(AddCommand,
                    (sender, e) =>
                    {
                        // Adds an entry to the analyzer's list and makes it both the selected and
                        // the current item of objectPicker, so the picker moves straight to the
                        // new entry.
                        var newItem = CurrentAnalyzer.StatMonConfigList.AddItem();
                        objectPicker.SelectedItem = newItem;
                        objectPicker.CurrentItem = newItem;
                    },
                    (sender, e) =>
                    {
                        // Add stays disabled while no analyzer is set, because the handler
                        // dereferences CurrentAnalyzer.
                        e.CanExecute = CurrentAnalyzer != null;
                    }
                ));
            CommandBindings.Add(new CommandBinding(DeleteCommand,
                    (sender, e) =>
                    {
                        // ToArray takes a snapshot of the selection first, because removing items
                        // from the list the picker shows can change SelectedItems while it is
                        // being walked. Cast throws if any selected item is not a GcStatMonConfig.
                        var itemsToRemove = objectPicker.SelectedItems.Cast<GcStatMonConfig>().ToArray();
                        foreach (var item in itemsToRemove)
                        {
                            CurrentAnalyzer.StatMonConfigList.Remove(item);
                        }
                    },
                    (sender, e) =>
                    {
                        // With several entries selected, one Delete removes all of them; with none
                        // selected, the command is disabled.
                        e.CanExecute = objectPicker.SelectedItems.Count > 0;
                    }
                ));

            // Two-way binding to WindowContext.Instance: the control follows the analyzer held
            // there, and a value set on CurrentAnalyzer here is written back to it. It is set
            // last, after InitializeComponent and the command bindings.
            Binding newBinding = new Binding("CurrentAnalyzer")
            {
                Source = WindowContext.Instance,
                Mode = BindingMode.TwoWay
            };
            BindingOperations.SetBinding(this, currentAnalyzerProperty, newBinding);
        }
   }

    /// <summary>
    /// Gives a caption for a boxed SourceAttributeType value. It is one-way only, because
    /// ConvertBack throws.
    /// </summary>
    public class SourceAttributeHintConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Starts empty, so any type not named in the switch returns an empty string rather
            // than null; only a null input returns null.
            string result = string.Empty;
            if (value == null)
            {
                return null;
            }

            // Cases fall through in groups, so every type in a group gets the same caption. For
            // example, EzchromeResultChrompeak_RetentionTime falls through to the first group and
            // yields the "Application Stream Method Channel Peak" caption.
            switch ((GC.BusinessLogic.Interfaces.SourceAttributeType)value)
            {
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_Quantize:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_PeakWidth5:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_PeakWidth10:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_PeakWidth50:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_UspPeakWidth:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_RelativeRetentionTime:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_TheorPlates:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_TheorPlatesMeter:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_CapacityFactor:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_Resolution:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_Concentration:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_NormConcentration:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_XintAtUp:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_YintAtUp:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_XintAtDown:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_YintAtDown:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_XsectInfl:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_YsectInfl:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_FitError:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_ConcError:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_Asym10:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_AreaPercent:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_HeightPercent:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_FrontTime:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_BackTime:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_RetentionTime:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_BaselineStart:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_BaselineStartHeight:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_BaselineStop:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_BaselineStopHeight:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_RawArea:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_CorrectedArea:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_Asymmetry:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_PeakHeight:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_PeakBaseWidth:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_StrinDxFrontInfl:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_StrinDxBackInfl:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_PeakNoice:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_PeakSignalToNoise:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultChrompeak_CurrentRFF:
                    // Each call passes a message key together with an English text for the same
                    // caption.
                    result = MessageBuilder.BuildMessage("steCaption_GcStatMon_SourceKey_AppStrMethChanPeak", "Application Stream Method Channel Peak");
                    break;

                // The EzchromeResultGroup_ types get their own caption, separate from the peak
                // types above, even where the attribute names match, such as Concentration or
                // FitError.
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_Quantize:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_Concentration:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_NormConcentration:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_GroupQValue:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_FitError:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_ConcError:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_AreaPercent:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_HeightPercent:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_CorrectedArea:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_GroupHeight:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.EzchromeResultGroup_CurrentRF:
                    result = MessageBuilder.BuildMessage("steCaption_GcStatMon_SourceKey_AppStrMethChanGrp", "Application Stream Method Channel Group");
                    break;

                case GC.BusinessLogic.Interfaces.SourceAttributeType.Result_BufferedValue:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.Result_SavedValue:
                    result = MessageBuilder.BuildMessage("steCaption_GcStatMon_SourceKey_AppStrResultIndex", "Application Stream Result_index");
                    break;
                case GC.BusinessLogic.Interfaces.SourceAttributeType.Stream_CurrrentError:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.Stream_CurrrentWarning:
                    result = MessageBuilder.BuildMessage("steCaption_GcStatMon_SourceKey_AppStr", "Application Stream");
                    break;
                // Alarm_Count is the only type that gets this caption.
                case GC.BusinessLogic.Interfaces.SourceAttributeType.Alarm_Count:
                    result = MessageBuilder.BuildMessage("steCaption_GcStatMon_SourceKey_AppContStrContAlarmCode", "Appcontext Streamcontext Alarm_code");
                    break;
                case GC.BusinessLogic.Interfaces.SourceAttributeType.CalibrationLevel_KnownConcentration:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.CalibrationLevel_MeasuredValue:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.CalibrationLevel_NewResponseFactor:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.CalibrationLevel_ResponceFactor:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.CalibrationLevel_Residual:
                    result = MessageBuilder.BuildMessage("steCaption_GcStatMon_SourceKey_AppMethChanRefTypCalIdLevel", "Application Method Channel Ref_type Cal_id Level");
                    break;

                // The value, average and readback types of this set all share the "Application Id"
                // caption.
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppAI_Value:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppAI_Average:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppDI_Value:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.APPAO_Readback:
                case GC.BusinessLogic.Interfaces.SourceAttributeType.AppDO_Readback:
                    result = MessageBuilder.BuildMessage("steCaption_GcStatMon_SourceKey_AppId", "Application Id");
                    break;

                // Types not named above leave result as the empty string.
                default:
                    break;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Writing back through a binding that uses this converter raises
            // NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
