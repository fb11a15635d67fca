/*
 * Declares the auxiliary tab for selected products, passing the fixed strings "SELECIONADOS" and
 * "Prontos para saneamento" plus the wrapped view model to the base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ConsultasProdutoIMendes.ViewModels
{
    public class SelecionadosAbaViewModel : AbaAuxiliarViewModelBase
    {
        public SelecionadosAbaViewModel(IViewModelDtoBase viewModel)
            : base("SELECIONADOS", "Prontos para saneamento", viewModel)
        {
        }
    }
}
