/*
 * Declares the tab for step 3, "Definição do perfil", around the given view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
namespace Otus.Modulo.GeradorArquivosSpedFiscal.ViewModels
{
    public class Passo3AbaViewModel : AbaAuxiliarViewModelBase
    {
        public Passo3AbaViewModel(IViewModelDtoBase viewModel)
            : base("3º PASSO", "Definição do perfil", viewModel)
        {

        }
    }
}
