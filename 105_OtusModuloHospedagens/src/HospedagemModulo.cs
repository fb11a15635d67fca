/*
 * Prism module, loaded on demand after the four modules named in its dependency attributes. When
 * initialized, it registers the hospedagem card-reader service, the navigable views and the panel
 * types in the shared Unity container, so later navigation and resolution can find them.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.Hospedagens.Interfaces;
using Otus.Modulo.Hospedagens.Services;
using Otus.Modulo.Hospedagens.ViewModels.Paineis;
using Otus.Modulo.Hospedagens.Views;
using Otus.Modulo.Hospedagens.Views.HospedagensFinalizadas;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.Hospedagens
{
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("RestauranteModulo")]
    [ModuleDependency("VisualizarAnexosModulo")]
    [ModuleDependency("AgrupamentoQuartoModulo")]
    [Module(ModuleName = "HospedagemModulo", OnDemand = true)]
    public class HospedagemModulo : IModule
    {
        private readonly IUnityContainer _container;

        public HospedagemModulo(IUnityContainer container)
        {
            this._container = container;
        }

        public void Initialize()
        {
            // ContainerControlledLifetimeManager keeps one LeitorCartaoService instance per
            // container, so every resolve of ILeitorCartaoService returns that same object.
            _container.RegisterType<ILeitorCartaoService, LeitorCartaoService>(new ContainerControlledLifetimeManager());

            _container.RegisterTypeForNavigation<HospedagensView>();
            _container.RegisterTypeForNavigation<HospedagemView>();

            // These panels are registered without a lifetime manager, so Unity builds a new
            // instance on each resolve.
            _container.RegisterType<PainelEsquerdoListaQuartos>();
            _container.RegisterType<PainelEsquerdoMapaQuartos>();
            _container.RegisterType<PainelDireitoHospedagem>();
            _container.RegisterType<PainelFichaHospedagem>();


            _container.RegisterTypeForNavigation<HospedagensFinalizadasFichaView>();
        }        
    }
}
