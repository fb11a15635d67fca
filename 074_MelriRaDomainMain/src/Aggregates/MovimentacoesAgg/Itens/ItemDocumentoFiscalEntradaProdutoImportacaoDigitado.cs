/*
 * Adds import data (customs base, customs expense, value, IOF and import declarations) to
 * ItemDocumentoFiscalEntradaProdutoDigitado, whose constructor receives total, gross total and the
 * cancellation flag as given. The constructor forwards everything to the base, requires at least
 * one declaration, and then stores the tax objects, the four amounts, the declarations and the
 * import control number. No member is overridden, so totals and tax summation come from the base
 * type unchanged.
 */
#pragma warning disable 1591
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante;
    using MelriRa.Infrastructure.Crosscutting.Validation;
    using global::MongoDB.Bson;
    using Messages = MelriRa.Domain.Main.Resources.Messages;

    /// <summary>
    /// Unlike ItemDocumentoFiscalEntradaProdutoImportacao, this type adds neither Valor nor
    /// ValorDespesaAduaneira to any inherited total and does not override SomarImpostos.
    /// </summary>
    public class ItemDocumentoFiscalEntradaProdutoImportacaoDigitado : ItemDocumentoFiscalEntradaProdutoDigitado,
        IItemDocumentoFiscalProdutoImportacao
    {
        #region Atributos

        private decimal valorBaseCalculo;
        private decimal valorDespesaAduaneira;
        private decimal valor;
        private decimal valorIof;
        private IEnumerable<DeclaracaoImportacao> declaracoes;

        #endregion Atributos

        #region Construtores

        /// <summary>
        /// total and totalBruto go to the base exactly as passed; nothing in this class recomputes
        /// them from valorBaseCalculo, valorDespesaAduaneira, valor or valorIof.
        /// </summary>
        public ItemDocumentoFiscalEntradaProdutoImportacaoDigitado(Estoque estoque, decimal precoUnitario, decimal descontoDigitado, decimal descontoProporcional, decimal outrasDespesasDigitado, decimal outrasDespesasProporcional, DateTime dataHora, string observacao, ProdutoServicoHistorico produtoServico, 
            ObjectId produtoServicoEmpresaReferencia, NCMNBS ncmNbs, IPISCOFINS pis, IPISCOFINS cofins, IPercentual percentual, IIPI ipi, FatorConversao fatorConversao, decimal frete, decimal seguro, decimal total, decimal totalBruto, bool cancelado, OperacaoFiscal operacaoFiscal, string observacaoDigitada,
            IEnumerable<Autorizacao> autorizacoes, string codigoEspecificadorSubstituicaoTributaria, string numeroPedidoCompra, string numeroItemPedidoCompra, decimal pesoBruto, decimal pesoLiquido, IndicadorEscalaRelevante indicadorEscalaRelevante, string cnpjFabricante,
            string codigoBeneficioFiscalUf, bool bloquearAlteracaoOperacaoFiscal, PessoaHistorico empresa, PessoaHistorico destinatario,
            decimal valorBaseCalculo, decimal valorDespesaAduaneira, decimal valor, decimal valorIof, IEnumerable<DeclaracaoImportacao> declaracoes, string numeroControleFichaConteudoImportacao,
            bool descontarValorIcmsDesonerado, FormulaDifal formulaDifal, PessoaHistorico vendedor, decimal valorStIncidirCusto, IPercentualReformaTributaria percentualReformaTributaria, Segmentacao segmentacao, decimal valorPisCofinsStIncidirTotal, string chaveAcessoDfeReferenciado, int numeroItemDfeReferenciado)
            : base(estoque, precoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, dataHora, observacao, produtoServico, produtoServicoEmpresaReferencia, ncmNbs, pis, cofins, percentual, ipi, fatorConversao,
            frete, seguro, total, totalBruto, cancelado, operacaoFiscal, observacaoDigitada, autorizacoes, codigoEspecificadorSubstituicaoTributaria, numeroPedidoCompra, numeroItemPedidoCompra, pesoBruto, pesoLiquido, indicadorEscalaRelevante, cnpjFabricante, 
            codigoBeneficioFiscalUf, bloquearAlteracaoOperacaoFiscal, empresa, destinatario, descontarValorIcmsDesonerado, formulaDifal, vendedor, numeroControleFichaConteudoImportacao, valorStIncidirCusto, percentualReformaTributaria, segmentacao, valorPisCofinsStIncidirTotal, chaveAcessoDfeReferenciado, numeroItemDfeReferenciado)
        {
            // Normalized into a list once, so the Any() check and the stored Declaracoes share the
            // same materialized sequence.
            var declaracoesIEnumerable = declaracoes.ToListEmptyWhenNull();

            // The declaration list is the only argument this body validates; it does not check for
            // null tax objects or negative amounts, so a valorIof of -5, for example, is stored
            // unchanged here.
            AssertionConcern.AssertArgumentTrue(declaracoesIEnumerable.Any(), string.Format(Messages.exception_Invalido, "declaracoes", GetType().Name));

            // Assigned again after the base constructor already received the same tax objects.
            PIS = pis;
            COFINS = cofins;
            Percentual = percentual;
            IPI = ipi;
            ValorBaseCalculo = valorBaseCalculo;
            ValorDespesaAduaneira = valorDespesaAduaneira;
            Valor = valor;
            ValorIOF = valorIof;
            Declaracoes = declaracoesIEnumerable;
            // The control number is also passed to the base constructor and is set again here,
            // after the other assignments.
            NumeroControleFichaConteudoImportacao = numeroControleFichaConteudoImportacao;
        }

        /// <summary>
        /// Performs no validation and assigns no import field itself; it only passes the instance
        /// to the inherited SetarItem, which the full constructor does not call directly.
        /// </summary>
        public ItemDocumentoFiscalEntradaProdutoImportacaoDigitado()
            : base()
        {
            SetarItem(this);
        }

        #endregion Construtores

        #region Propriedades

        /// <summary>
        /// With protected setters, outside code cannot change the import amounts after
        /// construction.
        /// </summary>
        public virtual decimal ValorBaseCalculo
        {
            get { return valorBaseCalculo; }
            protected set { valorBaseCalculo = value; }
        }

        public virtual decimal ValorDespesaAduaneira
        {
            get { return valorDespesaAduaneira; }
            protected set { valorDespesaAduaneira = value; }
        }

        public virtual decimal Valor
        {
            get { return valor; }
            protected set { valor = value; }
        }

        public virtual decimal ValorIOF
        {
            get { return valorIof; }
            protected set { valorIof = value; }
        }

        /// <summary>
        /// The getter returns the stored field directly, so callers get the same list the
        /// constructor built rather than a copy.
        /// </summary>
        public virtual IEnumerable<DeclaracaoImportacao> Declaracoes
        {
            get { return declaracoes; }
            protected set { declaracoes = value; }
        }

        #endregion
    }
}
#pragma warning restore 1591
