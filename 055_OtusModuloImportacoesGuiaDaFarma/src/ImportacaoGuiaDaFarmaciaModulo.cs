/*
 * Prism module that loads on demand after the module named NCMNBSModulo. It registers both import
 * views with the Unity container so that region navigation can resolve them by type.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.ImportacoesGuiaDaFarmacia.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.ImportacoesGuiaDaFarmacia
{
    [Module(ModuleName = "ImportacaoGuiaDaFarmaciaModulo", OnDemand = true)]
    [ModuleDependency("NCMNBSModulo")]
    public class ImportacaoGuiaDaFarmaciaModulo : IModule
    {
        private readonly IUnityContainer _container;

        public ImportacaoGuiaDaFarmaciaModulo(IUnityContainer container)
        {
            _container = container;
        }


        public void Initialize()
        {
            // Prism calls Initialize when the module loads, so both views are registered before
            // any navigation request can target them.
            _container.RegisterTypeForNavigation<ImportacoesGuiaDaFarmaciaView>();
            _container.RegisterTypeForNavigation<ImportacaoGuiaDaFarmaciaFichaView>();
        }
    }
}
