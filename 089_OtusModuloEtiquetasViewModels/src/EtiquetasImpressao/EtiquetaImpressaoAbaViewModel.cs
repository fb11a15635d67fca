/*
 * Declares a tab that passes the fixed captions "ETIQUETA" and "Seleção de filtros" and the
 * wrapped view model to AbaViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao
{
    public class EtiquetaImpressaoAbaViewModel : AbaViewModelBase
    {
        public EtiquetaImpressaoAbaViewModel(IViewModelBase viewModel) : base("ETIQUETA", "Seleção de filtros", viewModel)
        {
        }
    }
}
