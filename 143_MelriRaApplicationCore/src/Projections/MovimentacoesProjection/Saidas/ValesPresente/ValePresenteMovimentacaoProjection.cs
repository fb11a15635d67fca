/*
 * Projects a ValePresenteMovimentacao into its DTO, or into a null-object DTO when the source is
 * null.
 */
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ValesPresente;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.ValesPresente
{
    public static class ValePresenteMovimentacaoProjection
    {
        /// <summary>
        /// MovimentacaoReferencia goes through ToStringEmptyWhenDefault and MovimentacaoToText
        /// through ToStringEmptyWhenNull, so both DTO fields are strings.
        /// </summary>
        public static ValePresenteMovimentacaoDto ProjectedAsDto(this ValePresenteMovimentacao obj)
              => obj.IsNull()
            ? new ValePresenteMovimentacaoDtoNull()
            : new ValePresenteMovimentacaoDto
            {
                MovimentacaoReferencia = obj.MovimentacaoReferencia.ToStringEmptyWhenDefault(),
                MovimentacaoToText = obj.MovimentacaoToText.ToStringEmptyWhenNull()
            };
    }
}
