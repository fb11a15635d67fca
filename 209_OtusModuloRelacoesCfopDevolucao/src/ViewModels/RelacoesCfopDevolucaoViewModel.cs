/*
 * Shell view model for the module. It passes the base the region manager, the module's region key,
 * the list view's type name and a new ResolucaoBase. That name matches the one
 * RelacaoCfopDevolucaoModulo registers for navigation.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Regions;
using Otus.Modulo.RelacoesCfopDevolucao.Views;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.RelacoesCfopDevolucao.ViewModels
{
    public class RelacoesCfopDevolucaoViewModel : ModuloBase
    {
        #region [ CONSTRUTORES ]

        public RelacoesCfopDevolucaoViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloRelacoesCfopDevolucao, typeof(RelacaoCfopDevolucaoListaView).Name, new ResolucaoBase())
        {
        }

        #endregion
    }
}
