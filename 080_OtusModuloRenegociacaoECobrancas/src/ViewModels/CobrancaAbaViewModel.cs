/*
 * Presents a CobrancaViewModel as a tab, passing a group caption and a title to the shared tab
 * base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.RenegociacaoECobrancas.ViewModels
{
    public class CobrancaAbaViewModel : AbaViewModelBase
    {
        public CobrancaAbaViewModel(CobrancaViewModel viewModel)
            : base("NOTIFICAÇÕES", "Cobrança/Aviso de vencimento", viewModel)
        {

        }
    }
}
