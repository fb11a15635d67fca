/*
 * Auxiliary tab labelled BANCO, "Dados do banco", wrapping the view model it is given.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Contas.ViewModels
{
    public class DadosBancoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public DadosBancoAbaViewModel(IViewModelDtoBase viewModel) : 
            base("BANCO", "Dados do banco", viewModel){}
    }
}
