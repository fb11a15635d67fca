/*
 * Projects a ValePresenteQuitacao into its DTO, or into a null-object DTO when the source is null.
 */
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ValesPresente;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.ValesPresente
{
    public static class ValePresenteQuitacaoProjection
    {
        /// <summary>
        /// ParcelaReferencia is stringified with ToStringEmptyWhenDefault, and DocumentoToText with
        /// ToStringEmptyWhenNull.
        /// </summary>
        public static ValePresenteQuitacaoDto ProjectedAsDto(this ValePresenteQuitacao obj)
              => obj.IsNull()
            ? new ValePresenteQuitacaoDtoNull()
            : new ValePresenteQuitacaoDto
            {
                ParcelaReferencia = obj.ParcelaReferencia.ToStringEmptyWhenDefault(),
                DocumentoToText = obj.DocumentoToText.ToStringEmptyWhenNull()
            };
    }
}
