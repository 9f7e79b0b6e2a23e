/*
 * Defines a WPF user control whose code-behind does nothing beyond building its XAML-declared
 * content when constructed.
 */
#region using
using System;
using System.Windows;
using System.Windows.Controls;

using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

#endregion

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for StatMonConfigPage.xaml
    /// </summary>
    public partial class StatMonConfigPage: UserControl
    {
        
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public StatMonConfigPage()
        {
            // Builds the element tree from the XAML and assigns the named element fields, so any
            // code touching those elements must run after this call.
            InitializeComponent();
        }
        #endregion

    }
}
