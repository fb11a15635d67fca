/*
 * Declares a Prism module that loads on demand, after the modules named as its dependencies. It
 * keeps the Unity container it is given. Initialize registers four user views so they can be
 * navigated to by type.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.Usuarios.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.Usuarios
{
    [Module(ModuleName = "UsuarioModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("PerfilModulo")]
    public class UsuarioModulo : IModule
    {
        readonly IUnityContainer _container;

        public UsuarioModulo(IUnityContainer container)
        {
            _container = container;
        }
        public void Initialize()
        {
            _container.RegisterTypeForNavigation<UsuariosView>();
            _container.RegisterTypeForNavigation<UsuarioListaView>();
            _container.RegisterTypeForNavigation<UsuarioFichaAdicionarView>();
            _container.RegisterTypeForNavigation<UsuarioFichaAtualizarView>();
        }
    }
}
