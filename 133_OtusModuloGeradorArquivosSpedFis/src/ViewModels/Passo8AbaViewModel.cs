/*
 * Tab for the eighth wizard step, labelled "8º PASSO" with the title "Dados do IPI", that wraps
 * the given view model through the base class.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GeradorArquivosSpedFiscal.ViewModels
{
    public class Passo8AbaViewModel : AbaAuxiliarViewModelBase
    {
        #region CONSTRUTORES

        public Passo8AbaViewModel(IViewModelDtoBase viewModel) : base("8º PASSO", "Dados do IPI", viewModel)
        {
           
        }

        #endregion
    }
}
