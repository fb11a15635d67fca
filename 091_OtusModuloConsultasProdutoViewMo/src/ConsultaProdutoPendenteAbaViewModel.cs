/*
 * Passes the strings "PENDÊNCIAS" and "Produtos pendentes de análise", with the given view model,
 * to AbaAuxiliarViewModelBase and adds nothing else.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ConsultasProduto.ViewModels
{
    public class ConsultaProdutoPendenteAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ConsultaProdutoPendenteAbaViewModel(IViewModelDtoBase viewModel) : base("PENDÊNCIAS", "Produtos pendentes de análise", viewModel)
        {
        }
    }
}
