using Microsoft.Practices.Unity;
using Otus.Modulo.DeclaracoesExportacao.Views;
using Otus.Modulo.DeclaracoesExportacao.Views.DeclaracaoExportacaoFichaViewDetalhes;
using Prism.Modularity;
using Prism.Regions;
using Prism.Unity;

namespace Otus.Modulo.DeclaracoesExportacao
{
    /// <summary>
    /// Classe que inicializa o módulo de Declarações de Exportação.
    /// </summary>
    [Module(ModuleName = "DeclaracaoExportacaoModulo", OnDemand = true)]
    [ModuleDependency("MovimentacaoModulo")]
    public class DeclaracaoExportacaoModulo : IModule
    {
        /// <summary>
        /// Instância do container do Unity.
        /// </summary>
        private readonly IUnityContainer _container;

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        /// <param name="container">Instância do container do Unity.</param>
        public DeclaracaoExportacaoModulo(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Método de inicialização do módulo.
        /// </summary>
        public void Initialize()
        {
            // Registers the views for Prism navigation by type name. The list navigates to the add
            // and update forms using typeof(...).Name of these views, so renaming a view class
            // must keep these registrations in step.
            _container.RegisterTypeForNavigation<DeclaracoesExportacaoView>();
            _container.RegisterTypeForNavigation<DeclaracaoExportacaoListaView>();

            // The add and update forms are separate navigation targets, so each needs its own
            // registration.
            _container.RegisterTypeForNavigation<DeclaracaoExportacaoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<DeclaracaoExportacaoFichaAtualizarView>();
        }
    }
}
