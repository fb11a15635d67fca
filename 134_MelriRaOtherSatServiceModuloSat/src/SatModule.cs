/*
 * Prism module that registers the SAT screen and its view models in the Unity container, then
 * shows that screen in the "RegiaoTrabalhoSat" region. The constructor resolves the region manager
 * at once. Initialize registers first and navigates second. Navigation looks the view up by the
 * name registered in Registrar, so swapping the two calls would break it.
 */
namespace MelriRa.Other.SatService.Modulo.Sat
{
    using Prism.Modularity;
    using Prism.Regions;

    using Microsoft.Practices.Unity;

    using MelriRa.Other.SatService.Infraestrutura;
    using MelriRa.Other.SatService.Modulo.Sat.ViewModels.Paineis;
    using MelriRa.Other.SatService.Modulo.Sat.Views;

    public class SatModule : IModule
    {
        private IRegionManager _regionManager;
        private readonly IUnityContainer _container;

        public SatModule(IUnityContainer container)
        {            
            this._container = container;
            // Resolving here means IRegionManager must already be registered in the container when
            // the module is constructed, not only when Initialize runs.
            this.ResolverTipos();
        }        

        private void ResolverTipos()
        {
            this._regionManager = this._container.Resolve<IRegionManager>();
        }

        public void Initialize()
        {
            this.Registrar();
            this.AtivarVisao();
        }

        private void Registrar()
        {
            // The view is registered as object under the name nameof(SatServiceView), which is the
            // same key AtivarVisao passes to RequestNavigate; the two must stay identical.
            this._container.RegisterType(typeof(object), typeof(SatServiceView), nameof(SatServiceView));
            // ContainerControlledLifetimeManager makes each of these a single instance per
            // container, so every class that receives SeletorSat or these view models gets the
            // same object.
            this._container.RegisterType<SeletorSat>(new ContainerControlledLifetimeManager());
            this._container.RegisterType<PainelInicial>(new ContainerControlledLifetimeManager());
            this._container.RegisterType<ConfiguracaoFormulario>(new ContainerControlledLifetimeManager());
            this._container.RegisterType<ConfiguracaoAbaViewModel>(new ContainerControlledLifetimeManager());      
            this._container.RegisterType<AtivacaoViewModel>(new ContainerControlledLifetimeManager());      
            this._container.RegisterType<AssociacaoViewModel>(new ContainerControlledLifetimeManager());      
            this._container.RegisterType<BloqueioViewModel>(new ContainerControlledLifetimeManager());      
        }
        
        private void AtivarVisao()
        {            
            // The named region must already exist in the region manager before Initialize runs.
            this._regionManager.Regions["RegiaoTrabalhoSat"].RequestNavigate(nameof(SatServiceView));
        }
    }
}
