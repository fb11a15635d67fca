/*
 * Presents a ComissaoViewModel as a tab, passing a group caption and a title to the shared tab
 * base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.RenegociacaoECobrancas.ViewModels
{
    public class ComissaoAbaViewModel : AbaViewModelBase
    {
        public ComissaoAbaViewModel(ComissaoViewModel viewModel)
            : base("COMISSÃO", "Comissões renegociadas", viewModel)
        {

        }
    }
}
