/*
 * Wires the toolbar's back, forward and nav-debug buttons to commands from the main presenter's
 * navigation service. It also asks the shell's toolbar service to store toolbar positions whenever
 * this toolbar's band or band index changes.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

using Unity;
using Microsoft.Practices.Composite.UnityExtensions;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
  public partial class BaseToolBar : ToolBar
  {
    public BaseToolBar()
    {
      this.InitializeComponent();

      IMainPresenterService presenter = UnityProvider.Container.Resolve<IMainPresenterService>();

      // Without a presenter or navigation service, the three buttons are left without these
      // commands.
      if (presenter != null && presenter.NavigationService != null)
      {
        this.BackButton.Command = presenter.NavigationService.GetNavigateBackCommand();
        this.ForwardButton.Command = presenter.NavigationService.GetNavigateForwardCommand();
        this.NavDebugButton.Command = presenter.NavigationService.GetNavDebugCommand();
      }
    }

    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
      base.OnPropertyChanged(e);

      if ((e.Property == ToolBar.BandProperty) || (e.Property == ToolBar.BandIndexProperty))
      {
        // TryResolve is used so that, when no shell service is resolved, storing the position is
        // skipped.
        IExtendedShellService shell = UnityProvider.Container.TryResolve<IExtendedShellService>();

        if (shell != null)
        {
          shell.ToolBarService.StoreToolBarPosition();
        }
      }
    }
  }
}
