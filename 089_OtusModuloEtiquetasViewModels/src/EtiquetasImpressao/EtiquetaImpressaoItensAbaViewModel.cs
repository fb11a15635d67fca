/*
 * Tab that wraps the given view model, labelled with the fixed strings "ITENS" and "Itens da
 * etiqueta".
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao
{
    public class EtiquetaImpressaoItensAbaViewModel : AbaViewModelBase
    {
        public EtiquetaImpressaoItensAbaViewModel(IViewModelBase viewModel) : base("ITENS", "Itens da etiqueta", viewModel)
        {
        }
    }
}
