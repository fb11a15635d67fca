/*
 * Registers the login view and the company-selection view with the Unity container so that
 * navigation can find them by name; Prism loads the module only on demand.
 */
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Unity;
using Servidor.Modulo.Usuarios.Views;

namespace Servidor.Modulo.Usuarios
{
	[Module(ModuleName = "UsuarioModulo", OnDemand = true)]
	public class UsuarioModulo : IModule
	{
		private readonly IUnityContainer _container;

		public UsuarioModulo(IUnityContainer container)
		{
			_container = container;
		}

		public void Initialize()
		{
			_container.RegisterTypeForNavigation<UsuariosFichaView>();
            _container.RegisterTypeForNavigation<EmpresasFichaView>();
        }
	}
}
