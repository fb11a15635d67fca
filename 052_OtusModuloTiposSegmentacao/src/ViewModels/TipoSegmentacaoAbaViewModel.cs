/*
 * Main tab for a segmentation type: it passes two fixed captions and the wrapped view model to the
 * base tab.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TiposSegmentacao.ViewModels
{
    public class TipoSegmentacaoAbaViewModel : AbaPrincipalViewModelBase
    {
        public TipoSegmentacaoAbaViewModel(IViewModelPrincipal viewModel)
            : base("TIPO DE SEGMENTAÇÃO", "Dados principais", viewModel)
        {
        }
    }
}
