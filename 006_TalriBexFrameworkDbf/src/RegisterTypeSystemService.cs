/*
 * Registers the DBF system services behind their interfaces in the given Unity container once
 * RegisterTypes is called.
 */
using TalriBex.Framework.AppServices.Types;
using TalriBex.ServiceDbf.Services;
using TalriBex.ServiceDbf.Services.Interfaces;
using Microsoft.Practices.Unity;

namespace TalriBex.FrameworkDbf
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
            _container.RegisterType<IPessoaService, PessoaService>();
            // ContainerControlledLifetimeManager gives one shared instance per container for these
            // four, created on first resolve. IPessoaService above has no lifetime manager, so
            // each resolve gets a fresh instance.
            _container.RegisterType<IUnidadeMedidaService, UnidadeMedidaService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IProdutoEServicoService, ProdutoEServicoService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IGrupoService, GrupoService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IMarcaService, MarcaService>(new ContainerControlledLifetimeManager());
        }
    }
}
