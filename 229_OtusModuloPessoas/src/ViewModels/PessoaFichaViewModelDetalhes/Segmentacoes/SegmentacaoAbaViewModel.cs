/*
 * Defines the segmentation tab of the person form by passing a fixed title, a fixed subtitle and
 * the wrapped view model to the shared auxiliary-tab base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Segmentacoes
{
    public class SegmentacaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public SegmentacaoAbaViewModel(IViewModelDtoBase viewModel) :
            base("SEGMENTAÇÃO", "Tipo e data de segmentação", viewModel)
        {
        }
    }
}
