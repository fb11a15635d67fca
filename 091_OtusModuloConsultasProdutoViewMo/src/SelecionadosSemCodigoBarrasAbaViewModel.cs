/*
 * Passes the strings "SELECIONADOS" and "Sem código de barras", with the given view model, to
 * AbaAuxiliarViewModelBase and adds nothing else.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ConsultasProduto.ViewModels
{
    public class SelecionadosSemCodigoBarrasAbaViewModel : AbaAuxiliarViewModelBase
    {
        public SelecionadosSemCodigoBarrasAbaViewModel(IViewModelDtoBase viewModel) : base("SELECIONADOS", "Sem código de barras", viewModel)
        {
        }
    }
}
