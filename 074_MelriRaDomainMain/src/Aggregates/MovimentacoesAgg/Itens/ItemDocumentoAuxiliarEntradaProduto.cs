/*
 * Models a product entry item on an auxiliary document whose quantity, unit price and gross total
 * are derived from stock conversion objects instead of being stored directly. The full constructor
 * hands most data to the base class, then builds the stock movement through the given conversion
 * factor. It also builds a ConversaoQuantidadePreco from that factor, the stock quantity, the
 * typed price and a movement obtained with no factor. The overridden getters read those two
 * objects, so they only return values once that constructor has run; the empty constructor sets
 * only the item situation.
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
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MoreLinq;
using MelriRa.Infrastructure.Crosscutting.Report.Helper;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public class ItemDocumentoAuxiliarEntradaProduto : ItemDocumentoAuxiliarProduto,
        IItemEntradaProduto
    {
        #region Propriedades
        /// <summary>
        /// Read from the converted stock movement rather than a stored field, and rounded to
        /// DecimaisQuantidade on every read; the movement's own quantity stays unrounded.
        /// </summary>
        public override decimal Quantidade
        {
            get
            {
                return EstoqueMovimentacao.Quantidade.Arredondar(DecimaisQuantidade);
            }
        }

        /// <summary>
        /// Returns the converted price from ConversaoQuantidadePreco, not the precoUnitario
        /// argument, rounded to DecimaisPrecoUnitario on each read.
        /// </summary>
        public override decimal PrecoUnitario
        {
            get
            {
                return ConversaoQuantidadePreco.PrecoUnitario.Arredondar(DecimaisPrecoUnitario);
            }
        }

        /// <summary>
        /// Set only by the full constructor; PrecoUnitario and TotalBruto both depend on it.
        /// </summary>
        public virtual ConversaoQuantidadePreco ConversaoQuantidadePreco { get; protected set; }
        #endregion

        #region Construtores
        public ItemDocumentoAuxiliarEntradaProduto(Estoque estoque,
            int decimaisQuantidade,
            decimal precoUnitario,
            int decimaisPrecoUnitario,
            decimal descontoDigitado,
            decimal descontoProporcional,
            decimal outrasDespesasDigitado,
            decimal outrasDespesasProporcional,
            decimal frete,
            decimal seguro,
            DateTime dataHora,
            string observacao,
            ProdutoServicoHistorico produtoServico,
            ObjectId produtoServicoEmpresaReferencia,
            NCMNBS ncmNbs,
            FatorConversao fatorConversao,
            PessoasHistorico.PessoaHistorico empresa,
            PessoasHistorico.PessoaHistorico destinatario,
            bool cancelado,
            string observacaoDigitada,
            OperacaoFiscal operacaoFiscal,
            IIPI ipi,
            IPercentual percentual,
            IEnumerable<AuxiliaresAgg.Autorizacoes.Autorizacao> autorizacoes,
            IPISCOFINS pis,
            IPISCOFINS cofins,
            string codigoEspecificadorSubstituicaoTributaria,
            string numeroPedidoCompra,
            string numeroItemPedidoCompra,
            decimal pesoBruto,
            decimal pesoLiquido,
            bool descontarValorIcmsDesonerado,
            FormulaDifal formulaDifal,
            FormulaCreditoPresumido formulaCreditoPresumido,
            IPercentualReformaTributaria percentualReformaTributaria,
            CadastrosAgg.Segmentacoes.Segmentacao segmentacao
            ) : base(estoque, decimaisQuantidade, precoUnitario, decimaisPrecoUnitario, descontoDigitado, descontoProporcional,
                outrasDespesasDigitado, outrasDespesasProporcional, frete, seguro, dataHora, observacao, produtoServico,
                produtoServicoEmpresaReferencia, ncmNbs, empresa, destinatario, observacaoDigitada, cancelado, operacaoFiscal, percentual, autorizacoes,
                pis, cofins, codigoEspecificadorSubstituicaoTributaria, numeroPedidoCompra, numeroItemPedidoCompra, pesoBruto, pesoLiquido,
                descontarValorIcmsDesonerado, formulaDifal, formulaCreditoPresumido, false, percentualReformaTributaria, segmentacao)
        {
            // ipi is not among the arguments forwarded to the base constructor, so it is stored
            // here after base initialization.
            IPI = ipi;
            EstoqueMovimentacao = estoque.ObterEstoqueMovimentacao(fatorConversao);
            // The conversion receives the factor together with a second stock movement obtained
            // with a null factor, alongside the raw stock quantity and typed price.
            ConversaoQuantidadePreco = new ConversaoQuantidadePreco(fatorConversao, estoque.Quantidade, precoUnitario, estoque.ObterEstoqueMovimentacao(null));
        }

        public ItemDocumentoAuxiliarEntradaProduto()
        {
            // No stock movement or conversion is set on this path; only the situation starts as
            // awaiting tax situation resolution.
            Situacao = Item.SituacaoItem.AguardandoResolucaoSituacaoTributaria;
        }
        #endregion
        public override decimal TotalBruto
        {
            get
            {
                // Multiplies the unrounded converted price and quantity and rounds once, so the
                // result can differ from Quantidade times PrecoUnitario: a price of 1.2345 and a
                // quantity of 3 give 3.7035, returned as 3.70, whereas a price first rounded to
                // two places, 1.23, would give 3.69.
                return (ConversaoQuantidadePreco.PrecoUnitario * ConversaoQuantidadePreco.Quantidade).ArredondarParaDuasCasasDecimais();
            }
        }
    }
}
