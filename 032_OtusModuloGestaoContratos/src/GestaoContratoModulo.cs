/*
 * Prism module that, when loaded, registers the contract-management views with the injected Unity
 * container so that region navigation can resolve them. Prism constructs the module with the
 * container, keeps it in a field, and then calls Initialize, where all the registrations happen.
 */
using Otus.Modulo.GestaoContratos.Views;
using Otus.Modulo.GestaoContratos.Views.TiposContrato;
using Prism.Modularity;
using Prism.Unity;

using Microsoft.Practices.Unity;


namespace Otus.Modulo.GestaoContratos
{
    /// <summary>
    /// OnDemand means Prism loads this module only when it is requested, not at startup, and each
    /// ModuleDependency makes Prism initialize that named module first.
    /// </summary>
    [Module(ModuleName = "GestaoContratoModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("ProdutoServicoModulo")]
    [ModuleDependency("PlanoContaModulo")]
    [ModuleDependency("CentroCustoModulo")]
    [ModuleDependency("MovimentacaoModulo")]
    [ModuleDependency("RecebimentoModulo")]
    [ModuleDependency("ContaModulo")]
    [ModuleDependency("VisualizarAnexosModulo")]
    public class GestaoContratoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public GestaoContratoModulo(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// A new view becomes reachable by navigation only once it has a RegisterTypeForNavigation
        /// call here.
        /// </summary>
        public void Initialize()
        {
            this._container.RegisterTypeForNavigation<GestaoContratosView>();
            this._container.RegisterTypeForNavigation<GestaoContratoListaView>();
            this._container.RegisterTypeForNavigation<GestaoContratoFichaAdicionarView>();
            this._container.RegisterTypeForNavigation<GestaoContratoFichaAtualizarView>();

            this._container.RegisterTypeForNavigation<TipoContratoListaView>();
            this._container.RegisterTypeForNavigation<TipoContratoFichaAdicionarView>();

            _container.RegisterTypeForNavigation<RenovarContratoFichaView>();
            _container.RegisterTypeForNavigation<RenovarContratosEmMassaFichaView>();


        }
    }
}
