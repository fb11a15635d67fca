/*
 * Tab wrapper that passes the strings "CONTAS" and "Gráfico de contas", together with the given
 * view model, to the AbaViewModelBase constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosContas
{
    public class GraficoContasAbaViewModel : AbaViewModelBase
    {
        public GraficoContasAbaViewModel(IViewModelBase viewModel)
            : base("CONTAS", "Gráfico de contas", viewModel)
        {
        }
    }
}
