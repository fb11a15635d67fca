/*
 * Form for a substitution cancellation request that registers one tab: a
 * CancelamentoSubstituicaoAbaViewModel over a new CancelamentoSubstituicaoViewModel built from the
 * form's Dto.
 */
#region

using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

#endregion

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.CancelamentosSubstituicao
{
    public class CancelamentoSubstituicaoFormulario : FormularioEntity<CancelamentoPorSubstituicaoDto>
    {
        public CancelamentoSubstituicaoFormulario(CancelamentoPorSubstituicaoDto dto) : base(dto)
        {
            AdicionarProjetarAbas(
                new CancelamentoSubstituicaoAbaViewModel(new CancelamentoSubstituicaoViewModel(Dto)));
        }
    }
}
