using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class ManifestoEletronicoDocumentoFiscalAbaViewModel : AbaPrincipalViewModelBase
    {
        public ManifestoEletronicoDocumentoFiscalAbaViewModel(IViewModelPrincipal viewModel) : 
            base("MDF-e", "Dados gerais",  viewModel)
        { }
    }
}
