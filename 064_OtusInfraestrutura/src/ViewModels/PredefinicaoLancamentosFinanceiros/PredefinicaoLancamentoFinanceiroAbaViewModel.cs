/*
 * Main tab for financial entry predefinitions. It hands AbaPrincipalViewModelBase a fixed title, a
 * subtitle and the wrapped principal view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.PredefinicaoLancamentosFinanceiros
{
    class PredefinicaoLancamentoFinanceiroAbaViewModel : AbaPrincipalViewModelBase
    {
        public PredefinicaoLancamentoFinanceiroAbaViewModel(IViewModelPrincipal viewModel) : base("PREDEFINIÇÕES", "Modelos pré-determinados", viewModel)
        {
        }
    }
}
