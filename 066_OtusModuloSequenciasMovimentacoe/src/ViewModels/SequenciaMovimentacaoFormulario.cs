/*
 * Form entity around a SequenciaMovimentacaoDto. Its one tab shows that DTO's data through a
 * SequenciaMovimentacaoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.SequenciasMovimentacoes.ViewModels
{
    public class SequenciaMovimentacaoFormulario : FormularioEntity<SequenciaMovimentacaoDto>
    {
        public SequenciaMovimentacaoFormulario(SequenciaMovimentacaoDto dto)
            : base(dto)
        {
            // Dto is the property filled by the base constructor, which has already run by this
            // point.
            AdicionarProjetarAbas(new SequenciaMovimentacaoAbaViewModel(new SequenciaMovimentacaoViewModel(Dto)));
        }
    }
}
