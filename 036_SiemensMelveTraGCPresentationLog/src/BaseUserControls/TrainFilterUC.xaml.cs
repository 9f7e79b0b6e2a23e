/*
 * Code-behind for a train filter control whose DataContext is the shared TrainFilterVM instance,
 * so every instance binds to the same filter state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
    /// <summary>
    /// Interaction logic for TrainFilterUC.xaml
    /// </summary>

    public partial class TrainFilterUC : UserControl
    {
        public TrainFilterUC()
        {
            InitializeComponent();
            DataContext = TrainFilterVM.Instance;
        }
    }
}
