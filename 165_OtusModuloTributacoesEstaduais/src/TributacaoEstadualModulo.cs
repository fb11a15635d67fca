/*
 * Prism module, loaded only on demand, that keeps the Unity container it receives by constructor
 * injection and, when Prism calls Initialize, registers five views for region navigation under
 * their type names. Until Initialize runs, none of these views can be navigated to.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.TributacoesEstaduais.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.TributacoesEstaduais
{
    [Module(ModuleName = "TributacaoEstadualModulo", OnDemand = true)]
    public class TributacaoEstadualModulo : IModule
    {
        private readonly IUnityContainer _container;

        public TributacaoEstadualModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<TributacoesEstaduaisView>();
            _container.RegisterTypeForNavigation<TributacaoEstadualListaView>();
            _container.RegisterTypeForNavigation<TributacaoEstadualFichaAtualizarView>();
            _container.RegisterTypeForNavigation<TributacaoEstadualFichaAdicionarView>();
            _container.RegisterTypeForNavigation<PercentualFichaView>();
        }
    }
}
