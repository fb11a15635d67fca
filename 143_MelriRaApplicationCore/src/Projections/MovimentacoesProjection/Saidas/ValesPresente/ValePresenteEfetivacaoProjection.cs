/*
 * Projects a ValePresenteEfetivacao into its DTO, or into a null-object DTO when the source is
 * null.
 */
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ValesPresente;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.ValesPresente
{
    public static class ValePresenteEfetivacaoProjection
    {
        /// <summary>
        /// Only DataHora and the user name are copied. The name is lowercased, passed through
        /// PrimeiraLetraMaiuscula and stored in NomUsuario; a null name becomes an empty string.
        /// </summary>
        public static ValePresenteEfetivacaoDto ProjectedAsDto(this ValePresenteEfetivacao obj)
              => obj.IsNull()
            ? new ValePresenteEfetivacaoDtoNull()
            : new ValePresenteEfetivacaoDto
            {
                DataHora = obj.DataHora,
                NomUsuario = obj.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty
            };
    }
}
