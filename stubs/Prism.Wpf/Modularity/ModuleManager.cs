// Stand-in for Prism 6's Prism.Modularity.IModuleManager and ModuleManager (Prism.Wpf): loads the
// start-up modules, and on-demand modules by name, each after the modules it depends on; a module is
// built by the container and initialized once.
using System;
using System.Linq;
using CommonServiceLocator;

namespace Prism.Modularity
{
    public interface IModuleManager
    {
        void Run();

        void LoadModule(string moduleName);
    }

    public class ModuleManager : IModuleManager
    {
        private readonly IModuleCatalog _moduleCatalog;
        private readonly IServiceLocator _serviceLocator;

        public ModuleManager(IModuleCatalog moduleCatalog, IServiceLocator serviceLocator)
        {
            _moduleCatalog = moduleCatalog;
            _serviceLocator = serviceLocator;
        }

        /// <summary>Reads the catalog and loads every module that is not on demand.</summary>
        public void Run()
        {
            _moduleCatalog.Initialize();
            Carregar(_moduleCatalog.Modules.Where(m => m.InitializationMode == InitializationMode.WhenAvailable).ToArray());
        }

        public void LoadModule(string moduleName)
        {
            var modulo = _moduleCatalog.Modules.Where(m => m.ModuleName == moduleName).ToArray();
            if (modulo.Length != 1)
            {
                throw new InvalidOperationException($"Módulo {moduleName} não encontrado no catálogo.");
            }
            Carregar(modulo);
        }

        private void Carregar(ModuleInfo[] modulos)
        {
            foreach (var modulo in _moduleCatalog.CompleteListWithDependencies(modulos).Where(m => !m.Iniciado))
            {
                // Marked before it is built: a module that asks, while it starts, for one that asks
                // for it back is not started twice.
                modulo.Iniciado = true;
                var instancia = (IModule)_serviceLocator.GetInstance(modulo.Tipo());
                instancia.Initialize();
            }
        }
    }
}
