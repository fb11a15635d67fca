/*
 * Turns a MovimentacaoItem into a product entry document item. The constructor receives the item's
 * quantities, values, date, fiscal codes and CEST. The stock, history, PIS, COFINS, IPI and
 * percentage projections then run in that order on the same document, which is returned. Unlike
 * the import projection, no import tax or import declaration is set.
 */
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.Framework.Services.Dados;
using TalriBex.FrameworkAdmG4.Projections.Movimentacoes.ItensMovimentacoes.Base;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;
using TalriBex.ServiceAdmG4.Types;
using System;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.ItensMovimentacoes
{
    public static class ItemProdutoEntradaProjection
    {
        public static ItemDocumentoEntradaProduto CriarItemProdutoEntrada(this MovimentacaoItem item, int origemMovimentacao, DateTime dataHoraMovimentacao, int ufCodigoIbgePessoa, bool movimentacaoCancelada)
        {
            // CEST is read with ?., so a null ItemIcms passes a null CEST. An item date of
            // DateTime.MinValue is replaced by dataHoraMovimentacao.
            var itemDocumentoProduto = new ItemDocumentoEntradaProduto(item.Quantidade, 3, item.Preco, 3, decimal.Zero, item.DescontoCalculado, decimal.Zero, item.OutrasDespesas,
                item.Frete, item.Seguro, item.Total, item.TotalBruto, item.DataHora != DateTime.MinValue ? item.DataHora : dataHoraMovimentacao, item.Observacao, item.Historico.CodigoProdutoServico, item.Historico.CodigoNcm, 0, ValidarItemCancelado(origemMovimentacao, item.Cancelado),
                item.CodigoCfop, item.Observacao, item.ItemIcms?.Cest, TipoIndicadorEscalaRelevante.NaoDefinido, string.Empty, string.Empty);

            EstoqueProjection.CriarEstoque(itemDocumentoProduto, item, dataHoraMovimentacao, movimentacaoCancelada);
            HistoricoProdutoServicoProjection.ProjetarHistoricoProdutoServico(itemDocumentoProduto, item);
            ItemPisCofinsProjection.ProjetarItemPis(itemDocumentoProduto, item.ItemPis);
            ItemPisCofinsProjection.ProjetarItemCofins(itemDocumentoProduto, item.ItemCofins);
            ItemIpiProjection.ProjetarItemItemIpiProduto(itemDocumentoProduto, item.ItemIpi, origemMovimentacao);
            ItemPercentualProjection.ProjetarItemPercentualProduto(itemDocumentoProduto, item, origemMovimentacao, ufCodigoIbgePessoa);

            return itemDocumentoProduto;
        }


        #region Funções auxiliares
        /// <summary>
        /// The int origin is cast to OrigemMovimentacao. A value outside the enum still casts and
        /// then matches none of the checked cases.
        /// </summary>
        private static bool ValidarItemCancelado(int origem, bool itemCancelado)
        {
            var origemMovimentacao = (OrigemMovimentacao) origem;

            // RetOcorrenciaICMS, RetOcorrenciaIPI and RetOcorrenciaPisCofins force the cancelled
            // flag to false, so RetOcorrenciaIPI with Cancelado true yields false. Any other
            // origin returns Cancelado unchanged.
            if (origemMovimentacao == OrigemMovimentacao.RetOcorrenciaICMS || origemMovimentacao == OrigemMovimentacao.RetOcorrenciaIPI ||
                origemMovimentacao == OrigemMovimentacao.RetOcorrenciaPisCofins)
                return false;

            return itemCancelado;
        }
        #endregion

    }
}
