/*
 * Declares a Prism module that is loaded only on demand, after the PessoaModulo and ObjetoModulo
 * modules it depends on. Its Initialize registers the rental views for region navigation and the
 * three panel view-models in the Unity container passed to its constructor.
 */
using Prism.Modularity;
using Prism.Unity;
using Microsoft.Practices.Unity;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Modulo.Locacoes.ViewModels.Paineis;
using Otus.Modulo.Locacoes.Views;
using Otus.Modulo.Locacoes.Views.LocacoesFinalizadas;

namespace Otus.Modulo.Locacoes
{
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("ObjetoModulo")]
    [Module(ModuleName = "LocacaoModulo", OnDemand = true)]
    public class LocacaoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public LocacaoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Views registered for navigation can be reached by name through region navigation,
            // while the panels are plain registrations resolved from the container.
            _container.RegisterTypeForNavigation<LocacaoView>();
            _container.RegisterTypeForNavigation<LocacoesView>();
            _container.RegisterType<PainelEsquerdoMapaLocacoes>();
            _container.RegisterType<PainelDireitoLocacao>();
            _container.RegisterType<PainelFichaLocacao>();

            // Locacoes Finalizadas
            _container.RegisterTypeForNavigation<LocacoesFinalizadasFichaView>();
        }
    }
}
