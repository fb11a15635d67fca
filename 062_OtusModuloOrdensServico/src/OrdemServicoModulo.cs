/*
 * Prism module that is loaded on demand, and only after the five modules named in its
 * ModuleDependency attributes. Initialize registers the service-order screens and their panels
 * with the Unity container so region navigation can resolve them. It also registers serial-list
 * and DAV/OS status views from shared infrastructure namespaces.
 */
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Views.Estoques.Seriais;
using Otus.Infraestrutura.Views.StatusDavOs;
using Otus.Modulo.OrdensServico.ViewModels.Paineis;
using Otus.Modulo.OrdensServico.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.OrdensServico
{
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("ObjetoModulo")]
    [ModuleDependency("ProdutoServicoModulo")]
    [ModuleDependency("MovimentacaoModulo")]
    [ModuleDependency("VisualizarAnexosModulo")]
    [Module(ModuleName = "OrdemServicoModulo", OnDemand = true)]
    public class OrdemServicoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public OrdemServicoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // RegisterTypeForNavigation keys each view by its type name, so these class names are
            // the strings other code passes to Navegar.
            _container.RegisterTypeForNavigation<OrdemServicoView>();
            _container.RegisterTypeForNavigation<OrdensServicoView>();
            _container.RegisterType<PainelEsquerdoOrdemServico>();
            _container.RegisterType<PainelDireitoOrdemServico>();
            _container.RegisterType<PainelDireitoFichaOrdemServico>();

            _container.RegisterTypeForNavigation<SerialListaView>();
            _container.RegisterTypeForNavigation<StatusDavOsCadastroListaView>();
            _container.RegisterTypeForNavigation<StatusDavOsCadastroFichaView>();
            _container.RegisterTypeForNavigation<StatusDavOsCadastroFichaAtualizarView>();
        }
    }
}
