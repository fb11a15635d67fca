/*
 * An auxiliary tab view model for printed documents, adding no behavior beyond fixed labels.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Animais.ViewModels
{
    public class ImpressoAbaViewModel : AbaAuxiliarViewModelBase
    {
        /// <summary>
        /// Passes both labels and the given view model unchanged to the base.
        /// </summary>
        public ImpressoAbaViewModel(IViewModelDtoBase viewModel) : base("Impressos", "Atestado de trânsito e vacinação", viewModel)
        {
        }
    }
}
