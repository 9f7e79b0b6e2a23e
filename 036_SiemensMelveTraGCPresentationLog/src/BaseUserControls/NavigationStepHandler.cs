using System;

using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Regions;

using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
	public class NavigationStepHandler
	{
		private IRegionManager _regionManager;
		public DelegateCommand<object> NavigationStepDefaultCommand;

		// constructor
		public NavigationStepHandler(IEventAggregator eventAggregator
			, IRegionManager regionManager
			)
		{
			_regionManager = regionManager;

			NavigationStepDefaultCommand = new DelegateCommand<object>(
				ExecuteNavigationStepDefaultCommand
				, CanExecuteNavigationStepDefaultCommand
				);
		}

		// methods
		/// <summary>
		/// ExtensibilityPoint for handling a NavigationStepDefaultCommand
		/// </summary>
		/// <param name="argument">
		/// Expected argument to be a <see cref="NavigationStepArgument"/>
		/// </param>
		/// <returns>
		/// TRUE if CanExecute, otherwise FALSE
		/// </returns>
		public bool CanExecuteNavigationStepDefaultCommand(object argument)
		{
			if (argument == null) return false;

			NavigationStepArgument arg = argument as NavigationStepArgument;
			if (arg == null) return false;

			NavigationStep nav = arg.Step;
			if (nav == null) return false;

			// CanExecute also creates the screen on demand, so querying the command can have side
			// effects such as data access.
			if (nav.ContentElementInstance == null 
				&& nav.ContentElementType != null)
			{
				// in cast of connectionLost we need to take precautions before creating an ContentElement
				ContextMediator.Instance.TestConnectionState(true);

				// e.g.: content elements requiring parameters maybe access DB
				// the init of data is encapsulated in the creation of the element
				// create instance, might it fail, no or null object is created
				nav.CreateInstance();
			}
			// If creation failed, the instance stays null and the command is disabled.
			if (nav.ContentElementInstance != null)
			{
				// element exists or could be created/instantiated
				return true;
			}
			// element doesn't exist!
			return false;
		}
		/// <summary>
		/// ExtensibilityPoint to handle navigation after a NavigationStepDefaultCommand
		/// </summary>
		/// <param name="argument">
		/// Expected argument to be a <see cref="NavigationStepArgument"/>
		/// </param>
		public void ExecuteNavigationStepDefaultCommand(object argument)
		{
			// in case of connectionLost we need to take precautions before executing the navigation
			ContextMediator.Instance.TestConnectionState(true);

			// Navigations
			NavigationStepArgument arg = argument as NavigationStepArgument;
			// No null checks here; this relies on CanExecute having accepted the same argument.
			NavigationStep nav = arg.Step;

			if (nav.ContentElementInstance == null
				&& nav.ContentElementType != null)
			{
				// Repeated here in case the instance was not created when CanExecute ran.
				nav.CreateInstance();
			}
			if (nav.ContentElementInstance != null)
			{
				// element exists, so activate its region, ...
				IRegion mainContentRegion = _regionManager.Regions["ContentRegion"];
				// Adding only when absent prevents duplicate views when the same screen is
				// navigated to again.
				if (!mainContentRegion.Views.Contains(nav.ContentElementInstance))
				{
					mainContentRegion.Add(nav.ContentElementInstance);
				}
				mainContentRegion.Activate(nav.ContentElementInstance);

				// content element may be INavigationAware and needs to get informed
				if (nav.ContentElementInstance is INavigationAware)
				{
					// The argument is passed on every navigation, including to screens that
					// already exist.
					INavigationAware aware = nav.ContentElementInstance as INavigationAware;
					// inform navigationaware
					aware.Activate(arg.Argument);
				}
			}
		}
	}
}
