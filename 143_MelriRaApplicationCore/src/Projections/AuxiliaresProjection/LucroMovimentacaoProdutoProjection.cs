/*
 * Copies LucroMovimentacaoProduto rows into LucroMovimentacaoProdutoDto objects, either one at a
 * time or as a sequence. A null input is replaced by the LucroMovimentacaoProdutoDtoNull object
 * rather than returned as null.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class LucroMovimentacaoProdutoProjection
    {
        public static LucroMovimentacaoProdutoDto ProjectedAsDto(this LucroMovimentacaoProduto lucroMovimentacaoProduto)
        {
            if (lucroMovimentacaoProduto is null)
            {
                return new LucroMovimentacaoProdutoDtoNull();
            }

            // Each of the ten values is copied as stored. Nothing here recomputes totals, averages
            // or Lucro from the quantities and prices.
            return new LucroMovimentacaoProdutoDto
            {
                CodigoInterno = lucroMovimentacaoProduto.CodigoInterno,
                Descricao = lucroMovimentacaoProduto.Descricao,
                QuantidadeEntrada = lucroMovimentacaoProduto.QuantidadeEntrada,
                PrecoCustoMedio = lucroMovimentacaoProduto.PrecoCustoMedio,
                CustoTotal = lucroMovimentacaoProduto.CustoTotal,
                QuantidadeSaida = lucroMovimentacaoProduto.QuantidadeSaida,
                PrecoVendaMedio = lucroMovimentacaoProduto.PrecoVendaMedio,
                VendaTotal = lucroMovimentacaoProduto.VendaTotal,
                EstoqueFinal = lucroMovimentacaoProduto.EstoqueFinal,
                Lucro = lucroMovimentacaoProduto.Lucro,
            };
        }

        public static IEnumerable<LucroMovimentacaoProdutoDto> ProjectedAsCollectionDto(this IEnumerable<LucroMovimentacaoProduto> lucrosMovimentacaoProduto)
        {
            var lucrosMovimentacaoProdutoList = lucrosMovimentacaoProduto.ToListEmptyWhenNull();
            if (!lucrosMovimentacaoProdutoList.Any())
            {
                // The empty sequence is typed as the DtoNull subclass. IEnumerable<T> covariance
                // lets it stand in for IEnumerable<LucroMovimentacaoProdutoDto>.
                return Enumerable.Empty<LucroMovimentacaoProdutoDtoNull>();
            }

            // Null elements pass through ProjectedAsDto and come out as DtoNull objects. The
            // Select is deferred, so projection reruns on every enumeration.
            return lucrosMovimentacaoProdutoList.Select(p => p.ProjectedAsDto());
        }
    }
}
