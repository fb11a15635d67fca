/*
 * Maps returned-DAV history records between domain and DTO form in both directions. Projecting to
 * a DTO also projects the nested returned items through the item projections. The reverse Morfar
 * path rebuilds each record with HistoricoDavDevolvidoFactory and feeds the DTO's items through
 * the item MorfarCollection. Going out, null single inputs become Null-object DTOs; coming back,
 * those Null-object DTOs become null entities.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Devolucoes
{
    public static class HistoricoDavDevolvidoProjection
    {
        public static HistoricoDavDevolvidoDto ProjectedAsDto(this HistoricoDavDevolvido ajuste)
        {
            // If ItensDevolvidosDav is null, the items fall back to an empty sequence typed as the
            // item Null DTO, which is still assignable as item DTOs.
            if (!ajuste.IsNull())
                return new HistoricoDavDevolvidoDto
                {
                    NomeUsuario = ajuste.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
                    Data = ajuste.DataHora,
                    MovimentacoesReferencia = ajuste.MovimentacoesReferencia.ToListEmptyWhenNull(),
                    ItensDevolvidos = ajuste.ItensDevolvidosDav?.ProjectedAsCollectionDto() ?? Enumerable.Empty<ItemDevolucaoDavDtoNull>()
                };

            return new HistoricoDavDevolvidoDtoNull();
        }

        public static IEnumerable<HistoricoDavDevolvidoDto> ProjectedAsCollectionDto(this IEnumerable<HistoricoDavDevolvido> historicos)
        {
            var resultado = historicos
                .ToListEmptyWhenNull();

            // Select is deferred, so each enumeration of the returned sequence projects the
            // records again.
            if (resultado.Any())
                return resultado.Select(ProjectedAsDto);

            return new List<HistoricoDavDevolvidoDtoNull>();
        }

        public static HistoricoDavDevolvido Morfar(this HistoricoDavDevolvidoDto historico)
        {
            if (historico.Is<HistoricoDavDevolvidoDtoNull>())
                return null;

            // Only the user name, the date and the items are handed to the factory, and
            // MovimentacoesReferencia from the DTO is not read here.
            return FluentFactory<HistoricoDavDevolvidoFactory>.Init()
                    .SetarNomeUsuario(historico.NomeUsuario)
                    .SetarDataHora(historico.Data)
                    .SetarItensDevolvidos(historico.ItensDevolvidos.MorfarCollection())
                    .Criar();
        }

        public static IEnumerable<HistoricoDavDevolvido> MorfarCollection(this IEnumerable<HistoricoDavDevolvidoDto> historicos)
        {
            var resultado = historicos
                .ToListEmptyWhenNull();

            if (!resultado.Any())
                return Enumerable.Empty<HistoricoDavDevolvido>();

            // Null-object DTOs map to null, so the resulting sequence can contain null entries.
            return resultado.Select(Morfar);
        }
    }
}
