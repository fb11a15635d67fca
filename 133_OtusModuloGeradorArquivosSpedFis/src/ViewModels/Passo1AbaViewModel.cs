/*
 * Tab view model for the first wizard step; the form creates it around a Passo1ViewModel that
 * shares the form's Dto.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GeradorArquivosSpedFiscal.ViewModels
{
    public class Passo1AbaViewModel : AbaPrincipalViewModelBase
    {
        public Passo1AbaViewModel(IViewModelPrincipal viewModel) : base("1º PASSO", "Período e contabilista", viewModel)
        {
        }
    }
}
