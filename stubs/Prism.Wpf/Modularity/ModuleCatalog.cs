// Stand-in for Prism 6's Prism.Modularity.IModuleCatalog and ModuleCatalog (Prism.Wpf): the list of
// modules, checked once loaded (unique names, known dependencies, no dependency cycle).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prism.Modularity
{
    public interface IModuleCatalog
    {
        IEnumerable<ModuleInfo> Modules { get; }

        void Initialize();

        void AddModule(ModuleInfo moduleInfo);

        /// <summary>The given modules and every module they depend on, dependencies first.</summary>
        IEnumerable<ModuleInfo> CompleteListWithDependencies(IEnumerable<ModuleInfo> modules);
    }

    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<ModuleInfo> _modules = new List<ModuleInfo>();
        private bool _carregado;

        public IEnumerable<ModuleInfo> Modules => _modules;

        public void AddModule(ModuleInfo moduleInfo)
        {
            _modules.Add(moduleInfo);
        }

        public void Initialize()
        {
            if (!_carregado)
            {
                InnerLoad();
                _carregado = true;
            }
            Validar();
        }

        /// <summary>Fills the catalog; a catalog that finds its modules somewhere overrides it.</summary>
        protected virtual void InnerLoad()
        {
        }

        public IEnumerable<ModuleInfo> CompleteListWithDependencies(IEnumerable<ModuleInfo> modules)
        {
            var ordem = new List<ModuleInfo>();
            var visitando = new HashSet<ModuleInfo>();
            foreach (var modulo in modules)
            {
                Visitar(modulo, ordem, visitando);
            }
            return ordem;
        }

        private void Visitar(ModuleInfo modulo, List<ModuleInfo> ordem, HashSet<ModuleInfo> visitando)
        {
            if (ordem.Contains(modulo))
            {
                return;
            }
            if (!visitando.Add(modulo))
            {
                throw new InvalidOperationException($"Dependência cíclica entre módulos em {modulo.ModuleName}.");
            }
            foreach (var nome in modulo.DependsOn)
            {
                var dependencia = _modules.FirstOrDefault(m => m.ModuleName == nome)
                    ?? throw new InvalidOperationException($"O módulo {modulo.ModuleName} depende de {nome}, que não está no catálogo.");
                Visitar(dependencia, ordem, visitando);
            }
            visitando.Remove(modulo);
            ordem.Add(modulo);
        }

        /// <summary>
        /// Every failure here is an InvalidOperationException, where Prism throws
        /// DuplicateModuleException for a repeated name and CyclicDependencyFoundException for a
        /// cycle. Prism also rejects a start-up module that depends on an on-demand one, and this
        /// stub allows that.
        /// </summary>
        private void Validar()
        {
            var repetido = _modules.GroupBy(m => m.ModuleName).FirstOrDefault(g => g.Count() > 1);
            if (repetido != null)
            {
                throw new InvalidOperationException($"Há mais de um módulo com o nome {repetido.Key}.");
            }
            CompleteListWithDependencies(_modules);
        }
    }
}
