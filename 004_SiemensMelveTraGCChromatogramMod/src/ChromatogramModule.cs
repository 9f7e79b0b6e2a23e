/*
 * Registers the chromatogram service, the annotation option settings and three views in a Unity
 * container when the module is loaded on demand. Initialize must run after the constructor stores
 * the container and region manager. PeakAnnotationOption holds a name, a visibility flag and a
 * decimal count, and can be copied from another option.
 */
using System;
using Unity;
using Unity.Lifetime;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Common;
using Siemens.MelveTra.GC.ChromatogramModule.Properties;

namespace Siemens.MelveTra.GC.ChromatogramModule
{
    /// <summary>
    /// OnDemand = true defers loading until the module is explicitly requested rather than at
    /// startup.
    /// </summary>
    [Module(ModuleName = "ChromatogramModule", OnDemand = true)]
    public class ChromatogramModule : IModule
    {
        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;

        public ChromatogramModule(IUnityContainer container, IRegionManager regionManager)
        {
            _container = container;
            _regionManager = regionManager;
        }

        public void Initialize()
        {
            //Register all the types needed in the module
            _container.RegisterType<Common.IChromatogramService, ChromatogramService>(new ContainerControlledLifetimeManager());
            // Every resolve of the option service returns this same settings instance.
            _container.RegisterInstance<Common.IChromAnnotationOptionService>(Settings.Default);

            _container.RegisterType<ChromView>();
            _container.RegisterType<ChromGridView>();
            _container.RegisterType<CycleGraphView>();

            // Resolving right after registration creates the single ChromatogramService now, and
            // the container keeps it; the returned reference is discarded.
            _container.Resolve<Common.IChromatogramService>();
        }
    }


    public class PeakAnnotationOption
    {
        private string _name;
        private bool _show;
        private int _decimals;

        /// <summary>
        /// Without a decimal count, -1 is stored, unlike any count passed to the three-argument
        /// form.
        /// </summary>
        public PeakAnnotationOption(string name, bool show)
        {
            _name = name;
            _show = show;
            _decimals = -1;
        }
        public PeakAnnotationOption(string name, bool show, int decimals)
        {
            _name = name;
            _show = show;
            _decimals = decimals;
        }
        /// <summary>
        /// Reads through the other option's properties, so a null argument throws
        /// NullReferenceException.
        /// </summary>
        public PeakAnnotationOption(PeakAnnotationOption option)
        {
            _name = option.Name;
            _show = option.Show;
            _decimals = option.Decimals;
        }

        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }
        public bool Show
        {
            set { _show = value; }
            get { return _show; }
        }
        public int Decimals
        {
            set { _decimals = value; }
            get { return _decimals; }
        }


        public override string ToString()
        {
            return Name;
        }
    }


}
