/*
 * Null-object payment subtype that adds nothing to PagamentoGestaoEmpresarialDto.
 */
using NullGuard;

namespace MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos
{
    [NullGuard(ValidationFlags.Arguments)]
    public class PagamentoGestaoEmpresarialDtoNull : PagamentoGestaoEmpresarialDto
    {
    }
}
