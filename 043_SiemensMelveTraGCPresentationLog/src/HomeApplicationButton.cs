/*
 * Defines a button for an application on a home screen. It exposes cycle length, cycle position,
 * run mode and alarm state as bindable properties for its template. ShowProgress is not set by
 * callers: the constructor binds it to CurrentRunMode through a private converter, so progress is
 * shown only while the mode is "Running".
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;


namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    using System.Windows.Controls;
    using System.Windows.Data;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

    public class HomeApplicationButton : Button
    {
        /// <summary>
        /// The defaults of 120 and 60 show a half-finished cycle before real values arrive.
        /// </summary>
        public static readonly DependencyProperty CycleLengthProperty =
            DependencyProperty.Register(
            "CycleLength", typeof(int), typeof(HomeApplicationButton),
            new UIPropertyMetadata(120));

        public static readonly DependencyProperty CyclePosProperty =
            DependencyProperty.Register(
            "CyclePos", typeof(int), typeof(HomeApplicationButton),
            new UIPropertyMetadata(60));

        public static readonly DependencyProperty CurrentRunModeProperty =
            DependencyProperty.Register(
            "CurrentRunMode", typeof(String), typeof(HomeApplicationButton),
            new UIPropertyMetadata("..."));

        /// <summary>
        /// The default is true, but the binding from the constructor replaces it with the converted
        /// run mode, so the initial "..." yields false.
        /// </summary>
        public static readonly DependencyProperty ShowProgressProperty =
            DependencyProperty.Register(
            "ShowProgress", typeof(bool), typeof(HomeApplicationButton),
            new UIPropertyMetadata(true));
        public static readonly DependencyProperty CurrentAlarmModeProperty =
            DependencyProperty.Register(
            "CurrentAlarmMode", typeof(GcAlarmType), typeof(HomeApplicationButton),
            new UIPropertyMetadata(default(GcAlarmType)));

        public int CycleLength
        {
            get { return (int)GetValue(CycleLengthProperty); }
            set { SetValue(CycleLengthProperty, value); }
        }

        public int CyclePos
        {
            get { return (int)GetValue(CyclePosProperty); }
            set { SetValue(CyclePosProperty, value); }
        }

        public String CurrentRunMode
        {
            get { return (String)GetValue(CurrentRunModeProperty); }
            set { SetValue(CurrentRunModeProperty, value); }
        }

        /// <summary>
        /// Only a getter is offered, because the value is driven by the binding. A local value set
        /// through SetValue would replace that binding.
        /// </summary>
        public bool ShowProgress
        {
            get { return (bool)this.GetValue(ShowProgressProperty); }
        }

        public GcAlarmType CurrentAlarmMode
        {
            get { return (GcAlarmType)GetValue(CurrentAlarmModeProperty); }
            set { SetValue(CurrentAlarmModeProperty, value); }
        }

        static HomeApplicationButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
            typeof(HomeApplicationButton), new FrameworkPropertyMetadata(typeof(HomeApplicationButton)));
        }

        /// <summary>
        /// Binds the control to itself, one-way from CurrentRunMode to ShowProgress, so every
        /// change in run mode updates ShowProgress.
        /// </summary>
        public HomeApplicationButton() {
            Binding binding = new Binding();
            binding.Source = this;
            binding.Path = new PropertyPath(CurrentRunModeProperty);
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new RunModeConverter();
            BindingOperations.SetBinding(this, ShowProgressProperty, binding);
        }

        /// <summary>
        /// Compares with object.Equals, which for strings is exact and case-sensitive: "Running"
        /// gives true, while "running", null or a non-string give false.
        /// </summary>
        private class RunModeConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                if (value != null && value.Equals("Running"))
                {
                    return true;
                }
                return false;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // Never reached, because the binding is one-way.
                throw new NotSupportedException();
            }
        }
    }
}
