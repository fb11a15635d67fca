// Stand-in for Prism 6's Prism.Modularity.ModuleInfo and InitializationMode (Prism.Wpf): what the
// catalog knows of one module.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Prism.Modularity
{
    public enum InitializationMode
    {
        WhenAvailable,
        OnDemand
    }

    public class ModuleInfo
    {
        public ModuleInfo(string moduleName, string moduleType)
        {
            ModuleName = moduleName;
            ModuleType = moduleType;
        }

        public string ModuleName { get; set; }

        /// <summary>The module class's assembly-qualified name.</summary>
        public string ModuleType { get; set; }

        public Collection<string> DependsOn { get; } = new Collection<string>();

        public InitializationMode InitializationMode { get; set; }

        internal bool Iniciado { get; set; }

        /// <summary>The module class, looked up also among assemblies loaded from a module folder.</summary>
        internal Type Tipo()
        {
            var tipo = Type.GetType(ModuleType);
            if (tipo != null)
            {
                return tipo;
            }
            var nomeTipo = ModuleType.Substring(0, ModuleType.IndexOf(','));
            var nomeAssembly = ModuleType.Substring(ModuleType.IndexOf(',') + 1).Trim();
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.FullName == nomeAssembly)
                .Select(a => a.GetType(nomeTipo))
                .FirstOrDefault(t => t != null)
                ?? throw new InvalidOperationException($"Tipo do módulo {ModuleName} não encontrado: {ModuleType}");
        }
    }
}
