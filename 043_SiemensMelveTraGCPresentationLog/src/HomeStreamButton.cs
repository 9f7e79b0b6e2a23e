/*
 * Button subclass that adds two dependency properties, State and CurrentAlarmMode, so styles and
 * bindings can react to a stream's state text and alarm type. The static constructor registers
 * both properties and overrides the default style key, so WPF looks up a style keyed by
 * HomeStreamButton rather than using the plain Button style.
 */
using System.Windows;
using System.Windows.Controls;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class HomeStreamButton : Button
    {
        public static readonly DependencyProperty StateProperty;

        public static readonly DependencyProperty CurrentAlarmModeProperty;

        /// <summary>
        /// CLR wrapper over StateProperty; values go through the dependency property system, so
        /// bindings and styles can set it.
        /// </summary>
        public string State
        {
            get { return (string)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        public GcAlarmType CurrentAlarmMode
        {
            get { return (GcAlarmType)GetValue(CurrentAlarmModeProperty); }
            set { SetValue(CurrentAlarmModeProperty, value); }
        }

        static HomeStreamButton()
        {
            // Defaults are State "state" and CurrentAlarmMode OK.
            StateProperty =
                DependencyProperty.Register("State", typeof(string),
                                        typeof(HomeStreamButton), new UIPropertyMetadata("state"));
            CurrentAlarmModeProperty =
                DependencyProperty.Register("CurrentAlarmMode", typeof(GcAlarmType),
                                        typeof(HomeStreamButton), new UIPropertyMetadata(GcAlarmType.OK));
            // Without this override the control would render with the inherited Button template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HomeStreamButton),
         new FrameworkPropertyMetadata(typeof(HomeStreamButton)));
        }
    }
}
