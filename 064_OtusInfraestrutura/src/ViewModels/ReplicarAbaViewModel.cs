/*
 * Wraps a ReplicarViewModel as a tab, passing the tab's title and subtitle text to the
 * AbaViewModelBase constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Infraestrutura.ViewModels
{
    public class ReplicarAbaViewModel : AbaViewModelBase
    {
        public ReplicarAbaViewModel(ReplicarViewModel viewModel) : base("REPLICAR PARCELAS", "Impressão de boletos...", viewModel)
        {
        
        }
    }
}
