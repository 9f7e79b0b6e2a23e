/*
 * Creates a TrendsVM as the page's data context. Once the page is loaded, it selects the first
 * view model as the tab if none is selected yet, and an empty list leaves the tab unselected.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for CycleViewPage.xaml
    /// </summary>
    public partial class CycleViewPage : UserControl
    {
        private TrendsVM vm;

        public CycleViewPage()
        {
            InitializeComponent();
            DataContext = vm = new TrendsVM();
                     this.Loaded += (s,e)=>  {   if(vm.SelectedTab==null) { vm.SelectedTab=vm.ViewModels.FirstOrDefault();} };
        }
    }
}
