/*
 * Tab wrapper that shows a given view model under a fixed title and subtitle for account
 * information with charts, filters and a summary.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel
{
    public class GraficosContasDetalhesAbaViewModel : AbaViewModelBase
    {
        public GraficosContasDetalhesAbaViewModel(IViewModelBase viewModel) : base("INFORMAÇÕES CONTAS", "Gráficos, filtros, resumo", viewModel)
        {
        }


    }
}
