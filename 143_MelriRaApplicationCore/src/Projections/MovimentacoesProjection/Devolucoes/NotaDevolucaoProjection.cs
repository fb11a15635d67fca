/*
 * Maps a devolution note to NotaDevolucaoDto, or to a NotaDevolucaoDtoNull when the note is
 * missing.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Devolucoes
{
    public static class NotaDevolucaoProjection
    {
        public static NotaDevolucaoDto ProjectedAsDto(this NotaDevolucao notaDevolucao)
        {
            // Data is not a stored field; it is read from the CreationTime of the
            // MovimentacaoReferencia value.
            if (!notaDevolucao.IsNull()) return new NotaDevolucaoDto
            {
                NomeUsuario = notaDevolucao.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
                MovimentacaoReferencia = notaDevolucao.MovimentacaoReferencia.ToStringEmptyWhenDefault(),
                Data = notaDevolucao.MovimentacaoReferencia.CreationTime
            };
            return new NotaDevolucaoDtoNull();
        }
    }
}
