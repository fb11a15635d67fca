/*
 * Turns movement items into report rows. An optional seller reference filters the items first.
 * Each item is then matched to its company-specific product record, which supplies the current
 * sale price and a cost picked by the report's cost type. Fields from the narrower item interfaces
 * are then copied in. The collection method calls the single-item projector for each item, and
 * that projector calls ObterPrecoCusto for the cost.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Devolucoes;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesEntrega;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static partial class MovimentacaoProjection
    {
        private static IEnumerable<ItemRelatorioBaseDto> ProjectedAsCollectionItemRelatorioBaseDto(this IEnumerable<IItem> itens, string vendedorReferencia, IEnumerable<ProdutoServicoEmpresa> produtosServicos, Int32 tipoPrecoCusto)
        {
            var itensList = itens.ToListEmptyWhenNull();

            // A null or empty seller reference means no filtering, so every item becomes a row.
            if (string.IsNullOrEmpty(vendedorReferencia))
            {
                // Select is deferred, so the projection runs whenever the returned sequence is
                // enumerated, not here.
                return itensList
                    .Select(x =>
                    {
                        return ProjectedAsItemRelatorioBaseDto(x, produtosServicos, tipoPrecoCusto);
                    });
            }

            var itensListTemp = new List<IItem>();
            // AddRange runs the filter at once. The reference is parsed as a MongoDB ObjectId
            // inside the lambda, once per item, so an invalid string throws during this call.
            // Items whose VendedorReferencia differs are dropped.
            itensListTemp.AddRange(itensList.Where(a => a.VendedorReferencia.Equals(MongoDB.Bson.ObjectId.Parse(vendedorReferencia))));

            return itensListTemp
                .Select(x =>
                {
                    return ProjectedAsItemRelatorioBaseDto(x, produtosServicos, tipoPrecoCusto);
                });
        }

        public static ItemRelatorioBaseDto ProjectedAsItemRelatorioBaseDto(this IItem item, IEnumerable<ProdutoServicoEmpresa> produtosServicos, Int32 tipoPrecoCusto)
        {
            // A match needs both the same product Id and a company reference equal to
            // item.Empresa, and the first match wins. A null collection or no match leaves
            // produtoServico null, which later yields 0 for the cost and the current sale price.
            var produtoServico = (produtosServicos != null) ? produtosServicos.FirstOrDefault(x => x.ProdutoServico.Id.Equals(item.ProdutoServico.Id) && x.Empresa.Referencia == item.Empresa) : null;

            var dto = new ItemRelatorioBaseDto
            {
                Quantidade = item.Quantidade,
                PrecoUnitario = item.PrecoUnitario,
                Cancelado = item.Cancelado,
                PrecoCusto = ObterPrecoCusto(tipoPrecoCusto,produtoServico),
                PrecoVendaVigente = produtoServico.IsNull() ? 0m : produtoServico.Preco.PrecoVendaVigente,
                TotalDesconto = item.TotalDesconto,
                TotalLiquido = item.TotalLiquido,
                TotalLiquidoParaSum = item.Cancelado ? 0m : item.TotalLiquido,
                TotalBruto = item.TotalBruto,
                UnidadeMedida = item.ProdutoServico.UnidadeMedida.Sigla,
                Descricao = item.ProdutoServico.Descricao.RemoverCaracteresNaoImprimiveis(),
                CodigoInterno = item.ProdutoServico.CodigoInterno,
                Observacao = item.ObservacaoDigitada.ToStringEmptyWhenNull()
            };

            item.ToDo<IItemCupomFiscal>(a =>
            {
                dto.Aliquota = a.Aliquota;
                dto.CstPis = a.CstPis.ToStringEmptyWhenNull();
                dto.CstCofins = a.CstCofins.ToStringEmptyWhenNull();
                dto.IcmsCstCsosn = a.IcmsCstCsosn.ToStringEmptyWhenNull();

                dto.IbsCstCofins = a.IbsCstCofins.ToStringEmptyWhenNull();
                dto.PercentualAliquotaIbs = a.PercentualAliquotaIbs;
                dto.PercentualAliquotaIbsEstadual = a.PercentualAliquotaIbsEstadual;
                dto.PercentualAliquotaIbsMunicipal = a.PercentualAliquotaIbsMunicipal;
                dto.PercentualAliquotaCbs = a.PercentualAliquotaCbs;
                dto.AliquotaEstadual = a.AliquotaEstadual;
                dto.AliquotaEstadualFormatada = a.AliquotaEstadualFormatada;
                dto.AliquotaEstadualFormatadaIbs = a.AliquotaEstadualFormatadaIbs;
                dto.PercentualFundoCombatePobrezaSt = a.PercentualFundoCombatePobrezaSt; 

                dto.AliquotaIss = a.AliquotaIss;
                dto.AliquotaInternacional = a.AliquotaInternacional; 
                dto.MonofasicoComCobrado = a.MonofasicoComCobrado;

                dto.TotalReducaoBaseCalculoPisCofins = a.TotalReducaoBaseCalculoPisCofins;
            });

            item.ToDo<IItemDocumentoAuxiliar>(a =>
            {
                dto.IsServico = a.IsServico;
                dto.IsProduto = a.IsProduto;
            });

            item.ToDo<IItemDocumentoAuxiliarProduto>(a =>
            {
                dto.CsosnOriginal = a.CsosnOriginal;
                dto.CstOriginal = a.CstOriginal;
                // The bonus message history is copied into a list rather than kept as the item's
                // sequence.
                dto.HistoricoAlteracaoMensagemBonificado = a.HistoricoAlteracaoMensagemBonificado.ToListEmptyWhenNull();
            });

            item.ToDo<IItemSaidaProduto>(a =>
            {
                dto.LoteReferencia = a.LoteReferencia.ToString();
            });

            return dto;
        }

        /// <summary>
        /// Gives the unit cost for a report row from the matched product record, using the numeric
        /// cost type sent by the report.
        /// </summary>
        private static Decimal ObterPrecoCusto(Int32 tipoPrecoCusto, ProdutoServicoEmpresa produtoServico)
        {
            // With no matched product or no price record, the cost is 0 regardless of the cost
            // type.
            if (produtoServico?.Preco == null)
            {
                return 0m;
            }

            // The int is cast without checking, so a number outside the enum reaches the default
            // branch and gives the current cost.
            TipoPrecoCustoRelatorio tipoPreco = (TipoPrecoCustoRelatorio)tipoPrecoCusto;

            Decimal ObterValorPrecoCusto()
            {
                switch (tipoPreco)
                {
                    case TipoPrecoCustoRelatorio.PrecoCustoVigente:
                        return produtoServico.ValorCusto;

                    // Average-cost mode converts to ProdutoEmpresa. If the conversion gives null,
                    // or there is no stock or no average cost, it falls back to ValorCusto. For
                    // example, ValorCustoMedio null with ValorCusto 12.50 gives 12.50.
                    case TipoPrecoCustoRelatorio.CustoMedioEmpresa:
                        var produtoEmpresa = produtoServico?.To<ProdutoEmpresa>();

                        return produtoEmpresa?.Estoque?.ValorCustoMedio
                            ?? produtoServico.ValorCusto;

                    // Last-purchase mode follows the same fallback chain, reading
                    // PrecoUltimaCompra instead of the average cost.
                    case TipoPrecoCustoRelatorio.CustoUltimaCompraEmpresa:
                        var produtoEmpresaUltimaCompra = produtoServico?.To<ProdutoEmpresa>();

                        return produtoEmpresaUltimaCompra?.Estoque?.PrecoUltimaCompra 
                            ?? produtoServico.ValorCusto;
                    default:
                        return produtoServico.ValorCusto;
                }
            }

            return ObterValorPrecoCusto();
        }
    }
}
