/*
 * Sets up the WPF application at startup and offers to reconnect when the connection fails.
 * OnStartup stores an optional /analyzer: command-line value, hooks the dispatcher exception
 * handler and then calls the base startup, which gets MainBootstrapper through CreateBootstrapper.
 * The handler runs the reconnect prompt, and a static flag stops it from nesting.
 */
using System;
using System.Windows;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using static Siemens.MelveTra.GC.PresentationLogic.UiBase.ContextMediator;
using System.Windows.Threading;

namespace Siemens.MelveTra.GC.PresentationLogic
{
	/// <summary>
	/// Interaction logic for WpfApplication.xaml
	/// </summary>
	public partial class WpfApplication : PrismApplicationBase
	{
		private const string ANALYZER_TAG = "/analyzer:";
		private const string VERSION_TAG = "/version:";

		/// <summary>
		/// True while the reconnect prompt is open. Exceptions raised during that time, including
		/// ones from the modal dialog's nested message loop, are marked handled and dropped.
		/// </summary>
		private static Boolean IsWaitingForReconnect = false;

		protected override void OnStartup(System.Windows.StartupEventArgs e)
		{

			ApplicationName = "GCP";
			IncludeEmbeddedAnalyzerMonitor = false;

			ApplicationContext appContext = ApplicationContext.Instance;


			#region Command line arguments handling

			// Cleared first, so the value stays null when the /analyzer: argument is missing or
			// empty.
			Properties["StartupConnection"] = null;

			string connectionValue = FindArgument(ANALYZER_TAG, e.Args);
			string versionValue = FindArgument(VERSION_TAG, e.Args);

			if (!String.IsNullOrEmpty(connectionValue))
			{
				Properties["StartupConnection"] = connectionValue;
			}

			#endregion


			this.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(WpfApplication_DispatcherUnhandledException);
			base.OnStartup(e);
		}


		protected override Bootstrapper CreateBootstrapper()
		{
			return new MainBootstrapper();
		}


		/// <summary>
		/// Handles the DispatcherUnhandledException event of the WpfApplication control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Threading.DispatcherUnhandledExceptionEventArgs"/> instance containing the event data.</param>
		private void WpfApplication_DispatcherUnhandledException(System.Object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
		{
			//avoid endless nesting by closing windows
			if (IsWaitingForReconnect)
			{
				e.Handled = true;
				return;
			}

			try
			{
				IsWaitingForReconnect = true;
			
				var exception = e.Exception;

				ExceptionData exceptionData = ExceptionHelper.GetExceptionData(exception);

				// Wrapped failures are judged by their innermost cause. Any other exception type
				// keeps the Handled value it arrived with.
				Exception realException = exceptionData.InnermostException;

				if (realException != null)
				{
					if (realException is DaoGcCommonException || realException is ConnectionLostException)
					{
						// Stays unhandled on Cancel or when Reconnect returns false.
						e.Handled = false;

						MessageBoxResult result = MessageDialog.Show(MessageDialog.MessageDialogType.OkCancel, "steMessage_Question_ReConnection", string.Empty);

						if (result == MessageBoxResult.OK)
						{
							e.Handled = WindowContext.Instance.Reconnect();
						}
					}
				}
			}
			finally
			{
				// Cleared in finally, so a cancelled or failed reconnect doesn't block later
				// prompts.
				IsWaitingForReconnect = false;
			}

		}
	}
}
