/*
 * Helpers for a movement report. One picks a cost price for a product or service from a numeric
 * cost-type setting. Two others filter a movement's non-cancelled items by a category code using
 * the same code table. ObterItensMovimentadosPorOrigem works on the projected DTO items, and
 * ObterItens works on the domain items narrowed by interface type.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
     public partial class MovimentacaoRelatorioAppService : IMovimentacaoRelatorioAppService
    {

        /// <summary>
        /// Returns 0 when produtoServico or its Preco is null. Otherwise tipoPrecoCusto is cast to
        /// TipoPrecoCustoRelatorio, and any value not matched below falls to default, giving
        /// ValorCusto.
        /// </summary>
        private static decimal ObterPrecoCusto(int tipoPrecoCusto, ProdutoServicoEmpresa produtoServico)
        {
            if (produtoServico?.Preco == null)
                return 0;

            switch ((TipoPrecoCustoRelatorio)tipoPrecoCusto)
            {
                case TipoPrecoCustoRelatorio.Produto:
                    return produtoServico.ValorCusto;
                case TipoPrecoCustoRelatorio.MCPM:
                    // If the ProdutoEmpresa conversion, its Estoque or the average cost comes out
                    // null, the product's own ValorCusto is used instead.
                    return produtoServico.To<ProdutoEmpresa>()?.Estoque?.ValorCustoMedio ?? produtoServico.ValorCusto;
                case TipoPrecoCustoRelatorio.UPCM:
                    // Same fallback as above, but it prefers the last purchase price.
                    return produtoServico.To<ProdutoEmpresa>()?.Estoque?.PrecoUltimaCompra ?? produtoServico.ValorCusto;
                default:
                    return produtoServico.ValorCusto;
            }
        }

        /// <summary>
        /// The whole movement is projected to a DTO on every call. The result is a lazy Where, so
        /// the filter only runs when the caller enumerates it.
        /// </summary>
        private IEnumerable<ItemDto> ObterItensMovimentadosPorOrigem(CodigoDescricaoDto tribuCodigoDescricaoDto, Movimentacao movimentacao)
        {
            var movimentacaoDto = MovimentacaoProjection.ProjectedAsDto(movimentacao);

            // Codes 02–05 and 07 keep an item only if its situation code is in the listed set and
            // both MovimentaEstoque and MovimentaFinanceiro are true. For example, under code 04
            // an item with situation 41 and both flags set is kept, but the same item with
            // MovimentaFinanceiro false is dropped.
            switch (tribuCodigoDescricaoDto.Codigo)
            {
                case 02:
                    return movimentacaoDto.Itens.Where(x => !x.Cancelado && x.Percentual.SituacaoTributaria.Codigo.In(0, 20, 50, 51, 101, 102) && x.OperacaoFiscal.MovimentaEstoque && x.OperacaoFiscal.MovimentaFinanceiro);
                case 03:
                    return movimentacaoDto.Itens.Where(x => !x.Cancelado && x.Percentual.SituacaoTributaria.Codigo.In(40, 300, 103) && x.OperacaoFiscal.MovimentaEstoque && x.OperacaoFiscal.MovimentaFinanceiro);
                case 04:
                    return movimentacaoDto.Itens.Where(x => !x.Cancelado && x.Percentual.SituacaoTributaria.Codigo.In(41, 400) && x.OperacaoFiscal.MovimentaEstoque && x.OperacaoFiscal.MovimentaFinanceiro);
                case 05:
                    return movimentacaoDto.Itens.Where(x => !x.Cancelado && x.Percentual.SituacaoTributaria.Codigo.In(10, 30, 60, 70, 201, 202, 203, 500) && x.OperacaoFiscal.MovimentaEstoque && x.OperacaoFiscal.MovimentaFinanceiro);
                case 06:
                    // Code 06 skips the situation check and keeps any non-cancelled item with both
                    // flags, whatever its kind.
                    return movimentacaoDto.Itens.Where(x => !x.Cancelado && x.OperacaoFiscal.MovimentaEstoque && x.OperacaoFiscal.MovimentaFinanceiro);
                case 07:
                    return movimentacaoDto.Itens.Where(x => !x.Cancelado && x.Percentual.SituacaoTributaria.Codigo.In(90, 900) && x.OperacaoFiscal.MovimentaEstoque && x.OperacaoFiscal.MovimentaFinanceiro);
                // Any unlisted code ignores the flags and keeps every non-cancelled item.
                default: // Todos
                    return movimentacaoDto.Itens.Where(x => !x.Cancelado);
            }
        }


        /// <summary>
        /// Uses the same code table on domain items. OfType drops items that are not of the
        /// requested interface before the predicate runs, so codes that check the situation code
        /// only see product items.
        /// </summary>
        private IEnumerable<IItem> ObterItens(CodigoDescricaoDto tribuCodigoDescricaoDto, Movimentacao movimentacao)
        {
            switch (tribuCodigoDescricaoDto.Codigo)
            {
                case 02:
                    return movimentacao.Itens.OfType<IItemDocumentoAuxiliarProduto>().Where(x => !x.Cancelado && x.Percentual.SituacaoTributaria.Codigo.In(0, 20, 50, 51, 101, 102) && x.OperacaoFiscal.MovimentaEstoque && x.OperacaoFiscal.MovimentaFinanceiro);
                case 03:
                    return movimentacao.Itens.OfType<IItemDocumentoAuxiliarProduto>().Where(x => !x.Cancelado && x.Percentual.SituacaoTributaria.Codigo.In(40, 300, 103) && x.OperacaoFiscal.MovimentaEstoque && x.OperacaoFiscal.MovimentaFinanceiro);
                case 04:
                    return movimentacao.Itens.OfType<IItemDocumentoAuxiliarProduto>().Where(x => !x.Cancelado && x.Percentual.SituacaoTributaria.Codigo.In(41, 400) && x.OperacaoFiscal.MovimentaEstoque && x.OperacaoFiscal.MovimentaFinanceiro);
                case 05:
                    return movimentacao.Itens.OfType<IItemDocumentoAuxiliarProduto>().Where(x => !x.Cancelado && x.Percentual.SituacaoTributaria.Codigo.In(10, 30, 60, 70, 201, 202, 203, 500) && x.OperacaoFiscal.MovimentaEstoque && x.OperacaoFiscal.MovimentaFinanceiro);
                case 06:
                    // Unlike the DTO version, code 06 here keeps only service items.
                    return movimentacao.Itens.OfType<IItemDocumentoAuxiliarServico>().Where(x => !x.Cancelado && x.OperacaoFiscal.MovimentaEstoque && x.OperacaoFiscal.MovimentaFinanceiro);
                case 07:
                    return movimentacao.Itens.OfType<IItemDocumentoAuxiliarProduto>().Where(x => !x.Cancelado && x.Percentual.SituacaoTributaria.Codigo.In(90, 900) && x.OperacaoFiscal.MovimentaEstoque && x.OperacaoFiscal.MovimentaFinanceiro);
                default: // Todos
                    // The default neither narrows by type nor checks flags, so all non-cancelled
                    // items of any kind are returned.
                    return movimentacao.Itens.Where(x => !x.Cancelado);
            }
        }

    }
}
