/*
 * Starts the WPF application on an STA thread and sends failures to
 * ApplicationBase.EntryPointHelper. Exceptions thrown while creating or running the application go
 * to HandleException. Exceptions that no handler catches anywhere in the AppDomain go to
 * HandleBackgroundException.
 */
using System;
using Siemens.MelveTra.GC.CommonUtilities;
using ApplicationBase = Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.ApplicationBase;


namespace Siemens.MelveTra.GC.PresentationLogic
{
	/// <summary>
	/// Entry point for starting the application
	/// </summary>
	public class EntryPoint
	{
		[STAThread]
		public static void Main()
		{
			CS3Trace trace = new CS3Trace(null);
			// Hooked before the application is created, so failures during startup are covered
			// too.
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

			WpfApplication app = null;
			try
			{
                app = new WpfApplication();
                app.InitializeComponent();
                app.Run();
			}
			catch (Exception ex)
			{
				ApplicationBase.EntryPointHelper.HandleException(trace, ex);
			}
		}

		static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			CS3Trace trace = new CS3Trace(null);
			// The as-cast passes null when the thrown object is not an Exception.
			ApplicationBase.EntryPointHelper.HandleBackgroundException(trace, e.ExceptionObject as Exception);
		}
	}
}
