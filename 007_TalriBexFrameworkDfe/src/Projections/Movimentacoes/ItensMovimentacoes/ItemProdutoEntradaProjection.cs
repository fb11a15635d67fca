/*
 * Builds an ItemDocumentoEntradaProduto from a movement item and runs over it the same stock,
 * product history, PIS, COFINS, IPI and percentage projections as the import variant. Arguments
 * and constructor values match that variant, except that no import tax values or import
 * declarations are set.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.FrameworkDfe.Projections.Movimentacoes.ItensMovimentacoes.Base;
using TalriBex.ServiceDfe.Objects.Movimentacaoes;
using System;

namespace TalriBex.FrameworkDfe.Projections.Movimentacoes.ItensMovimentacoes
{
    public static class ItemProdutoEntradaProjection
    {
        public static ItemDocumentoEntradaProduto CriarItemProdutoEntrada(this MovimentacaoItem item, int origemMovimentacao, DateTime dataHoraMovimentacao, int ufCodigoIbgePessoa, bool movimentacaoCancelada)
        {
            // Quantity and price use three decimal places, and the ICMS base reducer, accessory
            // expenses and item order are fixed at zero. When DataHora equals DateTime.MinValue it
            // falls back to dataHoraMovimentacao, so an item with an unset date gets the
            // movement's date.
            var itemDocumentoEntradaProduto = new ItemDocumentoEntradaProduto
            (
                quantidade: item.Quantidade,
                casasDecimais: 3,
                preco: item.Preco,
                precisao: 3,
                valorRedutorBaseCalculoIcms: decimal.Zero,
                valorDesconto: item.DescontoCalculado,
                despesasAcessoria: decimal.Zero,
                outrasDespesas: item.OutrasDespesas,
                frete: item.Frete,
                seguro: item.Seguro,
                total: item.Total,
                totalBruto: item.TotalBruto,
                dataHoraAlteracao: item.DataHora != DateTime.MinValue ? item.DataHora : dataHoraMovimentacao,
                item.Observacao,
                produtoServicoCodigo: item.Historico.IdProdutoServico,
                ncm: item.Historico.CodigoNcm,
                ordemItemMovimentacao: 0,
                movimentacaoItemCancelada: item.Cancelado,
                cfop: item.Cfop,
                observacao: item.Observacao,
                cest: item.Historico.Cest,
                indicadorEscalaRelevante: item.IndicadorEscalaRelevante,
                cnpjFabricante: item.CnpjFabricante,
                codigoBeneficioFiscal: item.CodigoBeneficioFiscal
            );

            // movimentacaoCancelada reaches only the stock projection. origemMovimentacao goes to
            // the IPI and percentage projections, and ufCodigoIbgePessoa only to the percentage
            // one.
            EstoqueProjection.CriarEstoque(itemDocumentoEntradaProduto, item, dataHoraMovimentacao, movimentacaoCancelada);

            HistoricoProdutoServicoProjection.ProjetarHistoricoProdutoServico(itemDocumentoEntradaProduto, item);
            ItemPisCofinsProjection.ProjetarItemPis(itemDocumentoEntradaProduto, item.Pis);
            ItemPisCofinsProjection.ProjetarItemCofins(itemDocumentoEntradaProduto, item.Cofins);
            ItemIpiProjection.ProjetarItemItemIpiProduto(itemDocumentoEntradaProduto, item.Ipi, origemMovimentacao);
            ItemPercentualProjection.ProjetarItemPercentualProduto(itemDocumentoEntradaProduto, item, origemMovimentacao, ufCodigoIbgePessoa);

            return itemDocumentoEntradaProduto;
        }
    }
}
