/*
 * Provides the tab that hosts the payments-and-receipts charts, passing a fixed title, a
 * description and the wrapped view model to AbaViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosPagamentosRecebimentos
{
    public class GraficosPagamentosRecebimentosAbaViewModel : AbaViewModelBase
    {
        public GraficosPagamentosRecebimentosAbaViewModel(IViewModelBase viewModel)
            : base("PAGAR E RECEBER", "Gráficos de pagamentos e recebimentos", viewModel)
        {
        }
    }
}
