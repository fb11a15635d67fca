/*
 * Maps the lower-level system services to their implementations in the same Unity container used
 * for the application services, mixing per-resolve and shared lifetimes.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.AppServices.Types;
using TalriBex.IxdeTor.Services;
using TalriBex.IxdeTor.Services.Interfaces;
using Microsoft.Practices.Unity;

namespace TalriBex.FrameworkSmall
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
            // With no lifetime manager, PessoaService, like EmitenteService below, is transient,
            // so each resolve builds a new instance.
            _container.RegisterType<IPessoaService, PessoaService>();
            // ContainerControlledLifetimeManager keeps one instance per container. Every app
            // service that depends on this interface shares that instance and any state it holds.
            _container.RegisterType<IUnidadeMedidaService, UnidadeMedidaService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IEstoqueService, EstoqueService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<ITributacaoFederalService, TributacaoFederalService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<ITributacaoEstadualService, TributacaoEstadualService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IGrupoService, GrupoService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IEmitenteService, EmitenteService>();
        }
    }
}
