/*
 * Declares the tab for step 4, "Definição da atividade", around the given view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
namespace Otus.Modulo.GeradorArquivosSpedFiscal.ViewModels
{
    public class Passo4AbaViewModel : AbaAuxiliarViewModelBase
    {
        public Passo4AbaViewModel(IViewModelDtoBase viewModel)
            : base("4º PASSO", "Definição da atividade", viewModel)
        {

        }
    }
}
