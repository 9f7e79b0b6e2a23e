/*
 * Fills the main shell window once the module loader creates and initializes this module. It
 * registers services in the Unity container, places a header control and an analyzer view, and, if
 * the shell window offers extended menu, toolbar and status-bar services, builds the menu entries
 * and toolbar buttons and binds them to commands created here. Some commands act on the analyzer
 * held by the WindowContext singleton: save to flash, backup, reset, debug log, or save a loopback
 * analyzer. The others start external programs through ExternalExecutables, passing the analyzer
 * address where a program needs it. Enabled state is recomputed by raising CanExecuteChanged when
 * the current analyzer changes, when a shared settings property changes, or after the executable
 * path dialog closes. The command properties exist only after defineExecutableCommands runs inside
 * Initialize, so the analyzer-changed handler checks for null before it uses them.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.LocalDataAccess;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.Chart;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.Upgrade;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
  /// <summary>
  /// The module catalog registers this class under the name MainModule and loads it only after
  /// BaseModule, so whatever BaseModule registers is already in the container when this
  /// constructor's parameters are resolved.
  /// </summary>
  [Module(ModuleName = "MainModule")]
  [ModuleDependency("BaseModule")]
  public class MainModule : IModule
  {
    #region CompositeCommands, interface properties

    /// <summary>
    /// Analyzer commands for the System menu and the Diagnostics submenu. Like every command
    /// property below, they stay null until Initialize finds an extended shell and calls
    /// defineExecutableCommands.
    /// </summary>
    public DelegateCommand SaveToFlashCommand { get; private set; }

    public DelegateCommand BackupUnitCommand { get; private set; }

    public DelegateCommand SaveAsAmdCommand { get; private set; }

    public DelegateCommand ResetAnalyzerCommand { get; private set; }

    public DelegateCommand GetDebugLogCommand { get; private set; }

    /// <summary>
    /// Launch commands. Each one is enabled only while ExternalExecutables reports its executable
    /// as available, and each is bound both to a Tools menu entry and to a toolbar button.
    /// </summary>
    public DelegateCommand StartDataLoggerServiceCommand { get; private set; }

    public DelegateCommand StartApcCommand { get; private set; }

    public DelegateCommand StartHmiCommand { get; private set; }

    public DelegateCommand StartMaxumUtilitiesCommand { get; private set; }

    public DelegateCommand StartMaxumSystemManagerCommand { get; private set; }

    public DelegateCommand StartEzchromCommand { get; private set; }

    public DelegateCommand StartDbBrowserCommand { get; private set; }

    public DelegateCommand StartDbConverterCommand { get; private set; }

    public DelegateCommand StartMaxBasicEditorCommand { get; private set; }

    public DelegateCommand StartPrintClientCommand { get; private set; }

    public DelegateCommand StartFormulaEditorCommand { get; private set; }

    /// <summary>
    /// Opens the executable path dialog. It is always enabled, and closing the dialog triggers a
    /// refresh of every launch command.
    /// </summary>
    public DelegateCommand ExecutableSettingsCommand { get; private set; }

    /// <summary>
    /// Flips GlobalAdditionalHint.Instance.ShowHintToggle. It is bound to the checkable Tools menu
    /// entry.
    /// </summary>
    public DelegateCommand ShowDbFieldsCommand { get; private set; }

    #endregion

    #region Private Memberfields

    /// <summary>
    /// These injected services are kept for the module's lifetime. The presenter supplies the
    /// parent window that is used for titles, dialog owners and DataContext lookups.
    /// </summary>
    private readonly IEventAggregator _eventAggregator;
    private readonly IRegionManager _regionManager;
    private readonly IMainPresenterService _mainPresenter;
    /// <summary>
    /// Created once in the constructor and added to HeaderRegion in Initialize, so the same
    /// instance is both added and activated.
    /// </summary>
    private readonly GenericInfoUserControl _headerInfoUserControl;

    private DelegateCommand<object> _activateWorkflowCmd;

    #endregion

    #region Construction, initialization

    /// <summary>
    /// Only stores dependencies and registers services. All visual setup waits for Initialize,
    /// which the module loader calls after construction.
    /// </summary>
    public MainModule(IUnityContainer container,
                      IEventAggregator eventAggregator,
                      IRegionManager regionManager,
                      IMainPresenterService mainPresenter)
    {
      // MainModuleService must be registered at ModuleInit. That's the place where other modules can request this service.
      container.RegisterType<IMainModuleService, MainModuleService>();

      // The default implementation of the ApplicationSettingsService will be overwritten here.
      // Unity does not allow modification of already registerd instances. So instead of overriding the registration
      // of the same interface, we do override using the base interface.
      container.RegisterInstance<IBaseApplicationSettingsService>(Properties.Settings.Default);

      _eventAggregator = eventAggregator;
      _regionManager = regionManager;
      _mainPresenter = mainPresenter;

      // The header control is built here so that Initialize can add it to the region and then
      // activate exactly this instance.
      _headerInfoUserControl = new GenericInfoUserControl();

      _activateWorkflowCmd = new DelegateCommand<object>(ActivateWorkflowExec, AllwaysCanExec);
    }

    /// <summary>
    /// Predicate that always returns true, used by _activateWorkflowCmd.
    /// </summary>
    private bool AllwaysCanExec(object arg)
    {
      return true;
    }

    private void ActivateWorkflowExec(object obj)
    {
    }


    /// <summary>
    /// Builds the shell content in a fixed order: the header region, then the analyzer view, then
    /// the commands, toolbars, status bar and menus. That last group is built only if the parent
    /// window implements IExtendedShellService. The title update and the AnalyzerChanged
    /// subscription run in every case.
    /// </summary>
    public void Initialize()
    {
      // Add the headerinfo usercontrol to header region.
      _regionManager.AddToRegion(
        "HeaderRegion", _headerInfoUserControl);

      // AddToRegion only puts the control into HeaderRegion. Activating it makes it the shown view
      // of that region.
      _regionManager.Regions["HeaderRegion"].Activate(_headerInfoUserControl);

      // Resolved from the global UnityProvider container, not through the constructor, because
      // only Initialize needs this service.
      IPrimaryNavigationService primaryNavigationService = UnityProvider.Container.Resolve<IPrimaryNavigationService>();

      // Create special view for service requirements.
      INavigationView expertAnalyzerView = ExpertAnalyzerView.BuildViewModel();
      // Registers the expert analyzer navigation view with the primary navigation service.
      primaryNavigationService.RegisterAnalyzerView(expertAnalyzerView);

      // The as-cast yields null when the parent window lacks the extended services. In that case
      // the whole branch is skipped, and no command, menu or toolbar is created.
      IExtendedShellService extendedShell = _mainPresenter.GetParentWindow() as IExtendedShellService;

      if (extendedShell != null)
      {
        // Must run before any AddMenu call or button setup below. Those read the command
        // properties, which are null until this call assigns them.
        defineExecutableCommands();

        // Toolbar base buttons
        BaseToolBar myToolBar = new BaseToolBar();
        // The base toolbar and the data logger configuration toolbar go into the tray before the
        // program buttons and the analyze toolbar, in the order they are added here.
        extendedShell.ToolBarService.AddToolBarToTray(myToolBar);

        // DataLogger Configuration buttons.
        DLConfigToolBar dlConfigToolBar = new DLConfigToolBar();
        extendedShell.ToolBarService.AddToolBarToTray(dlConfigToolBar);

        // setup LED-control
        extendedShell.StatusBarServie.AddToStatusBar(new DefaultStatusBarUserControl());

        // Add the file menu commands
        string fileMenu = "steCaption_Menu_System";
        // Each menu path is a chain of caption-key:number pairs joined by '/'. Every System entry
        // sits under the parent numbered 100 and has its own child number; for example, the first
        // call produces 'steCaption_Menu_System:100/steCaption_Menu_SaveAll:20'.
        extendedShell.MenuService.AddMenu(string.Format("{0}:100/{1}:20", fileMenu, "steCaption_Menu_SaveAll"), BaseCompositeCommands.SaveAllCommand);
        extendedShell.MenuService.AddMenu(string.Format("{0}:100/{1}:25", fileMenu, "steCaption_Menu_Undo"), BaseCompositeCommands.GlobalUndoCommand);
        extendedShell.MenuService.AddMenu(string.Format("{0}:100/{1}:26", fileMenu, "steCaption_Menu_Refresh"), BaseCompositeCommands.GlobalRefreshCommand);
        // Save all, undo and refresh use the shared composite commands from BaseCompositeCommands.
        // The flash, backup and save-as entries use this module's own commands.
        extendedShell.MenuService.AddMenu(string.Format("{0}:100/{1}:30", fileMenu, "steCaption_Menu_SaveToFlash"), SaveToFlashCommand);
        extendedShell.MenuService.AddMenu(string.Format("{0}:100/{1}:31", fileMenu, "steCaption_Menu_BackupUnit"), BackupUnitCommand);
        extendedShell.MenuService.AddMenu(string.Format("{0}:100/{1}:32", fileMenu, "steCaption_Menu_SaveVirtualAnalyzerAs"), SaveAsAmdCommand);

        // Add the Tools menu commands
        string toolsMenu = "steCaption_Menu_Tools";

        // Tools entries hang under the parent numbered 200. Their captions come from
        // ExternalExecutables for each LaunchProgramType, and their child numbers run from 10 to
        // 105 in the same order as the toolbar buttons built further down.
        extendedShell.MenuService.AddMenu(
          string.Format("{0}:200/{1}:10",
                        toolsMenu,
                        ExternalExecutables.GetLabelForStartingExecutable(LaunchProgramType.DataLogger)), StartDataLoggerServiceCommand);

        extendedShell.MenuService.AddMenu(
          string.Format("{0}:200/{1}:20",
                        toolsMenu,
                        ExternalExecutables.GetLabelForStartingExecutable(LaunchProgramType.Apc)), StartApcCommand);

        extendedShell.MenuService.AddMenu(
          string.Format("{0}:200/{1}:30",
                        toolsMenu,
                        ExternalExecutables.GetLabelForStartingExecutable(LaunchProgramType.Hmi)), StartHmiCommand);

        extendedShell.MenuService.AddMenu(
          string.Format("{0}:200/{1}:40",
                        toolsMenu,
                        ExternalExecutables.GetLabelForStartingExecutable(LaunchProgramType.MaxumUtilities)), StartMaxumUtilitiesCommand);

        extendedShell.MenuService.AddMenu(
          string.Format("{0}:200/{1}:50",
                        toolsMenu,
                        ExternalExecutables.GetLabelForStartingExecutable(LaunchProgramType.SystemManager)), StartMaxumSystemManagerCommand);

        extendedShell.MenuService.AddMenu(
          string.Format("{0}:200/{1}:60",
                        toolsMenu,
                        ExternalExecutables.GetLabelForStartingExecutable(LaunchProgramType.EZChrom)), StartEzchromCommand);

        extendedShell.MenuService.AddMenu(
          string.Format("{0}:200/{1}:70",
                        toolsMenu,
                        ExternalExecutables.GetLabelForStartingExecutable(LaunchProgramType.DbBrowser)), StartDbBrowserCommand);

        extendedShell.MenuService.AddMenu(
          string.Format("{0}:200/{1}:80",
                        toolsMenu,
                        ExternalExecutables.GetLabelForStartingExecutable(LaunchProgramType.DBConverter)), StartDbConverterCommand);

        extendedShell.MenuService.AddMenu(
          string.Format("{0}:200/{1}:90",
                        toolsMenu,
                        ExternalExecutables.GetLabelForStartingExecutable(LaunchProgramType.MaxBasicEditor)), StartMaxBasicEditorCommand);

        extendedShell.MenuService.AddMenu(
          string.Format("{0}:200/{1}:100",
                        toolsMenu,
                        ExternalExecutables.GetLabelForStartingExecutable(LaunchProgramType.PrintClient)), StartPrintClientCommand);

        extendedShell.MenuService.AddMenu(
          string.Format("{0}:200/{1}:105",
                        toolsMenu,
                        ExternalExecutables.GetLabelForStartingExecutable(LaunchProgramType.Formula)), StartFormulaEditorCommand);

        // A separator path uses '---' in place of a caption key. Its number 110 places it between
        // the program entries and the Diagnostics submenu at 120.
        extendedShell.MenuService.AddSeparator(string.Format("{0}:200/---:110", toolsMenu));

        // Add the Diagnostics menu commands
        string dignosticsMenu = "steCaption_Menu_Diagnostics";

        // This path has three levels: Tools (200), then the Diagnostics submenu (120), then the
        // entry itself (10 for reset, 20 for the debug log).
        extendedShell.MenuService.AddMenu(
          string.Format("{0}:200/{1}:120/{2}:10",
                        toolsMenu,
                        dignosticsMenu,
                        "steCaption_Menu_DiagnosticsReset"),
          ResetAnalyzerCommand);

        extendedShell.MenuService.AddMenu(
          string.Format("{0}:200/{1}:120/{2}:20",
                        toolsMenu,
                        dignosticsMenu,
                        "steCaption_Menu_DiagnosticsDebugLog"),
          GetDebugLogCommand);

        // The separator at 130 splits the Diagnostics submenu from the field toggle at 135 and the
        // options entry at 140.
        extendedShell.MenuService.AddSeparator(string.Format("{0}:200/---:130", toolsMenu));

        // AddMenu returns the created MenuItem. It is kept here so it can be made checkable to
        // match the toggle command.
        MenuItem showDbFieldsMenu = extendedShell.MenuService.AddMenu(
          string.Format("{0}:200/{1}:135",
                        toolsMenu,
                        "steCaption_Menu_ShowDbFields"),
          ShowDbFieldsCommand);
        showDbFieldsMenu.IsCheckable = true;

        extendedShell.MenuService.AddMenu(
          string.Format("{0}:200/{1}:140",
                        toolsMenu,
                        "steCaption_Menu_Options"),
          ExecutableSettingsCommand);

        // This code needs the extended shell to also be a WPF Window, because the topLevelMenu
        // style is looked up with that window's FindResource.
        Window myWindow = extendedShell as Window;

        System.Windows.Style menu200buttonStyle = myWindow.FindResource("topLevelMenu") as System.Windows.Style;

        // Looks up the top-level menu with a key that carries 200, the number the Tools entries
        // were registered under. If it is not found, the Chromatogram and Method menus are not
        // added.
        MenuItem menu200 = extendedShell.MenuService.FindMenu("menu_200_");

        if (menu200 != null)
        {
          // Two top-level menus, with SequenceIds 150 and 160, are placed next to that menu using
          // MenuSequence.Start and MenuSeparator.Above. They share the style found above so they
          // look like the other top-level menus.
          MenuItemEx chromMenu = new MenuItemEx();
          chromMenu.Header = MessageBuilder.BuildMessage("steCaption_Menu_Chromatogram", "Chromatogram");
          chromMenu.Name = "Chromatogram";
          chromMenu.SequenceId = 150;
          chromMenu.Style = menu200buttonStyle;
          extendedShell.MenuService.AddMenuNextToSibling(menu200, chromMenu, MenuSequence.Start, MenuSeparator.Above);

          MenuItemEx methodMenu = new MenuItemEx();
          methodMenu.Header = MessageBuilder.BuildMessage("steCaption_Menu_Method", "Method");
          methodMenu.Name = "Method";
          methodMenu.SequenceId = 160;
          methodMenu.Style = menu200buttonStyle;
          extendedShell.MenuService.AddMenuNextToSibling(menu200, methodMenu, MenuSequence.Start, MenuSeparator.Above);

        }

        // Tool buttons should be next to each other.
        ToolBar menuButtons = new ToolBar();
        // launchProgramSelector and newButton are reused for every button. Each block takes the
        // icon, tooltip and command from the same LaunchProgramType, so the button matches its
        // Tools menu entry.
        LaunchProgramType launchProgramSelector;
        Button newButton = null;

        // DataLoggerService
        launchProgramSelector = LaunchProgramType.DataLogger;

        // A new Button is created for each program, because a WPF element can have only one
        // parent.
        newButton = new Button();
        newButton.Content = GraphicHelper.retriveImageFromIcon(ExternalExecutables.GetIconFileName(launchProgramSelector));
        newButton.ToolTip = MessageBuilder.BuildMessage(ExternalExecutables.GetLabelForStartingExecutable(launchProgramSelector));
        newButton.Command = StartDataLoggerServiceCommand;
        menuButtons.Items.Add(newButton);

        // SAPlus
        launchProgramSelector = LaunchProgramType.Apc;

        newButton = new Button();
        newButton.Content = GraphicHelper.retriveImageFromIcon(ExternalExecutables.GetIconFileName(launchProgramSelector));
        newButton.ToolTip = MessageBuilder.BuildMessage(ExternalExecutables.GetLabelForStartingExecutable(launchProgramSelector));
        newButton.Command = StartApcCommand;
        menuButtons.Items.Add(newButton);

        // HMI
        launchProgramSelector = LaunchProgramType.Hmi;

        newButton = new Button();
        newButton.Content = GraphicHelper.retriveImageFromIcon(ExternalExecutables.GetIconFileName(launchProgramSelector));
        newButton.ToolTip = MessageBuilder.BuildMessage(ExternalExecutables.GetLabelForStartingExecutable(launchProgramSelector));
        newButton.Command = StartHmiCommand;
        menuButtons.Items.Add(newButton);

        // MaxumUtilities
        launchProgramSelector = LaunchProgramType.MaxumUtilities;

        // Here the command is set before the tooltip, the reverse of the blocks above. The result
        // is the same, since the two properties do not depend on each other.
        newButton = new Button();
        newButton.Content = GraphicHelper.retriveImageFromIcon(ExternalExecutables.GetIconFileName(launchProgramSelector));
        newButton.Command = StartMaxumUtilitiesCommand;
        newButton.ToolTip = MessageBuilder.BuildMessage(ExternalExecutables.GetLabelForStartingExecutable(launchProgramSelector));
        menuButtons.Items.Add(newButton);

        // MaxumSystemManager
        launchProgramSelector = LaunchProgramType.SystemManager;

        newButton = new Button();
        newButton.Content = GraphicHelper.retriveImageFromIcon(ExternalExecutables.GetIconFileName(launchProgramSelector));
        newButton.Command = StartMaxumSystemManagerCommand;
        newButton.ToolTip = MessageBuilder.BuildMessage(ExternalExecutables.GetLabelForStartingExecutable(launchProgramSelector));
        menuButtons.Items.Add(newButton);

        // Ezchrom
        launchProgramSelector = LaunchProgramType.EZChrom;

        newButton = new Button();
        newButton.Content = GraphicHelper.retriveImageFromIcon(ExternalExecutables.GetIconFileName(launchProgramSelector));
        newButton.Command = StartEzchromCommand;
        newButton.ToolTip = MessageBuilder.BuildMessage(ExternalExecutables.GetLabelForStartingExecutable(launchProgramSelector));
        menuButtons.Items.Add(newButton);

        // DbBrowser
        launchProgramSelector = LaunchProgramType.DbBrowser;

        newButton = new Button();
        newButton.Content = GraphicHelper.retriveImageFromIcon(ExternalExecutables.GetIconFileName(launchProgramSelector));
        newButton.Command = StartDbBrowserCommand;
        newButton.ToolTip = MessageBuilder.BuildMessage(ExternalExecutables.GetLabelForStartingExecutable(launchProgramSelector));
        menuButtons.Items.Add(newButton);

        // DbConverter
        launchProgramSelector = LaunchProgramType.DBConverter;

        newButton = new Button();
        newButton.Content = GraphicHelper.retriveImageFromIcon(ExternalExecutables.GetIconFileName(launchProgramSelector));
        newButton.Command = StartDbConverterCommand;
        newButton.ToolTip = MessageBuilder.BuildMessage(ExternalExecutables.GetLabelForStartingExecutable(launchProgramSelector));
        menuButtons.Items.Add(newButton);

        // MaxBasic
        launchProgramSelector = LaunchProgramType.MaxBasicEditor;

        newButton = new Button();
        newButton.Content = GraphicHelper.retriveImageFromIcon(ExternalExecutables.GetIconFileName(launchProgramSelector));
        newButton.Command = StartMaxBasicEditorCommand;
        newButton.ToolTip = MessageBuilder.BuildMessage(ExternalExecutables.GetLabelForStartingExecutable(launchProgramSelector));
        menuButtons.Items.Add(newButton);

        // MaxumPrint
        launchProgramSelector = LaunchProgramType.PrintClient;

        newButton = new Button();
        newButton.Content = GraphicHelper.retriveImageFromIcon(ExternalExecutables.GetIconFileName(launchProgramSelector));
        newButton.Command = StartPrintClientCommand;
        newButton.ToolTip = MessageBuilder.BuildMessage(ExternalExecutables.GetLabelForStartingExecutable(launchProgramSelector));
        menuButtons.Items.Add(newButton);

        // FormulaExpressionEditor
        launchProgramSelector = LaunchProgramType.Formula;

        newButton = new Button();
        newButton.Content = GraphicHelper.retriveImageFromIcon(ExternalExecutables.GetIconFileName(launchProgramSelector));
        newButton.Command = StartFormulaEditorCommand;
        newButton.ToolTip = MessageBuilder.BuildMessage(ExternalExecutables.GetLabelForStartingExecutable(launchProgramSelector));
        menuButtons.Items.Add(newButton);

        // All eleven program buttons go into this one ToolBar, so they stay together in the tray.
        extendedShell.ToolBarService.AddToolBarToTray(menuButtons);

        // Add the Help menu commands
        string helpMenu = "steCaption_Menu_Help";

        // CommandCanExecute always returns true, so the Settings entry under Help (parent number
        // 400) is always enabled.
        DelegateCommand<object> settingsCommand = new DelegateCommand<object>(SettingsCommandExecute, CommandCanExecute);
        extendedShell.MenuService.AddMenu(string.Format("{0}:400/{1}:15", helpMenu, "steCaption_Menu_Settings"), settingsCommand);

        // add the GcAnalyze toolbar
        UiCommon.Views.AnalyzeToolBar analyzeControl = new UiCommon.Views.AnalyzeToolBar();
        // The analyze toolbar is added after the program buttons, so it follows them in the tray.
        extendedShell.ToolBarService.AddToolBarToTray(analyzeControl);
        
        // A change to any property of the shared utilities settings re-queries the launch
        // commands. This subscription is made only inside this branch, so the handler can rely on
        // the commands existing.
        Siemens.MelveTra.GC.CommonUtilities.Properties.Settings.Default.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(pathSettings_PropertyChanged);

        // Runs last in the extended-shell branch, after all menus and toolbars exist.
        ReportingFeature.Initialize();
      }

      // notification about the Analyzer Changed.
      UpdateWindowTitle();
      
      // Subscribed even when there is no extended shell. The handler therefore checks for commands
      // that were never created.
      WindowContext myContext = WindowContext.Instance;
      myContext.AnalyzerChanged += context_AnalyzerChanged;

    }

    /// <summary>
    /// Ignores which property changed. It raises CanExecuteChanged on every launch command and on
    /// the static ExecutableSettingsCommand of ExecutablePathSettingsDialog, and bound menu items
    /// and buttons then call each predicate again.
    /// </summary>
    private void pathSettings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // update the start button caption (if changed...):
        ((DelegateCommand<object>)StartDataLoggerServiceCommand).RaiseCanExecuteChanged();
        ((DelegateCommand<object>)StartApcCommand).RaiseCanExecuteChanged();
        ((DelegateCommand<object>) StartHmiCommand).RaiseCanExecuteChanged();
        ((DelegateCommand<object>) StartMaxumUtilitiesCommand).RaiseCanExecuteChanged();
        ((DelegateCommand<object>) StartMaxumSystemManagerCommand).RaiseCanExecuteChanged();
        ((DelegateCommand<object>) StartEzchromCommand).RaiseCanExecuteChanged();
        ((DelegateCommand<object>) StartDbBrowserCommand).RaiseCanExecuteChanged();
        ((DelegateCommand<object>) StartDbConverterCommand).RaiseCanExecuteChanged();
        ((DelegateCommand<object>) StartMaxBasicEditorCommand).RaiseCanExecuteChanged();
        ((DelegateCommand<object>) StartPrintClientCommand).RaiseCanExecuteChanged();
        ((DelegateCommand<object>) StartFormulaEditorCommand).RaiseCanExecuteChanged();
        ((DelegateCommand<object>) ExecutablePathSettingsDialog.ExecutableSettingsCommand).RaiseCanExecuteChanged();
    }


    /// <summary>
    /// Assigns every command property. The analyzer commands repeat their predicate's analyzer
    /// check inside the execute action (SaveToFlash checks only for null), so an invocation while
    /// the command is disabled does nothing. Every action except the field toggle reports
    /// exceptions through MessageDialog.ShowError instead of passing them to the caller.
    /// </summary>
    private void defineExecutableCommands()
    {
      //-------------------------------------------------------------
      // SaveToFlash capabilities - action/menu

      SaveToFlashCommand = new DelegateCommand(
          x =>
          {
            var context = WindowContext.Instance;

            // With no current analyzer the action does nothing at all; no error dialog is shown.
            if (context.CurrentAnalyzer != null)
            {
              try
              {
                var analyzerIp = context.CurrentAnalyzer.IpAddress;

                // A new MainProc is created for each invocation, so no state is kept between
                // calls.
                var mainProc = new MainProc();
                mainProc.SaveToFlashProcedure(analyzerIp);
              }
              catch (Exception e)
              {
                UiBase.MessageDialog.ShowError(e);
              }
            }
          },

          x => 
          {
            WindowContext myContext = WindowContext.Instance;

            // This predicate tests loopback from the address with IPAddress.IsLoopback, while the
            // other analyzer commands use the analyzer's IsLoopback property. A loopback address
            // disables saving to flash.
            if ((myContext.CurrentAnalyzer != null) && !IPAddress.IsLoopback(myContext.CurrentAnalyzer.IpAddress))
            {
              return true;
            }
          
            return false;
          });

      //-------------------------------------------------------------
      // Backup Unit capabilities - action/menu

      BackupUnitCommand = new DelegateCommand(
          x =>
          {
            var context = WindowContext.Instance;
            // Backup is allowed only for a current analyzer that is not loopback, the same rule as
            // its predicate below.
            if ((context.CurrentAnalyzer != null) && !context.CurrentAnalyzer.IsLoopback)
            {
              try
              {
                var analyzerIp = context.CurrentAnalyzer.IpAddress;

                var mainProc = new MainProc();
                mainProc.BackupProcedure(analyzerIp);
              }
              catch (Exception e)
              {
                UiBase.MessageDialog.ShowError(e);
              }
            }
          },

          x =>
          {
            WindowContext myContext = WindowContext.Instance;

            if ((myContext.CurrentAnalyzer != null) && !myContext.CurrentAnalyzer.IsLoopback)
            {
              return true;
            }

            return false;
          }
      );

      //-------------------------------------------------------------
      // Save Virtual Analyzer capabilities - action/menu

      SaveAsAmdCommand = new DelegateCommand(
          x =>
          {
            var context = WindowContext.Instance;
            // This is the reverse of the other analyzer commands: SaveVirtualAnalyzerToAmd is
            // offered only when the current analyzer is loopback, and it takes no address.
            if ((context.CurrentAnalyzer != null) && context.CurrentAnalyzer.IsLoopback)
            {
              try
              {
                MainProc upgradeMainProc = new MainProc();
                upgradeMainProc.SaveVirtualAnalyzerToAmd();
              }
              catch (Exception e)
              {
                UiBase.MessageDialog.ShowError(e);
              }
            }
          },

          x =>
          {
            WindowContext myContext = WindowContext.Instance;

            // Because this predicate is the inverse of the backup, reset and debug log predicates,
            // a current analyzer enables either this command or those three, never both.
            if ((myContext.CurrentAnalyzer != null) && myContext.CurrentAnalyzer.IsLoopback)
            {
              return true;
            }

            return false;
          }
      );

      //-------------------------------------------------------------
      // Reset Device capabilities - action/menu

      ResetAnalyzerCommand = new DelegateCommand(
          x =>
          {
            var context = WindowContext.Instance;

            // Reset is sent only to a current analyzer that is not loopback. The address is read
            // at invocation time from WindowContext.Instance.
            if ((context.CurrentAnalyzer != null) && !context.CurrentAnalyzer.IsLoopback)
            {
              try
              {
                var analyzerIp = context.CurrentAnalyzer.IpAddress;

                var mainProc = new MainProc();
                mainProc.ResetAnalyzer(analyzerIp);
              }
              catch (Exception e)
              {
                UiBase.MessageDialog.ShowError(e);
              }
            }
          },

          x =>
          {
            WindowContext myContext = WindowContext.Instance;

            if ((myContext.CurrentAnalyzer != null) && !myContext.CurrentAnalyzer.IsLoopback)
            {
              return true;
            }

            return false;
          }
      );
      
      //-------------------------------------------------------------
      // Get Debug Log capabilities - action/menu

      GetDebugLogCommand = new DelegateCommand(
          x =>
          {
            var context = WindowContext.Instance;

            // Fetching the debug log follows the same rule as reset: a current analyzer is needed,
            // and it must not be loopback.
            if ((context.CurrentAnalyzer != null) && !context.CurrentAnalyzer.IsLoopback)
            {
              try
              {
                var analyzerIp = context.CurrentAnalyzer.IpAddress;

                var mainProc = new MainProc();
                mainProc.GetSysconDebugLog(analyzerIp);
              }
              catch (Exception e)
              {
                UiBase.MessageDialog.ShowError(e);
              }
            }
          },

          x =>
          {
            WindowContext myContext = WindowContext.Instance;

            if ((myContext.CurrentAnalyzer != null) && !myContext.CurrentAnalyzer.IsLoopback)
            {
              return true;
            }

            return false;
          }
      );



      //-------------------------------------------------------------
      // command for starting the Datalogger Service - action/menu/toolbar

      StartDataLoggerServiceCommand = new DelegateCommand(
          x =>
          {
            try
            {
              // Passes null, where the HMI and DbBrowser commands pass the analyzer address.
              ExternalExecutables.LaunchProgram(LaunchProgramType.DataLogger, null);
            }
            catch (Exception e)
            {
              UiBase.MessageDialog.ShowError(e);
            }
          },
          x =>
          {
            // Re-evaluated whenever CanExecuteChanged is raised for this command, for example
            // after a settings change or after the path dialog closes.
            return ExternalExecutables.IsExecutableAvailable(LaunchProgramType.DataLogger);
          }
      );


      //-------------------------------------------------------------
      // command for starting SAPlus - action/menu/toolbar

      StartApcCommand = new DelegateCommand(
          x =>
          {
            try
            {
              ExternalExecutables.LaunchProgram(LaunchProgramType.Apc, null);
            }
            catch (Exception e)
            {
              UiBase.MessageDialog.ShowError(e);
            }
          },
          x =>
          {
            return ExternalExecutables.IsExecutableAvailable(LaunchProgramType.Apc);
          }
      );


      //-------------------------------------------------------------
      // command for starting the HMI - action/menu/toolbar

      StartHmiCommand = new DelegateCommand(
          x =>
          {
            try
            {
              // Starts empty, so the program is still launched, with an empty string, when no
              // analyzer is selected.
              string ipString = String.Empty;
              // Reads the analyzer from the parent window's DataContext instead of
              // WindowContext.Instance. If that DataContext is not a WindowContext, the address
              // stays empty.
              WindowContext context = _mainPresenter.GetParentWindow().DataContext as WindowContext;
              if ((context != null) && (context.CurrentAnalyzer != null))
              {
                ipString = context.CurrentAnalyzer.IpAddress.ToString();
              }

              ExternalExecutables.LaunchProgram(LaunchProgramType.Hmi, ipString);

            }

            catch (Exception e)
            {
              UiBase.MessageDialog.ShowError(e);
            }
          },
          x =>
          {
            return ExternalExecutables.IsExecutableAvailable(LaunchProgramType.Hmi);
          }
      );


      //-------------------------------------------------------------
      // command for starting MaxumUtilities - action/menu/toolbar

      StartMaxumUtilitiesCommand = new DelegateCommand(
          x =>
          {
            try
            {
              ExternalExecutables.LaunchProgram(LaunchProgramType.MaxumUtilities, null);
            }
            catch (Exception e)
            {
              UiBase.MessageDialog.ShowError(e);
            }
          },
          x =>
          {
            return ExternalExecutables.IsExecutableAvailable(LaunchProgramType.MaxumUtilities);
          }
      );

      //-------------------------------------------------------------
      // command for starting MaxumSysMan - action/menu/toolbar

      StartMaxumSystemManagerCommand = new DelegateCommand(
          x =>
          {
            try
            {
              ExternalExecutables.LaunchProgram(LaunchProgramType.SystemManager, null);
            }
            catch (Exception e)
            {
              UiBase.MessageDialog.ShowError(e);
            }
          },
          x =>
          {
            return ExternalExecutables.IsExecutableAvailable(LaunchProgramType.SystemManager);
          }
      );


      //-------------------------------------------------------------
      // command for starting Ezchrom - action/menu/toolbar

      StartEzchromCommand = new DelegateCommand(
          x =>
          {
            try
            {
              ExternalExecutables.LaunchProgram(LaunchProgramType.EZChrom, null);
            }
            catch (Exception e)
            {
              UiBase.MessageDialog.ShowError(e);
            }
          },
          x =>
          {
            return ExternalExecutables.IsExecutableAvailable(LaunchProgramType.EZChrom);
          }
      );


      //-------------------------------------------------------------
      // command for starting DbBrowser - action/menu/toolbar

      StartDbBrowserCommand = new DelegateCommand(
          x =>
          {
            try
            {
              // Same address lookup as the HMI command: the window's DataContext, with an empty
              // string when there is no analyzer.
              string ipString = String.Empty;
              WindowContext context = _mainPresenter.GetParentWindow().DataContext as WindowContext;
              if ((context != null) && (context.CurrentAnalyzer != null))
              {
                ipString = context.CurrentAnalyzer.IpAddress.ToString();
              }

              ExternalExecutables.LaunchProgram(LaunchProgramType.DbBrowser, ipString);
            }
            catch (Exception e)
            {
              UiBase.MessageDialog.ShowError(e);
            }
          },
          x =>
          {
            return ExternalExecutables.IsExecutableAvailable(LaunchProgramType.DbBrowser);
          }
      );


      //-------------------------------------------------------------
      // command for starting DbConverter - action/menu/toolbar

      StartDbConverterCommand = new DelegateCommand(
          x =>
          {
            try
            {
              ExternalExecutables.LaunchProgram(LaunchProgramType.DBConverter, null);
            }
            catch (Exception e)
            {
              UiBase.MessageDialog.ShowError(e);
            }
          },
          x =>
          {
            return ExternalExecutables.IsExecutableAvailable(LaunchProgramType.DBConverter);
          }
      );


      //-------------------------------------------------------------
      // command for starting MaxBasic Editor - action/menu/toolbar

      StartMaxBasicEditorCommand = new DelegateCommand(
          x =>
          {
            try
            {
              ExternalExecutables.LaunchProgram(LaunchProgramType.MaxBasicEditor, null);
            }
            catch (Exception e)
            {
              UiBase.MessageDialog.ShowError(e);
            }
          },
          x =>
          {
            return ExternalExecutables.IsExecutableAvailable(LaunchProgramType.MaxBasicEditor);
          }
      );


      //-------------------------------------------------------------
      // command for starting SyvaDex - action/menu/toolbar

      StartPrintClientCommand = new DelegateCommand(
          x =>
          {
            try
            {
              ExternalExecutables.LaunchProgram(LaunchProgramType.PrintClient, null);
            }
            catch (Exception e)
            {
              UiBase.MessageDialog.ShowError(e);
            }
          },
          x =>
          {
            return ExternalExecutables.IsExecutableAvailable(LaunchProgramType.PrintClient);
          }
      );

      //-------------------------------------------------------------
      // command for starting FormulaExpressionEditor - action/menu/toolbar

      StartFormulaEditorCommand = new DelegateCommand(
          x =>
          {
            try
            {
              // Only the maintain, super and configure roles may start the formula editor. Any
              // other role falls through the switch and leads to the warning dialog below.
              bool sufficientRole = false;

              switch (WindowContext.Instance.AuthorizedRole)
              {
                case Siemens.MelveTra.GC.BusinessLogic.Interfaces.AuthorizationRoles.MaintainRole:
                case Siemens.MelveTra.GC.BusinessLogic.Interfaces.AuthorizationRoles.SuperRole:
                case Siemens.MelveTra.GC.BusinessLogic.Interfaces.AuthorizationRoles.ConfigureRole:
                  sufficientRole = true;
                  break;
              }
              if (sufficientRole)
              {
                // Builds one space-separated argument string of the analyzer address, the current
                // UI culture name and the analyzer user name, for example '<address> de-DE
                // <user>'.
                string formulaLanguage =
                    string.Format("{0} {1} {2}",
                                  WindowContext.Instance.CurrentAnalyzer.IpAddress.ToString(),
                                  System.Threading.Thread.CurrentThread.CurrentUICulture,
                                  WindowContext.Instance.CurrentAnalyzer.Username);

                ExternalExecutables.LaunchProgram(LaunchProgramType.Formula, formulaLanguage);
              }
              else
              {
                UiBase.MessageDialog.Show(UiBase.MessageDialog.MessageDialogType.Warning, "steMessage_Formula_InsufficientMain", "steMessage_Formula_InsufficientDetail");
              }
            }
            catch (Exception e)
            {
              UiBase.MessageDialog.ShowError(e);
            }
          },
          x =>
          {
            WindowContext context = WindowContext.Instance;
            GcAnalyzer analyzer = context.CurrentAnalyzer;
            // Unlike the other launch commands, this one also needs a current analyzer whose
            // capabilities report SupportsFormula. Because of the && order, Capabilities is read
            // only when an analyzer exists.
            return (analyzer != null) && (analyzer.Capabilities.Capabilities.SupportsFormula && ExternalExecutables.IsExecutableAvailable(LaunchProgramType.Formula));
          }
      );
      
      
      //-------------------------------------------------------------
      // command for settings for executable path from setting file - action/menu/toolbar(ev.)
     
      ExecutableSettingsCommand = new DelegateCommand(
          x =>
          {
            try
            {
                ExecutablePathSettingsDialog executablePathSettingsDialog = new ExecutablePathSettingsDialog();
                // The refresh below runs after ShowDialog returns, so the predicates are asked
                // again once the paths may have changed.
                executablePathSettingsDialog.ShowDialog(_mainPresenter.GetParentWindow());

                // needed to get the 'Start' - Caption refreshed....
                ((DelegateCommand<object>)StartDataLoggerServiceCommand).RaiseCanExecuteChanged();
                ((DelegateCommand<object>)StartApcCommand).RaiseCanExecuteChanged();
                ((DelegateCommand<object>)StartHmiCommand).RaiseCanExecuteChanged();
                ((DelegateCommand<object>)StartMaxumUtilitiesCommand).RaiseCanExecuteChanged();
                ((DelegateCommand<object>)StartMaxumSystemManagerCommand).RaiseCanExecuteChanged();
                ((DelegateCommand<object>)StartEzchromCommand).RaiseCanExecuteChanged();
                ((DelegateCommand<object>)StartDbBrowserCommand).RaiseCanExecuteChanged();
                ((DelegateCommand<object>)StartDbConverterCommand).RaiseCanExecuteChanged();
                ((DelegateCommand<object>)StartMaxBasicEditorCommand).RaiseCanExecuteChanged();
                ((DelegateCommand<object>)StartPrintClientCommand).RaiseCanExecuteChanged();
                ((DelegateCommand<object>)StartFormulaEditorCommand).RaiseCanExecuteChanged();
                ((DelegateCommand<object>)ExecutableSettingsCommand).RaiseCanExecuteChanged();
            }
            catch (Exception e)
            {
              UiBase.MessageDialog.ShowError(e);
            }
          },
          x =>
          {
              // Always enabled, so paths can be set even when no executable is available.
              return true;
          }
      );

      //-------------------------------------------------------------
      // command for toggle to show database DL alias names - action/menu/toolbar

      ShowDbFieldsCommand = new DelegateCommand(
          x =>
          {
            // this toggle flag is used to show database DL alias names
            GlobalAdditionalHint.Instance.ShowHintToggle = !GlobalAdditionalHint.Instance.ShowHintToggle;
          }
      );
      
    }

    #endregion

    #region Event handling

    /// <summary>
    /// WindowContext raises this when the current analyzer changes. The title is updated first
    /// because it does not depend on the commands. Only the analyzer-dependent commands (flash,
    /// backup, save-as, formula, reset, debug log) are then re-queried, since the other launch
    /// predicates do not look at the analyzer.
    /// </summary>
    private void context_AnalyzerChanged(object sender, EventArgs e)
    {
        UpdateWindowTitle();

        // The commands exist only when the shell offers extended services.
        if (SaveToFlashCommand == null)
        {
          return;
        }
      
        ((DelegateCommand<object>)SaveToFlashCommand).RaiseCanExecuteChanged();
        ((DelegateCommand<object>)BackupUnitCommand).RaiseCanExecuteChanged();
        ((DelegateCommand<object>)SaveAsAmdCommand).RaiseCanExecuteChanged();
        ((DelegateCommand<object>)StartFormulaEditorCommand).RaiseCanExecuteChanged();
        ((DelegateCommand<object>)ResetAnalyzerCommand).RaiseCanExecuteChanged();
        ((DelegateCommand<object>)GetDebugLogCommand).RaiseCanExecuteChanged();
    }
    
    /// <summary>
    /// Puts the analyzer's UiName in front of the localized caption; for example, UiName 'GC-1' and
    /// caption 'Main' give 'GC-1 - Main'. With an empty caption only the UiName is shown, and with
    /// no analyzer only the caption. Without a presenter or parent window the method does nothing.
    /// </summary>
    private void UpdateWindowTitle()
    {
      if ((_mainPresenter != null) && (_mainPresenter.GetParentWindow() != null))
      {
        // Same lookup as the HMI command: the analyzer comes from the window's DataContext, not
        // from WindowContext.Instance.
        WindowContext context = _mainPresenter.GetParentWindow().DataContext as WindowContext;

        string title = MessageBuilder.BuildMessage("steCaption_MainWindow");
        
        if ((context != null) && (context.CurrentAnalyzer != null))
        {
          if (title.Length > 0)
          {
            title = context.CurrentAnalyzer.UiName + " - " + title;
          }
          else
          {
            title = context.CurrentAnalyzer.UiName;
          }
        }

        _mainPresenter.GetParentWindow().Title = title;
      }
    }

    #endregion
    /// <summary>
    /// Loads the stored chromatogram color list and passes it to a SettingsDialog owned by the main
    /// window.
    /// </summary>
    void SettingsCommandExecute(object o)
    {
      List<ChromatogramColors> list = DataAccess.LocalDataAccess.LocalSettings.ColorSettings<ChromatogramColors>.GetColorsSettingList();

      SettingsDialog settingsDialog = new SettingsDialog(list);
      settingsDialog.ShowDialog(_mainPresenter.GetParentWindow());
    }

    void CommandExecute(object o)
    {
    }

    /// <summary>
    /// Predicate for the Help Settings entry. It always returns true.
    /// </summary>
    bool CommandCanExecute(object o)
    {
      return true;
    }

    bool CommandCanNotExecute(object o)
    {
      return false;
    }

  }
}
