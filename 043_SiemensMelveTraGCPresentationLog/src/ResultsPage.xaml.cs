/*
 * Results page control whose code-behind only loads its XAML, adding no properties, bindings or
 * navigation handling.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaktionslogik für ResultsPage.xaml
    /// </summary>
    public partial class ResultsPage : UserControl
    {
        public ResultsPage()
        {
            InitializeComponent();


        }


    }
}
