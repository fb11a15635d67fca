/*
 * Turns a MovimentacaoItem into an imported-product entry document item through an extension
 * method. The constructor receives the item's quantities, values, date, fiscal codes and import
 * tax amounts. The item's import declaration is attached next, when there is one, together with a
 * one-element list of additions. The stock, history, PIS, COFINS, IPI and percentage projections
 * then run in that order on the same document object, which is returned.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.FrameworkAdmG4.Projections.Movimentacoes.ItensMovimentacoes.Base;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;
using System;
using System.Collections.Generic;
using System.Dynamic;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.ItensMovimentacoes
{
    public static class ItemProdutoEntradaImportacaoProjection
    {
        /// <summary>
        /// The origin is used by the cancellation rule and by the IPI and percentage projections.
        /// The person's IBGE state code reaches only the percentage projection, and
        /// movimentacaoCancelada only the stock projection.
        /// </summary>
        public static ItemDocumentoEntradaProdutoImportacao CriarItemProdutoEntradaImportacao(this MovimentacaoItem item, int origemMovimentacao, DateTime dataHoraMovimentacao, int ufCodigoIbgePessoa, bool movimentacaoCancelada)
        {
            // An item date of DateTime.MinValue counts as unset, so the item takes
            // dataHoraMovimentacao; any other date is kept. Observacao is passed in two argument
            // positions.
            var itemDocumentoFiscalProdutoImportacao = new ItemDocumentoEntradaProdutoImportacao(item.Quantidade, 3, item.Preco, 3, 0, item.DescontoCalculado, 0, item.OutrasDespesas, item.Frete,
               item.Seguro, item.Total, item.TotalBruto, item.DataHora != DateTime.MinValue ? item.DataHora : dataHoraMovimentacao, item.Observacao, item.Historico.CodigoProdutoServico, item.Historico.CodigoNcm, 0, ValidarItemCancelado(origemMovimentacao, item.Cancelado),
               item.CodigoCfop, item.Observacao, item.ItemIcms.Cest, item.ImpostoImportacao.ValorBaseCalculo, item.ImpostoImportacao.ValorDespesaAduaneira, item.ImpostoImportacao.Valor,
               item.ImpostoImportacao.ValorIof, item.NumeroFci, TipoIndicadorEscalaRelevante.NaoDefinido, string.Empty, string.Empty);

            SetarDeclaracaoImportacao(itemDocumentoFiscalProdutoImportacao, item.DeclaracaoImportacao);

            //Salvar Estoque Histórico.Estoque

            EstoqueProjection.CriarEstoque(itemDocumentoFiscalProdutoImportacao, item, dataHoraMovimentacao, movimentacaoCancelada);

            // The return values of these projection calls are ignored, so whatever they contribute
            // is done on the passed document.
            HistoricoProdutoServicoProjection.ProjetarHistoricoProdutoServico(itemDocumentoFiscalProdutoImportacao, item);
            ItemPisCofinsProjection.ProjetarItemPis(itemDocumentoFiscalProdutoImportacao, item.ItemPis);
            ItemPisCofinsProjection.ProjetarItemCofins(itemDocumentoFiscalProdutoImportacao, item.ItemCofins);
            ItemIpiProjection.ProjetarItemItemIpiProduto(itemDocumentoFiscalProdutoImportacao, item.ItemIpi, origemMovimentacao);
            ItemPercentualProjection.ProjetarItemPercentualProduto(itemDocumentoFiscalProdutoImportacao, item, origemMovimentacao, ufCodigoIbgePessoa);

            return itemDocumentoFiscalProdutoImportacao;
        }

        private static void SetarDeclaracaoImportacao(ItemDocumentoEntradaProdutoImportacao itemDocumentoFiscalProduto, ItemDeclaracaoImportacao itemDeclaracaoImportacao)
        {
            // With no declaration the document gets none, and no additions are built.
            if (itemDeclaracaoImportacao.IsNull())
                return;

            // The transport route and intermediation type are passed as their enum names from
            // GetNameEnum, not as numbers.
            itemDocumentoFiscalProduto.AdicionarDeclaracaoImportacao(itemDeclaracaoImportacao.Numero, itemDeclaracaoImportacao.Data, itemDeclaracaoImportacao.LocalDesembaraco,
                    itemDeclaracaoImportacao.SiglaUf, itemDeclaracaoImportacao.CnpjEncomendante, itemDeclaracaoImportacao.SiglaUfEncomendante, itemDeclaracaoImportacao.DataDesembaraco, itemDeclaracaoImportacao.TipoViaTransporte.GetNameEnum(),
                    itemDeclaracaoImportacao.TipoIntermedio.GetNameEnum(), itemDeclaracaoImportacao.CodigoExportador, CriarAdicoesDeclaracaoImportacao(itemDeclaracaoImportacao));
        }

        /// <summary>
        /// Builds exactly one addition from the declaration's single Adicao as a dynamic
        /// ExpandoObject. Numero, Sequencia and CodigoFabricante are copied, the discount is zero
        /// and the drawback number is empty, so the list always has one element.
        /// </summary>
        private static IEnumerable<object> CriarAdicoesDeclaracaoImportacao(ItemDeclaracaoImportacao itemDeclaracaoImportacao)
        {

            var adicao = itemDeclaracaoImportacao.Adicao;

            var listAcrescimos = new List<object>();
            dynamic adicaoDI = new ExpandoObject();
            adicaoDI.Numero = adicao.Numero;
            adicaoDI.Sequencia = adicao.Sequencia;
            adicaoDI.CodigoFabricante = adicao.CodigoFabricante;
            adicaoDI.ValorDesconto = decimal.Zero;
            adicaoDI.NumeroDrawback = string.Empty;


            listAcrescimos.Add(adicaoDI);
            return listAcrescimos;
        }

        #region Funções Auxiliares

        /// <summary>
        /// An item whose origin is RetOcorrenciaICMS is never marked cancelled. For any other
        /// origin the item's own Cancelado passes through, so Cancelado true gives true.
        /// </summary>
        private static bool ValidarItemCancelado(int origem, bool itemCancelado)
        {
            if (origem == (int)ServiceAdmG4.Types.OrigemMovimentacao.RetOcorrenciaICMS)
                return false;

            return itemCancelado;
        }
        #endregion
    }
}
