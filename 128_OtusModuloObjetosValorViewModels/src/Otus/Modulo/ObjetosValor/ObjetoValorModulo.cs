/*
 * Makes a set of list views reachable through Prism region navigation. Prism creates the module
 * with the Unity container, and its Initialize method registers each view type in that container
 * under a navigation name.
 */
using Otus.Modulo.ObjetosValor.Views;
using Prism.Modularity;
using Microsoft.Practices.Unity;
using System.Windows;
using Prism.Unity;

namespace Otus.Modulo.ObjetosValor
{
    /// <summary>
    /// The module catalog identifies the module by this name, so a catalog entry or dependency that
    /// refers to it must use the same string.
    /// </summary>
    [Module(ModuleName = "ObjetoValorModulo")]
    public class ObjetoValorModulo : IModule
    {
        /// <summary>
        /// Kept from construction so that Initialize, which runs later, can add registrations to
        /// the same container the navigation service resolves from.
        /// </summary>
        private readonly IUnityContainer _container;
        public ObjetoValorModulo(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Prism's module manager calls this when the module loads, and navigation to any of these
        /// views only resolves once it has run.
        /// </summary>
        public void Initialize()
        {
            // RegisterTypeForNavigation uses the view's type name as its navigation key by
            // default, so callers navigate with that exact class name.
            _container.RegisterTypeForNavigation<BancoBoletoListaView>();
            _container.RegisterTypeForNavigation<BancoListaView>();
            _container.RegisterTypeForNavigation<CFOPListaView>();
            _container.RegisterTypeForNavigation<CodigoAtividadeListaView>();
            _container.RegisterTypeForNavigation<CodigoEnquadramentoIPIListaView>();
            _container.RegisterTypeForNavigation<CSOSNListaView>();
            _container.RegisterTypeForNavigation<CSTICMSListaView>();
            _container.RegisterTypeForNavigation<CSTISListaView>();
            _container.RegisterTypeForNavigation<CSTIBSCBSListaView>();
            _container.RegisterTypeForNavigation<CSTIPIEntradaListaView>();
            _container.RegisterTypeForNavigation<CSTIPISaidaListaView>();
            _container.RegisterTypeForNavigation<CSTIPIListaView>();
            _container.RegisterTypeForNavigation<CSTISSListaView>();
            _container.RegisterTypeForNavigation<CSTPISCOFINSEntradaListaView>();
            _container.RegisterTypeForNavigation<CSTPISCOFINSSaidaListaView>();
            _container.RegisterTypeForNavigation<GeneroItemListaView>();
            _container.RegisterTypeForNavigation<IndicadorOperacaoIbsCbsListaView>();
            _container.RegisterTypeForNavigation<MunicipioListaView>();
            _container.RegisterTypeForNavigation<OrigemMercadoriaListaView>();
            _container.RegisterTypeForNavigation<PaisListaView>();
            _container.RegisterTypeForNavigation<TipoItemListaView>();
            _container.RegisterTypeForNavigation<TipoProdutoANPListaView>();
            _container.RegisterTypeForNavigation<UFListaView>();
            _container.RegisterTypeForNavigation<SituacaoTributariaListaView>();
            _container.RegisterTypeForNavigation<DCBAnvisaListaView>();
            _container.RegisterTypeForNavigation<CnaeListaView>();
            _container.RegisterTypeForNavigation<IndicadorLocalOperacaoListaView>();
            // Adding a view means adding a line here, or requests for its name find no
            // registration.
            _container.RegisterTypeForNavigation<CfpsListaView>();
        }
    }
}
