/*
 * Pairs a navigation step with an optional argument. Step is fixed at construction, while Argument
 * stays settable.
 */
using System;

namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
	public class NavigationStepArgument
	{
		public object Argument { get; set; }
		public NavigationStep Step { get; private set; }

		// constructors...
		public NavigationStepArgument(NavigationStep step, object arg)
		{
			Step = step;
			Argument = arg;
		}
	}
}
