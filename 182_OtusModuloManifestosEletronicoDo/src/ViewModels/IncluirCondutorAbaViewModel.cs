/*
 * Tab that hosts a driver-inclusion view model, with the caption "Incluir condutor" and the
 * subtitle "Nome e documento".
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class IncluirCondutorAbaViewModel : AbaPrincipalViewModelBase
    {
        public IncluirCondutorAbaViewModel(IViewModelPrincipal viewModel) 
            : base("Incluir condutor", "Nome e documento", viewModel)
        {
        }
    }
}
