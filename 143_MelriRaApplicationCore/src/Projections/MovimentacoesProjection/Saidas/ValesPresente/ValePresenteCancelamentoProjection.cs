/*
 * Projects a ValePresenteCancelamento into its DTO, or into a null-object DTO when the source is
 * null.
 */
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ValesPresente;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.ValesPresente
{
    public static class ValePresenteCancelamentoProjection
    {
        /// <summary>
        /// NomeUsuario is lowercased and then passed through PrimeiraLetraMaiuscula. A null name
        /// becomes an empty string, and so does a null Motivo.
        /// </summary>
        public static ValePresenteCancelamentoDto ProjectedAsDto(this ValePresenteCancelamento obj)
            => obj.IsNull()
            ? new ValePresenteCancelamentoDtoNull()
            : new ValePresenteCancelamentoDto
            {
                NomeUsuario = obj.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
                DataHora = obj.DataHora,
                Motivo = obj.Motivo.ToStringEmptyWhenNull()
            };
    }
}
