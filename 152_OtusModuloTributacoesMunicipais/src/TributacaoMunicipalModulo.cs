/*
 * Registers the municipal-taxation screens with the Unity container so that Prism region
 * navigation can create them by name once this module is initialized.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.TributacoesMunicipais.Views;
using Prism.Modularity;
using Prism.Regions;
using Prism.Unity;

namespace Otus.Modulo.TributacoesMunicipais
{
    /// <summary>
    /// OnDemand means Prism loads this module only when it is requested, not at application
    /// startup.
    /// </summary>
    [Module(ModuleName = "TributacaoMunicipalModulo", OnDemand = true)]
    public class TributacaoMunicipalModulo : IModule
    {
        private readonly IUnityContainer _container;

        public TributacaoMunicipalModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<TributacoesMunicipaisView>();
            _container.RegisterTypeForNavigation<TributacaoMunicipalListaView>();
            _container.RegisterTypeForNavigation<TributacaoMunicipalFichaAdicionarView>();
            _container.RegisterTypeForNavigation<TributacaoMunicipalFichaAtualizarView>();
        }
    }
}
