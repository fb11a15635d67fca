/*
 * Module entry for financial entry predefinitions. It hands ModuloBase the region manager, the
 * module's region constant, the list view's name and a new ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Views.PredefinicaoLancamentosFinanceiros;
using Prism.Regions;

namespace Otus.Infraestrutura.ViewModels.PredefinicaoLancamentosFinanceiros
{
    public class PredefinicaoLancamentosFinanceirosViewModel : ModuloBase
    {
        public PredefinicaoLancamentosFinanceirosViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloPredefinicaoLancamentoFinanceiroRegion, typeof(PredefinicaoLancamentoFinanceiroListaView).Name, new ResolucaoBase())
        {
        }
    }
}
