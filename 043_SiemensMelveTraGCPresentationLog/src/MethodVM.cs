/*
 * Display model for one method: its name, Id and list position, plus a weak link to the model
 * method info so navigation can reach it without keeping it alive. Activate resolves the
 * navigation service and opens the application view with an argument that points at this method's
 * cycle events. Dispose drops the weak link.
 */
using System;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Unity;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    internal class MethodVM : InpcViewModel, IDisposable
    {
        private WeakReference MethodReference;

        public string Name { get; private set; }

        public int Index { get; private set; }

        public int Id { get; private set; }

        /// <summary>
        /// Sample instance with Id and Index both equal to i and no model link.
        /// </summary>
        internal static MethodVM BuildRandom(int i)
        {
            return new MethodVM { Name = Randomizer.RandomName("Method"), Id = i, Index = i };
        }

        /// <summary>
        /// Index is the position in the Id-sorted list built by ApplicationVM.Build, while Id comes
        /// from the model.
        /// </summary>
        internal static MethodVM Build(GcMethodInfo method, int index)
        {
            return new MethodVM { MethodReference = new WeakReference(method), Name = method.Name, Id = method.Id, Index = index };
        }

        internal void Activate()
        {
            GcMethodInfo gcMethod = (this.MethodReference.Target as GcMethodInfo);
            // Nothing happens once the method info has been collected or when it has no parent
            // application.
            if (gcMethod != null)
            {
                GcApplication app = gcMethod.ParentApplication;
                
                if (app != null)
                {
                    INavigationService navigationService =
                                    UnityProvider.Container.Resolve<IMainPresenterService>().NavigationService;
                    // For application Id 2 and method Id 5 the argument is
                    // "CycleEvents|AppId=2|MetId=5".
                    string argument =
                        string.Format("CycleEvents|AppId={0}|MetId={1}", app.Id, gcMethod.Id);
                    NavigationArgument navArg = new NavigationArgument(KnownViewTypes.Application, app.Id,
                                                                       argument, null);
                    navigationService.NavigateTo(navArg);
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            MethodReference = null;
        }

        #endregion
    }
}
