/*
 * Turns a MovimentacaoItem into a product exit document item, using the same argument layout as
 * the product entry projection. The stock, history, PIS, COFINS, IPI and percentage projections
 * then run in that order on the document, which is returned.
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
    public static class ItemProdutoSaidaProjection
    {
        /// <summary>
        /// movimentacaoCancelada goes only to the stock projection. The item's own Cancelado flag
        /// goes through ValidarItemCancelado into the constructor.
        /// </summary>
        public static ItemDocumentoSaidaProduto CriarItemProdutoSaida(this MovimentacaoItem item, int origemMovimentacao, DateTime dataHoraMovimentacao, int ufCodigoIbgePessoa, bool movimentacaoCancelada)
        {
            // An item date of DateTime.MinValue falls back to dataHoraMovimentacao, and a null
            // ItemIcms yields a null CEST.
            var itemDocumentoProduto = new ItemDocumentoSaidaProduto(item.Quantidade, 3, item.Preco, 3, decimal.Zero, item.DescontoCalculado, decimal.Zero, item.OutrasDespesas,
                item.Frete, item.Seguro, item.Total, item.TotalBruto, item.DataHora != DateTime.MinValue ? item.DataHora : dataHoraMovimentacao, item.Observacao, item.Historico.CodigoProdutoServico, item.Historico.CodigoNcm, 0, ValidarItemCancelado(origemMovimentacao, item.Cancelado), 
                item.CodigoCfop, item.Observacao, item.ItemIcms?.Cest, TipoIndicadorEscalaRelevante.NaoDefinido, string.Empty, string.Empty);

            //Salvar Estoque Histórico.Estoque
            EstoqueProjection.CriarEstoque(itemDocumentoProduto, item, dataHoraMovimentacao, movimentacaoCancelada);

            HistoricoProdutoServicoProjection.ProjetarHistoricoProdutoServico(itemDocumentoProduto, item);
            ItemPisCofinsProjection.ProjetarItemPis(itemDocumentoProduto, item.ItemPis);
            ItemPisCofinsProjection.ProjetarItemCofins(itemDocumentoProduto, item.ItemCofins);
            ItemIpiProjection.ProjetarItemItemIpiProduto(itemDocumentoProduto, item.ItemIpi, origemMovimentacao);
            ItemPercentualProjection.ProjetarItemPercentualProduto(itemDocumentoProduto, item, origemMovimentacao, ufCodigoIbgePessoa);

            return itemDocumentoProduto;
        }

        #region Funções Auxiliares

        private static bool ValidarItemCancelado(int origem, bool itemCancelado)
        {
            var origemMovimentacao = (OrigemMovimentacao) origem;

            // On the exit side, only RetOcorrenciaICMSSt and RetOcorrenciaPisCofinsSt clear the
            // cancelled flag. An item from RetOcorrenciaICMS with Cancelado true therefore stays
            // cancelled here, unlike in the entry projections.
            if (origemMovimentacao == OrigemMovimentacao.RetOcorrenciaICMSSt || origemMovimentacao == OrigemMovimentacao.RetOcorrenciaPisCofinsSt)
                return false;

            return itemCancelado;
        }

        #endregion
    }
}
