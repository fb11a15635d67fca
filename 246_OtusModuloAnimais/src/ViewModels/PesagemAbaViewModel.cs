/*
 * Auxiliary tab that shows the given view model under the title "Pesagens" with its subtitle, all
 * behaviour coming from AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Animais.ViewModels
{
    public class PesagemAbaViewModel : AbaAuxiliarViewModelBase
    {
        public PesagemAbaViewModel(IViewModelDtoBase viewModel)
            : base("Pesagens", "Inclusão, exclusão, edição...", viewModel)
        {
        }
    }
}
