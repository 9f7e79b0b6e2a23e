using System;
using System.Windows;
using System.Windows.Controls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Microsoft.Practices.Composite.Events;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Xceed.Wpf.DataGrid;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for AlarmHandlerUC.xaml
    /// </summary>
    public partial class AlarmHandlerUC : System.Windows.Controls.UserControl
    {

        #region Public Constructor
        /// <summary>
        /// Initializes a new instance of the AlarmHandlerUC class
        /// </summary>
        /// 
        public AlarmHandlerUC()
        {
            InitializeComponent();
            // Each panel creates its own view model, so separate instances share no alarm data.
            // The grid declared in the XAML inherits this DataContext and binds against it.
            DataContext = new AlarmHandlerVM();
        }

        #endregion  

    }
}
