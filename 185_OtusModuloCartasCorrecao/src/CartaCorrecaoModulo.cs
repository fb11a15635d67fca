/*
 * Plugs the correction-letter screens into the Prism and Unity host as a module loaded only on
 * demand. Initialize registers the list, add and update views for navigation. It then fixes the
 * list view model's constructor arguments.
 */
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.CartasCorrecao.ViewModels;
using Otus.Modulo.CartasCorrecao.Views;
using Prism.Modularity;
using Prism.Unity;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.CartasCorrecao
{
    [Module(ModuleName = "CartaCorrecaoModulo", OnDemand = true)]
    public class CartaCorrecaoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public CartaCorrecaoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<CartaCorrecaoListaView>();
            _container.RegisterTypeForNavigation<CartaCorrecaoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<CartaCorrecaoFichaAtualizarView>();

            // The session, the two named entity sources and the service are resolved once, here,
            // and reused for every list view model. The names "EntityAtivosTextoReferencia" and
            // "EntityInativosTextoReferencia" must already be registered, or Resolve fails during
            // Initialize.
            _container.RegisterType<CartaCorrecaoListaViewModel>(new InjectionConstructor(_container.Resolve<ISessao>(), _container.Resolve<IEntityAtivos<CartaCorrecaoDto, ICartaCorrecaoModuleService>>("EntityAtivosTextoReferencia"), _container.Resolve<IEntityInativos<CartaCorrecaoDto, ICartaCorrecaoModuleService>>("EntityInativosTextoReferencia"), _container.Resolve<IWService>()));
        }
    }
}
