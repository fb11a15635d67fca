/*
 * Passes the strings "SELECIONADOS" and "Com código de barras", with the given view model, to
 * AbaAuxiliarViewModelBase and adds nothing else.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ConsultasProduto.ViewModels
{
    public class SelecionadosComCodigoBarrasAbaViewModel : AbaAuxiliarViewModelBase
    {
        public SelecionadosComCodigoBarrasAbaViewModel(IViewModelDtoBase viewModel) : base("SELECIONADOS", "Com código de barras", viewModel)
        {
        }
    }
}
