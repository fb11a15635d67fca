/*
 * A Prism module that loads on demand, and only after the module named ProdutoServicoModulo, makes
 * four promotion views available for region navigation. Unity supplies the container through the
 * constructor, and the module keeps it. When Prism loads the module it calls Initialize, which
 * registers each view type with that container.
 */
using System.Windows;
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Unity;
using PromocaoScanntechOrm = Otus.Modulo.PromocoesScanntech.Views;

namespace Otus.Modulo.PromocoesScanntech
{
    [Module(ModuleName = "PromocaoScanntechModulo", OnDemand = true)]
    [ModuleDependency("ProdutoServicoModulo")]
    public class PromocaoScanntechModulo : IModule
    {
        private readonly IUnityContainer _container;

        public PromocaoScanntechModulo(IUnityContainer container)
        {
            _container = container;
        }

        #region IModule Members
        public void Initialize()
        {
            _container.RegisterTypeForNavigation<PromocaoScanntechOrm.PromocoesScanntechView>();
            _container.RegisterTypeForNavigation<PromocaoScanntechOrm.PromocaoScanntechListaView>();
            _container.RegisterTypeForNavigation<PromocaoScanntechOrm.PromocaoScanntechFichaAdicionarView>();
            _container.RegisterTypeForNavigation<PromocaoScanntechOrm.PromocaoScanntechFichaAtualizarView>();
        }
        #endregion
    }
}
