/*
 * Static service locator over a Unity container, which must be assigned to Container before any
 * getter runs. Most getters first ask the Prism module manager to load the module that provides a
 * service, then resolve the service interface from the container. The license-gated getter returns
 * null without loading anything when the license check fails. The settings and annotation getters
 * turn any resolution error into a null return, which the display conversions treat as "leave
 * values raw". The event aggregator is resolved lazily under a lock and cached in a static field.
 */
using System;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Composite.UnityExtensions;
using Unity;
using Siemens.MelveTra.Common.SwKeyDotNet;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Common
{	
	/// <summary>
	/// provides static access to other modules services
	/// </summary>
	public static class ServiceManager
    {
		/// <summary>
		/// Guards the lazy set-up of _eventSerice so that only one thread resolves the aggregator
		/// at a time.
		/// </summary>
		static object _lockObj = new object ();
		
		#region Internals

		/// <summary>
		/// unity container
		/// </summary>
		public static IUnityContainer Container { get; set; }

		/// <summary>
		/// common way to load module on demand
		/// </summary>
		/// <param name="moduleName">module name</param>
		private static void LoadModuleOnDemand(string moduleName)
		{
            // Container is used here without a null check, so every getter that loads a module
            // needs Container set first.
            IModuleManager moduleManager = Container.Resolve<IModuleManager>();
			// Runs on every getter call, not just the first.
			moduleManager.LoadModule(moduleName);
		}
        #endregion Internals

        #region Services

        #region MelveTra Services

        public static IAppNavService GetAppNavService()
        {
            // The navigation service comes from the module loaded under the name
            // "IntegrationModule"; each of these strings must match a module name known to the
            // module manager.
            LoadModuleOnDemand("IntegrationModule");
            // Resolve throws if nothing is registered after the module load; only
            // GetSmoothingService uses TryResolve instead.
            return Container.Resolve<IAppNavService>();
        }

        public static IMethodService GetMethodService()
        {
            LoadModuleOnDemand("MethodModule");
            return Container.Resolve<IMethodService>();
        }

        public static ICycleEventsService GetCycleEventsService()
        {
            LoadModuleOnDemand("CycleEventsModule");
            return Container.Resolve<ICycleEventsService>();
        }

        public static IPeakService GetPeakService()
        {
            LoadModuleOnDemand("PeakModule");
            return Container.Resolve<IPeakService>();
        }

        public static IGroupService GetGroupService()
        {
            LoadModuleOnDemand("GroupModule");
            return Container.Resolve<IGroupService>();
        }

        public static IIntegrationEventService GetIntegrationEventService()
        {
            LoadModuleOnDemand("IntegrationEventModule");
            return Container.Resolve<IIntegrationEventService>();
        }

        public static ISimDisService GetSimDisService()
        {
            // Stays null when unlicensed, so callers must check for null before using the service.
            ISimDisService simDisService = null;

            // The license check runs before the module load, so an unlicensed install never loads
            // SimDisModule.
            if (IsSimDisLicensed)
            {
                LoadModuleOnDemand("SimDisModule");
                simDisService = Container.Resolve<ISimDisService>();
            }

            return simDisService;
        }

        public static ICalibrationService GetCalibrationService()
        {
            LoadModuleOnDemand("CalibrationModule");
            return Container.Resolve<ICalibrationService>();
        }

        public static IChromatogramService GetChromatogramService()
        {
            LoadModuleOnDemand("ChromatogramModule");
            return Container.Resolve<IChromatogramService>();
        }

        public static ISmoothingService GetSmoothingService()
        {
            LoadModuleOnDemand("SmoothingModule");
            // TryResolve gives null instead of throwing when nothing is registered, so this getter
            // can return null.
            return Container.TryResolve<ISmoothingService>();
        }

        /// <summary>
        /// Gets an instance of Application Settings
        /// </summary>
        /// <returns></returns>
        public static IBaseApplicationSettingsService GetApplicationSettingsService()
        {
            IBaseApplicationSettingsService service = null;
            // No module is loaded first, so the service must already be registered. Any exception,
            // including one from a null Container, becomes a null return.
            try
            {
                service = Container.Resolve<IBaseApplicationSettingsService>();
            }
            catch { }

            return service;
        }

        /// <summary>
        /// Gets an instance of ChromAnnotationTextOption
        /// </summary>
        /// <returns></returns>
        public static IChromAnnotationOptionService GetChromAnnotationOptionService()
        {
            IChromAnnotationOptionService chromAnnotationOptionService = null;
            try
            {
                // Same pattern as the settings getter: any resolution failure gives null.
                chromAnnotationOptionService = Container.Resolve<IChromAnnotationOptionService>();
            }
            catch { }

            return chromAnnotationOptionService;
        }

        #endregion MelveTra Services

        #region Licensing Specific

        /// <summary>
        /// Returns true if a valid simulated distillation license is found
        /// </summary>
        /// <returns>true/false</returns>
        public static bool IsSimDisLicensed
        {
            // Checked again on every read; nothing is cached.
            get
            {
                bool isValid = false;

                try
                {
                    int sdLicenseKey = 2;
                    int licenseKey = 0;

                    string registrationString;
                    // Validation runs only when DNGetSwKeyReg returns a positive value, and the
                    // license counts only when DNValidateSwKeyApp then returns 0. Every other
                    // outcome, including an exception, leaves isValid false.
                    if (SwKeyWrapper.DNGetSwKeyReg(sdLicenseKey, out registrationString) > 0)
                    {
                        if (SwKeyWrapper.DNValidateSwKeyApp(sdLicenseKey, licenseKey, registrationString, 1) == 0)
                        {
                            isValid = true;
                        }
                    }
                }
                catch (Exception)
                {

                }

                return isValid;
            }
        }

        #endregion Licensing Specific

        #region Common Services

        public static IEventAggregator EventService
        {
            get
            {
                IEventAggregator evtService;
                // The cached field is read and assigned under the lock, so two threads cannot
                // resolve it at once.
                lock (_lockObj)
                {
                    // If Container is still null or TryResolve gives null, the field stays null
                    // and the next read tries again. In that case EventService returns null and
                    // PublishEvent does nothing.
                    if (_eventSerice == null && Container != null)
                    {
                        _eventSerice = Container.TryResolve<IEventAggregator>();
                    }

                    evtService = _eventSerice;
                }
               
                return evtService;
            }
        }

        #endregion Common Services
        
        #endregion services
		
		#region Fields

        /// <summary>
        /// Written only by the EventService getter; once it is non-null it is never replaced.
        /// </summary>
        private static IEventAggregator _eventSerice = null;

		#endregion Fields
    }
}
