/*
 * Registers this module's views with the Unity container so Prism region navigation can resolve
 * them by type name. Prism passes the container to the constructor and later calls Initialize once
 * the module is loaded.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.ManifestosEletronicoDocumentoFiscal.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal
{
    /// <summary>
    /// Because OnDemand is true, the module is not loaded at startup; it loads only when requested,
    /// after the modules named in the dependency attributes.
    /// </summary>
    [Module(ModuleName = "ManifestoEletronicoDocumentoFiscalModulo", OnDemand = true)]
    [ModuleDependency("MovimentacaoModulo")]
    [ModuleDependency("ConhecimentoTransporteEletronicoModulo")]
    [ModuleDependency("PessoaModulo")]
    public class ManifestoEletronicoDocumentoFiscalModulo : IModule
    {
        /// <summary>
        /// Kept for Initialize; the registrations made there are what navigation requests resolve
        /// against.
        /// </summary>
        private readonly IUnityContainer _container;

        public ManifestoEletronicoDocumentoFiscalModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<ManifestosEletronicoDocumentoFiscalView>();

            _container.RegisterTypeForNavigation<ManifestoEletronicoDocumentoFiscalListaView>();
            _container.RegisterTypeForNavigation<ManifestoEletronicoDocumentoFiscalFichaAdicionarView>();
            _container.RegisterTypeForNavigation<ManifestoEletronicoDocumentoFiscalFichaAtualizarView>();

            _container.RegisterTypeForNavigation<IncluirCondutorFichaView>();
            _container.RegisterTypeForNavigation<CargaLotacaoFichaView>();
            _container.RegisterTypeForNavigation<PagamentoFichaView>();
            _container.RegisterTypeForNavigation<EncerrarMdfeFichaView>();
        }
    }
}
