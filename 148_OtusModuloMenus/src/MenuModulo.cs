/*
 * Registers this module's views for navigation, the navigation service interfaces and a single
 * tiles service in the Unity container, then creates and starts the message client actor system.
 * Nothing here can be resolved until the module loader calls Initialize.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.Actor;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Actors;
using Otus.Infraestrutura.Actors.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Services;
using Otus.Modulo.Menus.ViewModels;
using Otus.Modulo.Menus.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.Menus
{
    [Module(ModuleName = "MenuModulo")]
    public class MenuModulo : IModule
    {
        private readonly IUnityContainer _container;

        public MenuModulo(IUnityContainer container)
        {
            _container = container;

        }
        public void Initialize()
        {
            _container.RegisterTypeForNavigation<BarraTituloMinimizarFecharView>();
            _container.RegisterTypeForNavigation<BarraTituloView>();
            _container.RegisterTypeForNavigation<MenuLateralView>();
            _container.RegisterTypeForNavigation<MenuPrincipalView>();
            _container.RegisterTypeForNavigation<BarraTarefaView>();

            // Each interface maps to MenuNavegacaoService under a name made of a letter prefix, or
            // none, plus the class name, so a resolve must use exactly that name.
            _container.RegisterType<INavegacaoPreAutenticacaoService, MenuNavegacaoService>($"p{typeof(MenuNavegacaoService).Name}");
            _container.RegisterType<INavegacaoInicialService, MenuNavegacaoService>($"{typeof(MenuNavegacaoService).Name}");
            _container.RegisterType<INavegacaoBloqueioService, MenuNavegacaoService>($"b{typeof(MenuNavegacaoService).Name}");
            _container.RegisterType<INavegacaoAlterarSenhaService, MenuNavegacaoService>($"b{typeof(MenuNavegacaoService).Name}");
            _container.RegisterType<INavegacaoConfiguracaoService, MenuNavegacaoService>($"n{typeof(MenuNavegacaoService).Name}");
            _container.RegisterType<ITilesService, TilesService>(new ContainerControlledLifetimeManager());


            // The container-controlled lifetime makes this factory run once: it resolves the
            // concrete system, casts it to its base and creates it under the name
            // "MensagemClient", and later resolves get that same instance.
            _container.RegisterType<IMensagemClientActorSystem>(new ContainerControlledLifetimeManager(), new InjectionFactory(container =>
            {
                var MensagemClientActorSystemCriado = ((DActorSystemBase<IUnityContainer>)container.Resolve<MensagemClientActorSystem>()).Criar("MensagemClient");
                return MensagemClientActorSystemCriado;
            }));


            // Resolving here forces the factory to run now, so Iniciar starts the actor system
            // while the module loads.
            var Iniciar = _container.Resolve<IMensagemClientActorSystem>();
            

            Iniciar.Iniciar();

        }
    }
}
