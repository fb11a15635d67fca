/*
 * Registers the lower-level services that the application services in this project consume, on the
 * container handed to the constructor. Five interfaces get ContainerControlledLifetimeManager,
 * which gives one shared instance per container, created on first resolve; the other four stay
 * transient.
 */
using TalriBex.Framework.AppServices.Types;
using TalriBex.ServiceNordetra.Services;
using TalriBex.ServiceNordetra.Services.Interfaces;
using Microsoft.Practices.Unity;

namespace TalriBex.FrameworkNordetra
{
    public class RegisterTypeSystemService : RegisterTypeServiceBase
    {
        private readonly IUnityContainer _container;

        public RegisterTypeSystemService(IUnityContainer container)
        {
            _container = container;
        }

        public override void RegisterTypes()
        {
            // The container holds this single instance and hands it to every consumer, so any
            // state it keeps is shared across them.
            _container.RegisterType<IPessoaService, PessoaService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IUnidadeMedidaService, UnidadeMedidaService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IEstoqueService, EstoqueService>(new ContainerControlledLifetimeManager());
            // IKitService, IPlanoContaService, IPagamentoRecebimentoService and IEmitenteService
            // have no lifetime manager, so each resolve gets a fresh instance.
            _container.RegisterType<IKitService, KitService>();
            _container.RegisterType<ITributacaoEstadualService, TributacaoEstadualService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IGrupoService, GrupoService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IPlanoContaService, PlanoContaService>();
            _container.RegisterType<IPagamentoRecebimentoService, PagamentoRecebimentoService>();
            _container.RegisterType<IEmitenteService, EmitenteService>();
        }
    }
}
