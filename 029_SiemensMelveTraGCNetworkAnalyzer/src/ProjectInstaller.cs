/*
 * Registers the data logger service with Windows at install time. RunInstaller(true) lets the
 * install tooling find this class, and InitializeComponent adds two installers: one that runs the
 * process under LocalSystem, and one that installs the service with automatic start.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Siemens.MelveTra.GC.Network.AnalyzerStatusService 
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    partial class ProjectInstaller
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
            this.GcpDataLoggerInstaller = new System.ServiceProcess.ServiceInstaller();
            // 
            // serviceProcessInstaller1
            // 
            this.serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;
            // 
            // GcpDataLoggerInstaller
            // 
            this.GcpDataLoggerInstaller.Description = "Siemens Gas Chromatograph Portal - External DataLogger Service";
            this.GcpDataLoggerInstaller.DisplayName = "Gas Chromatograph Portal DataLogger Service";
            this.GcpDataLoggerInstaller.ServiceName = "GasChromPortalDataLoggerService";
            this.GcpDataLoggerInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller1,
            this.GcpDataLoggerInstaller});

        }

        #endregion

        private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller1;
        /// <summary>
        /// Its ServiceName must equal the name the service assigns itself in its own
        /// InitializeComponent.
        /// </summary>
        private System.ServiceProcess.ServiceInstaller GcpDataLoggerInstaller;
    }
}
