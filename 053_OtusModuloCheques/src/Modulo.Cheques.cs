/*
 * Prism module that loads on demand, only after the person, receipt and payment modules. On
 * initialization it registers four cheque views with the Unity container.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.Cheques.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.Cheques
{
    [Module(ModuleName = "ChequeModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("RecebimentoModulo")]
    [ModuleDependency("PagamentoModulo")]
    public class ChequeModulo : IModule
    {
        private readonly IUnityContainer _container;

        public ChequeModulo(IUnityContainer container) { _container = container; }

        public void Initialize()
        {
            // Each view is registered under its type name, so navigation requests that use that
            // name can resolve it.
            _container.RegisterTypeForNavigation<ChequesView>();
            _container.RegisterTypeForNavigation<ChequeListaView>();

            _container.RegisterTypeForNavigation<ChequeFichaAdicionarView>();
            _container.RegisterTypeForNavigation<ChequeFichaAtualizarView>();
        }
    }
}
