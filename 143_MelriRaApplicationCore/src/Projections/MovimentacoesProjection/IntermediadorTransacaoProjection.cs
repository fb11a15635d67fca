/*
 * Converts a transaction intermediary between entity and DTO in both directions. A null entity
 * becomes an IntermediadorTransacaoDtoNull instance instead of null, and Morfar turns that same
 * marker type back into null, so the two methods round-trip the absent case.
 */
#region Usings

using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Helper;

#endregion

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static class IntermediadorTransacaoProjection
    {
        public static IntermediadorTransacaoDto ProjectedAsDto(this IntermediadorTransacao obj)
        {
            return obj != null
                ? new IntermediadorTransacaoDto
                {
                    Cnpj = obj.Cnpj.RemoveCaracteresAlfanumerico().ToStringEmptyWhenNull(),
                    Identificador = obj.Identificador.ToStringEmptyWhenNull()
                }
                : new IntermediadorTransacaoDtoNull();
        }

        public static IntermediadorTransacao Morfar(this IntermediadorTransacaoDto dto)
        {
            if(!dto.Is<IntermediadorTransacaoDtoNull>())
            {
                // Cnpj goes through RemoveCaracteresAlfanumerico again, and an empty Identificador
                // becomes null, reversing the empty-string default set in ProjectedAsDto.
                return IntermediadorTransacao.Criar()
                    .ComCnpj(dto.Cnpj.RemoveCaracteresAlfanumerico())
                    .ComIdentificador(dto.Identificador.IsEmptyUseNull());
            }

            return null;
        }
    }
}
