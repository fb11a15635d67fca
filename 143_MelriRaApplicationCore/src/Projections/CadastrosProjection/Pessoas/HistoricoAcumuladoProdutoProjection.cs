/*
 * Projects stock-history records into DTOs, for mixed product/service entries and for product-only
 * entries. Both public methods return an empty sequence when the source is null or empty;
 * otherwise they map each record lazily. The product projection fills its own fields first. It
 * then hands that same DTO instance to the shared helper, which fills the fields common to both
 * record kinds.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class HistoricoAcumuladoProdutoProjection
    {
        public static IEnumerable<HistoricoAcumuladoProdutoServicoDto> ProjectedAsCollectionAcumuladoProdutoServicoDto(this IEnumerable<HistoricoAcumuladoProdutoServico> historicosAcumuladoProdutoServico)
        {
            // ToListEmptyWhenNull is used only for the emptiness test. The Select then runs over
            // the original sequence, so that sequence is read again. The mapping also repeats each
            // time the result is enumerated.
            return historicosAcumuladoProdutoServico.ToListEmptyWhenNull().Any()
                        ? historicosAcumuladoProdutoServico.Select(x => x.ProjectedAsHistoricoAcumuladoProdutoServicoDto())
                        : Enumerable.Empty<HistoricoAcumuladoProdutoServicoDto>();
        }

        public static IEnumerable<HistoricoAcumuladoProdutoDto> ProjectedAsCollectionAcumuladoProdutoDto(this IEnumerable<HistoricoEstoqueAcumuladoProduto> historicosAcumuladoProduto)
        {
            return historicosAcumuladoProduto.ToListEmptyWhenNull().Any()
                ? historicosAcumuladoProduto.Select(x => x.ProjectedAsHistoricoAcumuladoProdutoDto())
                : Enumerable.Empty<HistoricoAcumuladoProdutoDto>();
        }

        private static HistoricoAcumuladoProdutoDto ProjectedAsHistoricoAcumuladoProdutoDto(this HistoricoEstoqueAcumuladoProduto historicoEstoqueAcumuladoProduto)
        {
            HistoricoAcumuladoProdutoDto dto = new HistoricoAcumuladoProdutoDto
            {
                CodigoBarras = historicoEstoqueAcumuladoProduto.CodigoBarras.ToStringEmptyWhenNull(),
                PrecoUnitario = historicoEstoqueAcumuladoProduto.PrecoUnitario
            };

            // The helper fills and returns the instance it was given. So the as cast gets back
            // this same HistoricoAcumuladoProdutoDto, with both its product fields and the common
            // fields set.
            return historicoEstoqueAcumuladoProduto.ProjectedAsHistoricoAcumuladoProdutoServicoDto(dto) as HistoricoAcumuladoProdutoDto;
        }

        private static HistoricoAcumuladoProdutoServicoDto ProjectedAsHistoricoAcumuladoProdutoServicoDto(this HistoricoAcumuladoProdutoServico historicoEstoqueAcumuladoProduto, HistoricoAcumuladoProdutoServicoDto dto = null)
        {
            // With no DTO supplied, a plain HistoricoAcumuladoProdutoServicoDto is created. With
            // one supplied, the subclass fields already set on it are kept and only the common
            // fields are written.
            dto = dto ?? new HistoricoAcumuladoProdutoServicoDto();
            dto.TipoMovimentacao = historicoEstoqueAcumuladoProduto.TipoMovimentacao;
            dto.CodigoInterno = historicoEstoqueAcumuladoProduto.CodigoInterno.ToStringEmptyWhenNull();
            dto.DataUltimaMovimentacao = historicoEstoqueAcumuladoProduto.DataUltimaMovimentacao;
            // In this custom format, the slash and the colon become the current culture's date and
            // time separators. The result is day/month/year with 24-hour time and no seconds.
            dto.DataUltimaMovimentacaoToText = historicoEstoqueAcumuladoProduto.DataUltimaMovimentacao.ToString("dd/MM/yyyy HH:mm");
            dto.Descricao = historicoEstoqueAcumuladoProduto.Descricao.ToStringEmptyWhenNull();
            dto.Quantidade = historicoEstoqueAcumuladoProduto.Quantidade;
            dto.Total = historicoEstoqueAcumuladoProduto.Total;
            dto.UnidadeMedida = historicoEstoqueAcumuladoProduto.UnidadeMedida.ToStringEmptyWhenNull();
            dto.TabelaPreco = historicoEstoqueAcumuladoProduto.TabelaPreco.ToStringEmptyWhenNull();
            return dto;
        }
    }
}
