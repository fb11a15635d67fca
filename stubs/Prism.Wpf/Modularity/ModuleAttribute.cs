// Stand-in for Prism 6's Prism.Modularity.ModuleAttribute and ModuleDependencyAttribute (Prism.Wpf):
// a module's name, whether it waits to be asked for, and the modules it needs first.
using System;

namespace Prism.Modularity
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ModuleAttribute : Attribute
    {
        /// <summary>The name the module is loaded by; the class name when not given.</summary>
        public string ModuleName { get; set; }

        /// <summary>True: loaded only by IModuleManager.LoadModule; false: loaded at start-up.</summary>
        public bool OnDemand { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ModuleDependencyAttribute : Attribute
    {
        public ModuleDependencyAttribute(string moduleName)
        {
            ModuleName = moduleName;
        }

        public string ModuleName { get; }
    }
}
