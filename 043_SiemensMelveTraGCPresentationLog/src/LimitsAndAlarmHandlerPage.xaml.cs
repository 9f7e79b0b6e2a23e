/*
 * Code-behind for a page that combines limits with alarm handlers; it only loads its XAML, and all
 * content and bindings are defined in the markup.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;


namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for LimitsAndAlarmHandlerPage.xaml
    /// </summary>
    public partial class LimitsAndAlarmHandlerPage : UserControl
    {

        public LimitsAndAlarmHandlerPage()
        {
            InitializeComponent();
        }





    }

}
