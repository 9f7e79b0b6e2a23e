/*
 * User control whose bindings work on the single shared hardware filter view model, so every
 * instance shows and changes the same filter state.
 */
using System.Windows.Controls;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for HWFilterUC.xaml
    /// </summary>
    public partial class HWFilterUC : UserControl
    {
        public HWFilterUC()
        {
            InitializeComponent();
            this.DataContext = HWFilterVM.SharedInstance;
        }
    }
}
