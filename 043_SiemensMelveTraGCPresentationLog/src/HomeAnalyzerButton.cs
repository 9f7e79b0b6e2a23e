/*
 * Defines a button for an analyzer on a home screen. It exposes the analyzer's address and current
 * alarm state as bindable properties for its style template. Its look comes from a default style
 * keyed to this type.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    using System.Windows.Controls;


    public class HomeAnalyzerButton : Button
    {
        /// <summary>
        /// The text "(IpAddress)" is shown until a real address is set or bound.
        /// </summary>
        public static readonly DependencyProperty IpAddressProperty =
            DependencyProperty.Register(
            "IpAddress", typeof(String), typeof(HomeAnalyzerButton),
            new UIPropertyMetadata("(IpAddress)"));


        public static readonly DependencyProperty CurrentAlarmModeProperty =
            DependencyProperty.Register(
            "CurrentAlarmMode", typeof(GcAlarmType), typeof(HomeAnalyzerButton),
            new UIPropertyMetadata(default(GcAlarmType)));

        /// <summary>
        /// Makes WPF look up the theme style keyed to this type instead of inheriting the plain
        /// Button style.
        /// </summary>
        static HomeAnalyzerButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
            typeof(HomeAnalyzerButton), new FrameworkPropertyMetadata(typeof(HomeAnalyzerButton)));
        }

        public string IpAddress
        {
            get { return (string)GetValue(IpAddressProperty); }
            set { SetValue(IpAddressProperty, value); }
        }

        public GcAlarmType CurrentAlarmMode
        {
            get { return (GcAlarmType)GetValue(CurrentAlarmModeProperty); }
            set { SetValue(CurrentAlarmModeProperty, value); }
        }
    }
}
