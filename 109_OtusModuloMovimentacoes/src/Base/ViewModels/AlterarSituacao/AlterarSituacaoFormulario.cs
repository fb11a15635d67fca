/*
 * Wraps a MovimentacaoDto as the status-change form and gives it one tab, which edits that same
 * DTO through a new AlterarSituacaoViewModel.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.AlterarSituacao
{
    public class AlterarSituacaoFormulario : FormularioEntity<MovimentacaoDto>
    {
        public AlterarSituacaoFormulario(MovimentacaoDto dto)
            : base(dto)
        {
            AdicionarProjetarAbas(new AlterarSituacaoAbaViewModel(new AlterarSituacaoViewModel(Dto)));
        }
    }
}
