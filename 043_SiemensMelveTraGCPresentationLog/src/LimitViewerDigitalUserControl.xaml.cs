/*
 * Code-behind for a WPF user control that loads its XAML and exposes one bindable dependency
 * property, AlarmHandlerList, which holds a list of AlarmHandlerInfoPair entries.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.Model;
using System.Windows.Markup;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for LimitViewerDigitalUserControl.xaml
    /// </summary>
    public partial class LimitViewerDigitalUserControl : UserControl
    {
        /// <summary>
        /// The default is null, and only assigning a different list raises a property change,
        /// because edits inside the same List instance do not notify.
        /// </summary>
        public static readonly DependencyProperty AlarmHandlerListProperty =
            DependencyProperty.Register("AlarmHandlerList", typeof(List<AlarmHandlerInfoPair>), typeof(LimitViewerDigitalUserControl),
            new UIPropertyMetadata(null));

        public LimitViewerDigitalUserControl()
        {
            InitializeComponent();
        }

        public List<AlarmHandlerInfoPair> AlarmHandlerList
        {
            get { return (List<AlarmHandlerInfoPair>)GetValue(AlarmHandlerListProperty); }
            set { SetValue(AlarmHandlerListProperty, value); }
        }
    }
}
