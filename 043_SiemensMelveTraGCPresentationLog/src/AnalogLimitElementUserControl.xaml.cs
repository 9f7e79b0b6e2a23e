/*
 * Declares a WPF user control for one analog limit level, exposing six bindable dependency
 * properties: the level label, whether the level is used, its threshold, and the chosen alarm
 * handler (object, id and the list to choose from). The code-behind only loads the XAML and
 * defines these properties, so whatever shows or edits them is defined in the markup or by the
 * parent that binds to them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for AnalogLimitElementUserControl.xaml
    /// </summary>
    public partial class AnalogLimitElementUserControl : UserControl
    {
        #region Construction stuff

        public AnalogLimitElementUserControl()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Defaults to the literal text "Level" until a value is set or bound, whereas the other
        /// five properties default to null.
        /// </summary>
        public static readonly DependencyProperty LevelProperty
            = DependencyProperty.Register("Level", typeof(string), typeof(AnalogLimitElementUserControl), new UIPropertyMetadata("Level"));

        /// <summary>
        /// Like the other CLR wrappers here, this only forwards to GetValue and SetValue, and WPF
        /// bindings call SetValue directly, so logic added to a wrapper setter would not run for
        /// bound values.
        /// </summary>
        public string Level
        {
            get { return (string)GetValue(LevelProperty); }
            set { SetValue(LevelProperty, value); }
        }


        /// <summary>
        /// Nullable, so a null default can stand for a level that has not yet been set used or
        /// unused, separate from false.
        /// </summary>
        public static readonly DependencyProperty IsUsedProperty
            = DependencyProperty.Register("IsUsed", typeof(bool?), typeof(AnalogLimitElementUserControl), new UIPropertyMetadata(null));

        public bool? IsUsed
        {
            get { return (bool?)GetValue(IsUsedProperty); }
            set { SetValue(IsUsedProperty, value); }
        }


        public static readonly DependencyProperty ThresholdProperty
            = DependencyProperty.Register("Threshold", typeof(double?), typeof(AnalogLimitElementUserControl), new UIPropertyMetadata(null));

        public double? Threshold
        {
            get { return (double?)GetValue(ThresholdProperty); }
            set { SetValue(ThresholdProperty, value); }
        }


        /// <summary>
        /// This property and the next two describe one alarm handler selection, but the control
        /// does not keep them in step with each other; any consistency comes from whoever binds
        /// them.
        /// </summary>
        public static readonly DependencyProperty AlarmHandlerProperty
            = DependencyProperty.Register("AlarmHandler", typeof(GcAlarmHandler), typeof(AnalogLimitElementUserControl), new UIPropertyMetadata(null));

        public GcAlarmHandler AlarmHandler
        {
            get { return (GcAlarmHandler)GetValue(AlarmHandlerProperty); }
            set { SetValue(AlarmHandlerProperty, value); }
        }


        public static readonly DependencyProperty AlarmHandlerIdProperty
            = DependencyProperty.Register("AlarmHandlerId", typeof(int?), typeof(AnalogLimitElementUserControl), new UIPropertyMetadata(null));

        public int? AlarmHandlerId
        {
            get { return (int?)GetValue(AlarmHandlerIdProperty); }
            set { SetValue(AlarmHandlerIdProperty, value); }
        }


        /// <summary>
        /// Registered as a List rather than an IList, so a binding source must supply a List of
        /// AlarmHandlerInfoPair or a subclass of it.
        /// </summary>
        public static readonly DependencyProperty AlarmHandlerListProperty
            = DependencyProperty.Register("AlarmHandlerList", typeof(List<AlarmHandlerInfoPair>), typeof(AnalogLimitElementUserControl), new UIPropertyMetadata(null));

        public List<AlarmHandlerInfoPair> AlarmHandlerList
        {
            get { return (List<AlarmHandlerInfoPair>)GetValue(AlarmHandlerListProperty); }
            set { SetValue(AlarmHandlerListProperty, value); }
        }



    }
}
