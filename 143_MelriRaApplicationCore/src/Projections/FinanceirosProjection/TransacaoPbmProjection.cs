/*
 * Projects TransacaoPbm transactions and their ProdutoAutorizado items into DTOs. Each transaction
 * becomes a TransacaoPbmDto with its type, a text description of that type, its amounts and the
 * type and number of its fiscal document. The report variant also attaches the authorized products
 * as ItemTransacaoPbmDto items. The collection methods materialize their input and return an empty
 * sequence when it has no elements. Otherwise they map lazily with Select, and the single-item
 * methods have no null guard of their own.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Financeiros.TransacoesPbm;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Pbms;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection
{
    public static class TransacaoPbmProjection
    {
        public static TransacaoPbmDto ProjectedAsDto(this TransacaoPbm transacaoPbm)
        {
            var transacaoPbmDto = new TransacaoPbmDto
            {
                NumeroAutorizacao = transacaoPbm.NumeroAutorizacao.ToStringEmptyWhenNull(),
                CnpjConvenio = transacaoPbm.CnpjConvenio.ToStringEmptyWhenNull(),
                EmpresaReferencia = transacaoPbm.EmpresaReferencia.ToString(),
                TipoPbm = transacaoPbm.TipoPbm,
                ToText = HelperEnum.RetornarDescricao(transacaoPbm.TipoPbm),
                Nsu = transacaoPbm.Nsu.ToStringEmptyWhenNull(),
                ValorRepasse = transacaoPbm.ValorTotalRepasse,
                ValorTotal = transacaoPbm.ValorTotal,
                TipoMovimentacao = transacaoPbm.DocumentoFiscal.Tipo.ToStringEmptyWhenNull(),
                NumeroMovimentacao = transacaoPbm.DocumentoFiscal.Numero,
                Cancelado = transacaoPbm.Cancelado
            };
            // As in PlanoContaProjection, the DTO and the entity go through a further
            // ProjectedAsDto call. The cast throws if that call returns anything other than a
            // TransacaoPbmDto.
            return (TransacaoPbmDto)transacaoPbmDto.ProjectedAsDto(transacaoPbm);
        }

        public static IEnumerable<TransacaoPbmDto> ProjectedAsCollectionDto(this IEnumerable<TransacaoPbm> transcoesPbm)
        {
            var transcoesPbmMf = transcoesPbm.ToListEmptyWhenNull();
            return !transcoesPbmMf.Any()
                ? Enumerable.Empty<TransacaoPbmDto>()
                : transcoesPbmMf.Select(ProjectedAsDto);
        }

        public static TransacaoPbmDto ProjectedAsRelatorioDto(this TransacaoPbm transacaoPbm)
        {
            var transacaoPbmDto = ProjectedAsDto(transacaoPbm);
            // Overload resolution picks the ProdutoAutorizado collection overload from the
            // argument type. Itens is therefore a lazy sequence that projects the products each
            // time it is read.
            transacaoPbmDto.Itens = ProjectedAsCollectionDto(transacaoPbm.ProdutosAutorizados);
            return transacaoPbmDto;
        }

        public static IEnumerable<TransacaoPbmDto> ProjectedAsCollectionRelatorioDto(this IEnumerable<TransacaoPbm> transcoesPbm)
        {
            var transcoesPbmMf = transcoesPbm.ToListEmptyWhenNull();
            return !transcoesPbmMf.Any()
                ? Enumerable.Empty<TransacaoPbmDto>()
                : transcoesPbmMf.Select(ProjectedAsRelatorioDto);
        }

        public static ItemTransacaoPbmDto ProjectedAsDto(this ProdutoAutorizado produtoAutorizado)
        {
            // Totals and repasse values are copied from the product as they are, not recalculated
            // from quantity, unit price or discount.
            var dto = new ItemTransacaoPbmDto
            {
                CodigoBarras = produtoAutorizado.CodigoBarras.ToStringEmptyWhenNull(),
                Descricao = produtoAutorizado.Descricao.ToStringEmptyWhenNull(),
                Desconto = produtoAutorizado.Desconto,
                Quantidade = produtoAutorizado.Quantidade,
                PrecoUnitario = produtoAutorizado.PrecoUnitario,
                Repasse = produtoAutorizado.Repasse,
                Total = produtoAutorizado.Total,
                TotalRepasse = produtoAutorizado.TotalRepasse,
                PrecoFarmacia = produtoAutorizado.PrecoFarmacia
            };
            return dto;
        }

        public static IEnumerable<ItemTransacaoPbmDto> ProjectedAsCollectionDto(this IEnumerable<ProdutoAutorizado> produtosAutorizados)
        {
            var itemTransacaoPbmDtOs = produtosAutorizados.ToListEmptyWhenNull();
            return !itemTransacaoPbmDtOs.Any()
                ? Enumerable.Empty<ItemTransacaoPbmDto>()
                : itemTransacaoPbmDtOs.Select(ProjectedAsDto);
        }
    }
}
