/*
 * Converts iFood additional fees into DTOs carrying the fee value and the type read through
 * ObterTipo, one at a time or as a sequence whose elements each go through the single-fee
 * projection.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosIfood
{

    public static class PedidoIfoodCobrancaAdicionalProjection
    {
        public static PedidoIfoodCobrancaAdicionalDto ProjectedAsDto(this AdditionalFee additional)
        {
            return !additional.IsNull() ? new PedidoIfoodCobrancaAdicionalDto
            {
                Valor = additional.value,
                Tipo = additional.ObterTipo()
            } : new PedidoIfoodCobrancaAdicionalDtoNull();
        }

        public static IEnumerable<PedidoIfoodCobrancaAdicionalDto> ProjectedAsCollectionDto(
            this IEnumerable<AdditionalFee> additionals)
        {
            var additionaisIfood = additionals.ToListEmptyWhenNull();

            // A null or empty input gives an empty sequence, never null.
            if (!additionaisIfood.Any())
                return Enumerable.Empty<PedidoIfoodCobrancaAdicionalDto>();

            // Select is lazy, so each DTO is built when the result is enumerated, not when this
            // method returns.
            return additionaisIfood.Select(ProjectedAsDto);
        }
    }
}
