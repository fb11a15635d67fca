/*
 * Auxiliary tab that shows the given view model under the title "Vacinas" with its subtitle, all
 * behaviour coming from AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Animais.ViewModels
{
    public class VacinacaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public VacinacaoAbaViewModel(IViewModelDtoBase viewModel)
            : base("Vacinas", "Inclusão, exclusão, edição...", viewModel)
        {
        }
    }
}
