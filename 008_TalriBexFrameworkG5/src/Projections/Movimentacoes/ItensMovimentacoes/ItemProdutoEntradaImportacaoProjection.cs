/*
 * Builds an ItemDocumentoEntradaProdutoImportacao from an imported-goods movement item. The common
 * quantity, price and totals are joined by the MovimentacaoItemImpostoImp values and NumeroFci.
 * Each MovimentacaoItemDecImp is then attached as a declaration with its additions. After that,
 * the stock, history, PIS, COFINS, IPI and percentage projections run on the same object. Unlike
 * the other item projections here, only the Lmc origin overrides the item's cancel flag.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.FrameworkG5.Projections.Movimentacoes.ItensMovimentacoes.Base;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Types;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.ItensMovimentacoes
{
    public static class ItemProdutoEntradaImportacaoProjection
    {
        /// <summary>
        /// The totalizacao, its ICMS and MovimentacaoItemImpostoImp records, historico and Cfop are
        /// all read without null checks.
        /// </summary>
        public static ItemDocumentoEntradaProdutoImportacao CriarItemProdutoEntradaImportacao(this MovimentacaoItem item, int origemMovimentacao, DateTime dataHoraMovimentacao, int ufCodigoIbgePessoa, bool movimentacaoCancelada)
        {
            var totalizacao = item.MovimentacaoItemTotalizacao;
            var historico = item.MovimentacaoItemHistorico;
            var icms = totalizacao.MovimentacaoItemIcms;
            var importacao = totalizacao.MovimentacaoItemImpostoImp;

            // These use the same defaults as the other entry items: zero decimal places become 3,
            // and a MinValue DataHora is replaced by the movement date. The last five arguments
            // are ValorBaseCalculo, ValorDespesaAduaneira, Valor, ValorIof and NumeroFci.
            var itemProdutosEntradaImportacao = new ItemDocumentoEntradaProdutoImportacao(
                 item.Quantidade,
                 item.DecimaisQuantidade == 0 ? 3 : item.DecimaisQuantidade,
                 item.Preco,
                 item.DecimaisPrecoUnitario == 0 ? 3 : item.DecimaisPrecoUnitario,
                 totalizacao.DescontoDigitado,
                 totalizacao.DescontoCalculado,
                 0m,
                 totalizacao.OutrasDespesas,
                 totalizacao.Frete,
                 totalizacao.Seguro,
                 totalizacao.Total,
                 totalizacao.TotalBruto,
                 item.DataHora != DateTime.MinValue ? item.DataHora : dataHoraMovimentacao,
                 item.Observacao,
                 item.ProdutoEServicoId,
                 historico.CodigoNcm,
                 item.FatorConversaoId,
                 ValidarItemCancelado(origemMovimentacao, item.Cancelado),
                 item.Cfop.Codigo,
                 item.ObservacaoDigitada,
                 icms.Cest,
                 importacao.ValorBaseCalculo,
                 importacao.ValorDespesaAduaneira,
                 importacao.Valor,
                 importacao.ValorIof,
                 item.NumeroFci);

            // Declarations are attached before the shared projections run. A null or empty
            // MovimentacoesItemDecImp leaves the item with no declarations.
            SetarDeclaracaoImportacao(itemProdutosEntradaImportacao, item.MovimentacoesItemDecImp);

            EstoqueProjection.CriarEstoque(itemProdutosEntradaImportacao, item, dataHoraMovimentacao, movimentacaoCancelada);
            HistoricoProdutoServicoProjection.ProjetarHistoricoProdutoServico(itemProdutosEntradaImportacao, item);
            ItemPisCofinsProjection.ProjetarItemPis(itemProdutosEntradaImportacao, item.MovimentacaoItemTotalizacao.MovimentacaoItemPis);
            ItemPisCofinsProjection.ProjetarItemCofins(itemProdutosEntradaImportacao, item.MovimentacaoItemTotalizacao.MovimentacaoItemCofins);
            ItemIpiProjection.ProjetarItemItemIpiProduto(itemProdutosEntradaImportacao, item.MovimentacaoItemTotalizacao.MovimentacaoItemIpi, origemMovimentacao);
            ItemPercentualProjection.ProjetarItemPercentualProduto(itemProdutosEntradaImportacao, item, origemMovimentacao, ufCodigoIbgePessoa);

            return itemProdutosEntradaImportacao;
        }

        /// <summary>
        /// Adds one declaration for each MovimentacaoItemDecImp. TipoTransporteImportacao and
        /// TipoImportacaoIntermediacao are passed as names through GetNameEnum, and the additions
        /// are passed as the list built by CriarAdicoesDeclaracaoImportacao. The early return on
        /// null or empty means AdicionarDeclaracaoImportacao is called only when there is something
        /// to add.
        /// </summary>
        private static void SetarDeclaracaoImportacao(ItemDocumentoEntradaProdutoImportacao itemDocumentoFiscalProduto,
            IEnumerable<MovimentacaoItemDecImp> importacoes)
        {
            if (importacoes == null || !importacoes.Any())
            {
                return;
            }

            foreach (var importacao in importacoes)
            {
                itemDocumentoFiscalProduto.AdicionarDeclaracaoImportacao(importacao.NumeroDocumentoImportacao,
                    importacao.DataRegistro,
                    importacao.LocalDesembaraco,
                    importacao.UfDesembaraco,
                    importacao.Cnpj,
                    importacao.UfDesembaraco,
                    importacao.DataDesembaraco,
                    importacao.TipoTransporteImportacao.GetNameEnum(),
                    importacao.TipoImportacaoIntermediacao.GetNameEnum(),
                    importacao.CodigoExportador,
                    CriarAdicoesDeclaracaoImportacao(importacao.MovimentacaoItemDecImpAdicoes));
            }
        }

        /// <summary>
        /// Maps each addition to an ExpandoObject holding Numero (converted with ToInt), Sequencia
        /// taken from Sequencial, CodigoFabricante, NumeroDrawback and a ValorDesconto fixed at 0.
        /// The list is filled eagerly, so it is complete when handed to the declaration. An empty
        /// input yields an empty list, while a null one would throw in foreach.
        /// </summary>
        private static IEnumerable<dynamic> CriarAdicoesDeclaracaoImportacao(IEnumerable<MovimentacaoItemDecImpAdicao> itensAdicoes)
        {
            var listaAdicoes = new List<dynamic>();

            foreach (var itensAdicao in itensAdicoes)
            {

                dynamic itemAdicao = new ExpandoObject();
                itemAdicao.Numero = itensAdicao.Numero.ToInt();
                itemAdicao.Sequencia = itensAdicao.Sequencial;
                itemAdicao.CodigoFabricante = itensAdicao.CodigoFabricante;
                itemAdicao.ValorDesconto = 0M;
                itemAdicao.NumeroDrawback = itensAdicao.NumeroDrawback;
                listaAdicoes.Add(itemAdicao);
            }

            return listaAdicoes;
        }

        /// <summary>
        /// Only the Lmc origin forces false here, so a Pdv item marked Cancelado.Sim is reported as
        /// canceled. Every other origin returns true only for Cancelado.Sim.
        /// </summary>
        private static bool ValidarItemCancelado(int origem, Cancelado itemCancelado)
        {
            var isVenda = (OrigemMovimentacao)origem;

            if (isVenda == OrigemMovimentacao.Lmc)
            {
                return false;
            }

            return itemCancelado == Cancelado.Sim;
        }
    }
}
