/*
 * Declares a tab that passes the captions "CONFIGURAÇÃO" and "Etiquetas ignoradas no início" and
 * the wrapped view model to AbaViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao
{
    public class EtiquetaImpressaoConfiguracaoAbaViewModel : AbaViewModelBase
    {
        public EtiquetaImpressaoConfiguracaoAbaViewModel(IViewModelBase viewModel) : base("CONFIGURAÇÃO", "Etiquetas ignoradas no início", viewModel)
        {
        }
    }
}
