/*
 * An auxiliary tab view model for hospitalization history, adding no behavior beyond fixed labels.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Animais.ViewModels
{
    public class InternacaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        /// <summary>
        /// Passes both labels and the given view model unchanged to the base.
        /// </summary>
        public InternacaoAbaViewModel(IViewModelDtoBase viewModel) : base("Internações", "Histórico de internações", viewModel)
        {
        }
    }
}
