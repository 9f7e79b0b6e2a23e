// Replacement for the Prism 2 composite library (Microsoft.Practices.Composite), written from its
// callers in this code base: the module catalog, the module attributes and the module manager that
// loads modules (from a plug-in file named by ModuleInfo.Ref where needed), initializes them in
// dependency order, at start or when LoadModule asks for one.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.Composite.Logging;

namespace Microsoft.Practices.Composite.Modularity
{
    public interface IModule
    {
        void Initialize();
    }

    /// <summary>Names a module class; OnDemand modules wait for IModuleManager.LoadModule.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ModuleAttribute : Attribute
    {
        public string ModuleName { get; set; }

        public bool OnDemand { get; set; }
    }

    /// <summary>The named module is initialized before the module carrying this attribute.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ModuleDependencyAttribute : Attribute
    {
        public ModuleDependencyAttribute(string moduleName)
        {
            ModuleName = moduleName;
        }

        public string ModuleName { get; private set; }
    }

    public class ModuleInfo
    {
        public ModuleInfo(string name, string type)
        {
            ModuleName = name;
            ModuleType = type;
            DependsOn = new Collection<string>();
        }

        public string ModuleName { get; set; }

        /// <summary>Assembly-qualified name of the module class.</summary>
        public string ModuleType { get; set; }

        /// <summary>Where the module's assembly is loaded from (a file URI), when it is not referenced.</summary>
        public string Ref { get; set; }

        public Collection<string> DependsOn { get; private set; }

        internal bool OnDemand;
        internal bool Initializing;
        internal bool Initialized;
        internal Type Type;
    }

    public interface IModuleCatalog
    {
        IEnumerable<ModuleInfo> Modules { get; }

        void AddModule(ModuleInfo moduleInfo);
    }

    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<ModuleInfo> _modules = new List<ModuleInfo>();

        public IEnumerable<ModuleInfo> Modules
        {
            get { return _modules; }
        }

        public void AddModule(ModuleInfo moduleInfo)
        {
            _modules.Add(moduleInfo);
        }

        /// <summary>Adds a module class under its class name, after the named modules.</summary>
        public ModuleCatalog AddModule(Type moduleType, params string[] dependsOn)
        {
            var info = new ModuleInfo(moduleType.Name, moduleType.AssemblyQualifiedName);
            info.Type = moduleType;
            foreach (string dependency in dependsOn)
                info.DependsOn.Add(dependency);
            AddModule(info);
            return this;
        }
    }

    public interface IModuleManager
    {
        void Run();

        void LoadModule(string moduleName);
    }

    public class ModuleManager : IModuleManager
    {
        private readonly IModuleCatalog _catalog;
        private readonly Func<Type, object> _createModule;
        private readonly ILoggerFacade _logger;

        /// <param name="createModule">Builds a module instance, with its constructor's services.</param>
        public ModuleManager(IModuleCatalog catalog, Func<Type, object> createModule, ILoggerFacade logger)
        {
            _catalog = catalog;
            _createModule = createModule;
            _logger = logger;
        }

        /// <summary>Initializes every module that is not marked OnDemand.</summary>
        public void Run()
        {
            List<ModuleInfo> modules = _catalog.Modules.ToList();
            foreach (ModuleInfo module in modules)
                Prepare(module);
            foreach (ModuleInfo module in modules.Where(m => !m.OnDemand))
                Initialize(module);
        }

        public void LoadModule(string moduleName)
        {
            Initialize(Find(moduleName));
        }

        private ModuleInfo Find(string moduleName)
        {
            ModuleInfo module = _catalog.Modules.FirstOrDefault(m => m.ModuleName == moduleName);
            if (module == null)
                throw new InvalidOperationException(string.Format("Module '{0}' is not in the module catalog.", moduleName));
            return module;
        }

        private void Initialize(ModuleInfo module)
        {
            if (module.Initialized)
                return;
            if (module.Initializing)
                throw new InvalidOperationException(string.Format("Module '{0}' depends on itself.", module.ModuleName));
            Prepare(module);
            module.Initializing = true;
            try
            {
                foreach (string dependency in module.DependsOn.ToList())
                    Initialize(Find(dependency));
                _logger.Log(string.Format("Initializing module '{0}'.", module.ModuleName), Category.Debug, Priority.Low);
                var instance = (IModule)_createModule(module.Type);
                instance.Initialize();
                module.Initialized = true;
            }
            finally
            {
                module.Initializing = false;
            }
        }

        /// <summary>
        /// Finds the module class by its name and takes OnDemand and dependencies from its attributes;
        /// a class given to the catalog keeps the dependencies given with it.
        /// </summary>
        private static void Prepare(ModuleInfo module)
        {
            if (module.Type != null)
                return;
            module.Type = LoadType(module);
            var attribute = (ModuleAttribute)Attribute.GetCustomAttribute(module.Type, typeof(ModuleAttribute));
            if (attribute != null && attribute.OnDemand)
                module.OnDemand = true;
            foreach (ModuleDependencyAttribute dependency in module.Type.GetCustomAttributes(typeof(ModuleDependencyAttribute), false))
            {
                if (!module.DependsOn.Contains(dependency.ModuleName))
                    module.DependsOn.Add(dependency.ModuleName);
            }
        }

        /// <summary>
        /// The class is looked up by its name, in the assembly that Ref points at when there is one;
        /// failing that, the class in that assembly whose ModuleAttribute carries the module's name.
        /// </summary>
        private static Type LoadType(ModuleInfo module)
        {
            Type type = null;
            Assembly assembly = null;
            if (!string.IsNullOrEmpty(module.Ref))
            {
                assembly = Assembly.LoadFrom(new Uri(module.Ref).LocalPath);
                string typeName = module.ModuleType.Split(',')[0].Trim();
                type = assembly.GetType(typeName, false);
            }
            else
            {
                type = Type.GetType(module.ModuleType, false);
            }

            if (type == null && assembly != null)
            {
                type = assembly.GetTypes().FirstOrDefault(t => typeof(IModule).IsAssignableFrom(t) &&
                    Attribute.GetCustomAttribute(t, typeof(ModuleAttribute)) is ModuleAttribute a &&
                    a.ModuleName == module.ModuleName);
            }

            if (type == null)
                throw new InvalidOperationException(string.Format("Module '{0}': type '{1}' cannot be loaded.", module.ModuleName, module.ModuleType));
            return type;
        }
    }
}
