/*
 * Describes the step 6 tab, titled "6º PASSO" with caption "Definição dos blocos", around the
 * given view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GeradorArquivosSpedFiscal.ViewModels
{
    public class Passo6AbaViewModel : AbaAuxiliarViewModelBase
    {
        public Passo6AbaViewModel(IViewModelDtoBase viewModel) : base("6º PASSO", "Definição dos blocos", viewModel)
        {}
    }
}
