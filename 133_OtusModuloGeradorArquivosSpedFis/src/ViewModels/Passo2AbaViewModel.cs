/*
 * Declares the tab for step 2, "Finalidade do arquivo", around the given view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;


namespace Otus.Modulo.GeradorArquivosSpedFiscal.ViewModels
{
    public class Passo2AbaViewModel :AbaAuxiliarViewModelBase
    {
        public Passo2AbaViewModel(IViewModelDtoBase viewModel)
            :base("2º PASSO", "Finalidade do arquivo", viewModel)
        {
        
        }

    }
}
