/*
 * Tab view model that passes the fixed captions "Produto predominante" and "Dados gerais" and the
 * wrapped view model to its base, and adds nothing else.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class ProdutoPredominanteAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ProdutoPredominanteAbaViewModel(IViewModelDtoBase viewModel)
            : base("Produto predominante", "Dados gerais", viewModel)
        {

        }
    }
}
