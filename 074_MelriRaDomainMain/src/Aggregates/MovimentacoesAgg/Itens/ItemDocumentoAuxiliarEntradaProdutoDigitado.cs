/*
 * Models a typed product entry item on an auxiliary document, one whose total and gross total
 * arrive as given values rather than being computed here. Every argument except ipi, including
 * total, totalBruto and the conversion factor, goes to ItemDocumentoAuxiliarProdutoDigitado; the
 * only extra state set here is IPI. Quantity, price and total behaviour come from the base type,
 * since nothing is overridden.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System;
using System.Collections.Generic;

using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MoreLinq;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    /// <summary>
    /// Implements IItemEntradaProduto like ItemDocumentoAuxiliarEntradaProduto, but takes no
    /// decimal place counts and builds no ConversaoQuantidadePreco of its own.
    /// </summary>
    public class ItemDocumentoAuxiliarEntradaProdutoDigitado : ItemDocumentoAuxiliarProdutoDigitado,
        IItemEntradaProduto
    {
        /// <summary>
        /// Parameter order differs from the non-typed entry item: percentual precedes ipi and
        /// fatorConversao, and empresa and destinatario come near the end. Several neighbours share
        /// a type, such as pis and cofins or empresa and destinatario, so swapped arguments still
        /// compile.
        /// </summary>
        public ItemDocumentoAuxiliarEntradaProdutoDigitado(Estoque estoque,
            decimal precoUnitario,
            decimal descontoDigitado,
            decimal descontoProporcional,
            decimal outrasDespesasDigitado,
            decimal outrasDespesasProporcional,
            DateTime dataHora,
            string observacao,
            ProdutoServicoHistorico produtoServico,
            ObjectId produtoServicoEmpresaReferencia,
            NCMNBS ncmNbs,
            IPercentual percentual,
            IIPI ipi,
            FatorConversao fatorConversao,
            decimal frete,
            decimal seguro,
            decimal total,
            decimal totalBruto,
            bool cancelado,
            string observacaoDigitada,
            OperacaoFiscal operacaoFiscal,
            IEnumerable<AuxiliaresAgg.Autorizacoes.Autorizacao> autorizacoes,
            IPISCOFINS pis,
            IPISCOFINS cofins,
            string codigoEspecificadorSubstituicaoTributaria,
            string numeroPedidoCompra,
            string numeroItemPedidoCompra,
            decimal pesoBruto,
            decimal pesoLiquido,
            PessoaHistorico empresa,
            PessoaHistorico destinatario,
            bool descontarValorIcmsDesonerado,
            FormulaDifal formulaDifal,
            FormulaCreditoPresumido formulaCreditoPresumido,
            IPercentualReformaTributaria percentualReformaTributaria,
            CadastrosAgg.Segmentacoes.Segmentacao segmentacao
            ) : base(estoque, precoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado,
                outrasDespesasProporcional, dataHora, observacao, produtoServico, produtoServicoEmpresaReferencia,
                ncmNbs, percentual, fatorConversao, frete, seguro, total, totalBruto, cancelado, observacaoDigitada,
                operacaoFiscal, autorizacoes, pis, cofins, codigoEspecificadorSubstituicaoTributaria,
                numeroPedidoCompra, numeroItemPedidoCompra, pesoBruto, pesoLiquido, empresa, destinatario, descontarValorIcmsDesonerado, 
                formulaDifal, formulaCreditoPresumido, percentualReformaTributaria, segmentacao)
        {
            // ipi is the one argument not forwarded to the base constructor, so it is stored here
            // after base initialization.
            IPI = ipi;
        }
        public ItemDocumentoAuxiliarEntradaProdutoDigitado()
        {
            // Starts the item as awaiting tax situation resolution, the same initial situation the
            // non-typed entry item uses; no stock, price or IPI data is set.
            Situacao = Item.SituacaoItem.AguardandoResolucaoSituacaoTributaria;
        }
    }
}
