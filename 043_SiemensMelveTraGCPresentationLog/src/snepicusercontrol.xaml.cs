/*
 * Code-behind for a user control that only loads its XAML content and carries no state, bindings
 * or event handling of its own.
 */
using System.Windows.Controls;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public partial class SnePicUserControl : UserControl
    {
        #region Constructor
        public SnePicUserControl()
        {
            InitializeComponent();
        }

        #endregion
    }
}
