/*
 * Code-behind for a WPF toolbar that expects a ConnectionToolBarVM as its DataContext. Opening the
 * address drop-down asks the view model to rebuild its sorted analyzer list. Pressing Return in
 * the toolbar runs the view model's connect command. When the toolbar's band or band index
 * changes, the shell's toolbar service is told to store toolbar positions, but only if that
 * service is registered in the Unity container.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using System.Windows.Input;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.UnityExtensions;
using Siemens.MelveTra.GC.CommonUtilities;

namespace ConnectionToolBarModule
{
    /// <summary>
    /// Interaction logic for ConnectionToolBar2.xaml
    /// </summary>
    public partial class ConnectionToolBar2: ToolBar
    {
        public ConnectionToolBar2()
        {
            InitializeComponent();
            // KeyDown bubbles, so Return pressed in a child such as the address box reaches this
            // handler unless the child marks it handled.
            KeyDown += ConnectionToolBar2_KeyDown;
            this._cboIpAddress.DropDownOpened += new EventHandler(_cboIpAddress_DropDownOpened);
            
        }

        void _cboIpAddress_DropDownOpened(object sender, EventArgs e)
        {
            ConnectionToolBarVM vm = DataContext as ConnectionToolBarVM;
            // The list is rebuilt on every opening, so analyzers added since the last opening, for
            // example by a connect, show up.
            vm.ReloadAnalyzerList();
        }

        void ConnectionToolBar2_KeyDown(object sender, KeyEventArgs e)
        {
            
            if (e.Key == Key.Return)
            {
                ConnectionToolBarVM vm = DataContext as ConnectionToolBarVM;
                // The argument is not read by the execute delegate, which re-parses the address
                // itself and returns quietly if it is invalid.
                vm.ConnectCommand.Execute(new object());
                

            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Only band placement triggers a save. TryResolve returns null rather than throwing
            // when no shell service is registered.
            if (e.Property == ToolBar.BandProperty || e.Property == ToolBar.BandIndexProperty)
            {
                var service = UnityContainerHelper.TryResolve<IExtendedShellService>(UnityProvider.Container);

                if (service != null)
                {
                    service.ToolBarService.StoreToolBarPosition();
                }
            }
        }



        
    }
}
