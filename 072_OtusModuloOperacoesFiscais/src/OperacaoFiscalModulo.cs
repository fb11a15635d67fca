/*
 * Prism module that, when Initialize is called, registers four view types with the Unity container
 * for navigation, so regions can later request them by name.
 */
using Otus.Modulo.OperacoesFiscais.Views;
using Otus.Modulo.OperacoesFiscais.ViewModels;
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.OperacoesFiscais
{
    public class OperacaoFiscalModulo : IModule
    {
        private readonly IUnityContainer _container;

        public OperacaoFiscalModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Prism's RegisterTypeForNavigation keys each view by its type name by default, which
            // matches the typeof(...).Name strings the list and shell view models pass.
            _container.RegisterTypeForNavigation<OperacoesFiscaisView>();
            _container.RegisterTypeForNavigation<OperacaoFiscalListaView>();
            _container.RegisterTypeForNavigation<OperacaoFiscalFichaAtualizarView>();
            _container.RegisterTypeForNavigation<OperacaoFiscalFichaAdicionarView>();
        }
    }
}
