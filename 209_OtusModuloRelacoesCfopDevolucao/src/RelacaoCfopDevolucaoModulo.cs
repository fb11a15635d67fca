/*
 * Prism module, marked to load on demand rather than at startup. When Prism calls Initialize, it
 * registers the four CFOP/return relation views for region navigation in the Unity container it
 * was given.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.RelacoesCfopDevolucao.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.RelacoesCfopDevolucao
{
    [Module(ModuleName = "RelacaoCfopDevolucaoModulo", OnDemand = true)]
    public class RelacaoCfopDevolucaoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public RelacaoCfopDevolucaoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Each view is registered under its type name. The list and shell view models pass
            // that same typeof(...).Name string, so renaming a view class also changes its
            // navigation key.
            _container.RegisterTypeForNavigation<RelacoesCfopDevolucaoView>();
            _container.RegisterTypeForNavigation<RelacaoCfopDevolucaoListaView>();
            _container.RegisterTypeForNavigation<RelacaoCfopDevolucaoFichaAtualizarView>();
            _container.RegisterTypeForNavigation<RelacaoCfopDevolucaoFichaAdicionarView>();
        }
    }
}
