/*
 * Status bar control whose debug memory click handler forces an immediate garbage collection of
 * the whole process.
 */
using System.Windows;
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    /// <summary>
    /// Interaktionslogik für DefaultStatusBarUserControl.xaml
    /// </summary>
    public partial class DefaultStatusBarUserControl : UserControl
    {
        public DefaultStatusBarUserControl()
        {
            InitializeComponent();
        }

        private void DebugMemory_Click(object sender, RoutedEventArgs e)
        {
            // Fully qualified because a bare GC here would resolve to the enclosing
            // Siemens.MelveTra.GC namespace, not the class.
            System.GC.Collect();
        }


    }
}
