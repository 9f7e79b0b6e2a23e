/*
 * Makes the reporting dialog available from the application menu. It copies the DataTemplates from
 * a ReportingUC instance's resources into the application-wide resources. If a shell service
 * resolves, it adds a menu entry whose command opens a modal dialog that hosts a new ReportingVM.
 * Any error while building or showing the dialog is traced, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class ReportingFeature
    {
        public static void Initialize()
        {
            // The control is created only so its resource dictionary can be read.
            ReportingUC r = new ReportingUC();

            // Only DataTemplate resources are copied; any other resource types in the dictionary
            // are skipped.
            foreach (System.Windows.DataTemplate dt in r.Resources.Values.Cast<object>().Where(obj => obj is System.Windows.DataTemplate))
            {

                // Keying by DataTemplateKey registers each template implicitly for its data type,
                // which lets the ContentControl below render a view-model. Adding a key twice
                // throws, so a second Initialize call would fail here.
                System.Windows.Application.Current.Resources.Add(dt.DataTemplateKey, dt);

            }
            

            IExtendedShellService esService = UnityProvider.Container.Resolve<IExtendedShellService>();

            // Without the service no menu entry is added, though the templates are already
            // registered.
            if (esService != null)
            {
                //// Starting actual Reporting functionality.
                System.Windows.Input.ICommand cmdReporting = new DelegateCommand( x =>
                         {
                             try
                             {
                                 ReportingVM reportingVM = new ReportingVM();
                                 // The dialog has a fixed 600x500 size and is centred on the main
                                 // window.
                                 BaseDialog rDialog = new BaseDialog
                                 {
                                     Content = new MasterDialogControl
                                     {
                                         Header = MessageBuilder.BuildMessage("steCaption_Dialog_PrintReport", "Generate Report"),
                                         ContentRegion = new System.Windows.Controls.ContentControl
                                         {
                                             Content = reportingVM
                                         }
                                     },
                                     Owner = System.Windows.Application.Current.MainWindow,
                                     Width = 600,
                                     Height = 500,
                                     SizeToContent = System.Windows.SizeToContent.Manual,
                                     WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner
                                 };

                                 Shell shell = WindowContextHelper.GetShell();
                                 // The title is left unset when no shell is found.
                                 if (shell != null)
                                     rDialog.Title = shell.Title;
                                 rDialog.ShowDialog();
                             }
                             catch (Exception ex)
                             {
                                 new CS3Trace(null).Error(Msg => ex.Message, Stack => ex.StackTrace);
                             }
                         }, x => true);

                // The result is "steCaption_Menu_Reporting:350/steCaption_Menu_PrintReport:20".
                string menu = string.Format("{0}:350/{1}:20", "steCaption_Menu_Reporting", "steCaption_Menu_PrintReport");
                esService.MenuService.AddMenu(menu, cmdReporting);
            }
        }

    }
}
