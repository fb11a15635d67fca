/*
 * Prism module that Unity builds with its container. It is loaded only on demand, after
 * PessoaModulo and RelatorioModulo, and it registers this feature's three views for name-based
 * region navigation.
 */
#region Using

using Microsoft.Practices.Unity;
using Otus.Modulo.RelacoesVendedorCliente.Views;
using Prism.Modularity;
using Prism.Unity;

#endregion

namespace Otus.Modulo.RelacoesVendedorCliente
{
    [Module(ModuleName = "RelacaoVendedorClienteModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("RelatorioModulo")]
    public class RelacaoVendedorClienteModulo : IModule
    {
        private readonly IUnityContainer _container;

        public RelacaoVendedorClienteModulo(
            IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // The views are registered only when Initialize runs, so they can be resolved by
            // navigation only after this module has loaded.
            _container.RegisterTypeForNavigation<RelacoesVendedorClienteView>();
            _container.RegisterTypeForNavigation<RelacaoVendedorClienteListaView>();
            _container.RegisterTypeForNavigation<RelacaoVendedorClienteFichaAtualizarView>();
        }
    }
}
