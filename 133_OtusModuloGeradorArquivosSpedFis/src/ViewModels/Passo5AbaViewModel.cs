/*
 * Describes the step 5 tab, titled "5º PASSO" with caption "Definição da modalidade", around the
 * given view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GeradorArquivosSpedFiscal.ViewModels
{
    public class Passo5AbaViewModel : AbaAuxiliarViewModelBase
    {
        public Passo5AbaViewModel(IViewModelDtoBase viewModel) : base("5º PASSO", "Definição da modalidade", viewModel)
        {}
    }
}
