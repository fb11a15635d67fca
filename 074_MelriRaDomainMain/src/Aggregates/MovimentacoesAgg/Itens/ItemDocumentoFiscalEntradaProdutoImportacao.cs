/*
 * Holds an inbound fiscal-document product item for an import, adding customs amounts (base,
 * customs expense, value, IOF) and a list of import declarations to
 * ItemDocumentoFiscalEntradaProduto. The full constructor forwards almost every argument to the
 * base type, then validates and stores the import-specific data. Valor is added to the net total,
 * and both Valor and the customs expense are added to the reform-tax base. Tax summation first
 * resets the taxes and binds IPI and Percentual to this item, then runs the base sum.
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
    /// An item built through the full constructor always holds at least one import declaration; of
    /// the four import amounts, only Valor and ValorDespesaAduaneira feed into the inherited totals
    /// overridden below.
    /// </summary>
    public class ItemDocumentoFiscalEntradaProdutoImportacao : ItemDocumentoFiscalEntradaProduto,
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
        /// The base call runs before this body, so the base constructor receives pis, cofins,
        /// percentual, ipi and the amounts before any check below runs; the literal false fills one
        /// base parameter for every import item.
        /// </summary>
        public ItemDocumentoFiscalEntradaProdutoImportacao(Estoque estoque, int decimaisQuantidade, decimal precoUnitario, int decimaisPrecoUnitario, decimal descontoDigitado, decimal descontoProporcional, decimal outrasDespesasDigitado, decimal outrasDespesasProporcional, decimal frete,
            decimal seguro, DateTime dataHora, string observacao, ProdutoServicoHistorico produtoServico, ObjectId produtoServicoEmpresaReferencia, NCMNBS ncmNbs, IPISCOFINS pis, IPISCOFINS cofins, IPercentual percentual, IIPI ipi, FatorConversao fatorConversao, decimal valorBaseCalculo,
            decimal valorDespesaAduaneira, decimal valor, decimal valorIof, IEnumerable<DeclaracaoImportacao> declaracoes, string numeroControleFichaConteudoImportacao, PessoaHistorico empresa, PessoaHistorico destinatario, OperacaoFiscal operacaoFiscal, string observacaoDigitada,
            IEnumerable<Autorizacao> autorizacoes, string codigoEspecificadorSubstituicaoTributaria, string numeroPedidoCompra, string numeroItemPedidoCompra, decimal pesoBruto, decimal pesoLiquido, IndicadorEscalaRelevante indicadorEscalaRelevante, string cnpjFabricante, string codigoBeneficioFiscalUf,
            PessoaHistorico vendedor, bool bloquearAlteracaoOperacaoFiscal,
            bool descontarValorIcmsDesonerado, FormulaDifal formulaDifal, decimal valorStIncidirCusto, IPercentualReformaTributaria percentualReformaTributaria, Segmentacao segmentacao, decimal valorPisCofinsStIncidirTotal, string chaveAcessoDfeReferenciado, int numeroItemDfeReferenciado)
            : base(estoque, decimaisQuantidade, precoUnitario, decimaisPrecoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, frete, seguro, dataHora, observacao, produtoServico, produtoServicoEmpresaReferencia, ncmNbs, fatorConversao,
            empresa, destinatario, false, observacaoDigitada, operacaoFiscal, percentual, ipi, pis, cofins, autorizacoes, codigoEspecificadorSubstituicaoTributaria, numeroPedidoCompra, 
            numeroItemPedidoCompra, pesoBruto, pesoLiquido, indicadorEscalaRelevante, cnpjFabricante, codigoBeneficioFiscalUf, vendedor, bloquearAlteracaoOperacaoFiscal, descontarValorIcmsDesonerado, formulaDifal, numeroControleFichaConteudoImportacao, valorStIncidirCusto, percentualReformaTributaria, segmentacao, valorPisCofinsStIncidirTotal, chaveAcessoDfeReferenciado, numeroItemDfeReferenciado)
        {
            // Normalizes declaracoes into a list once, so the Any() check and the stored
            // Declaracoes work on the same materialized sequence.
            var declaracoesIEnumerable = declaracoes.ToListEmptyWhenNull();

            // These non-null checks matter because SomarImpostos later calls SetarItem on IPI and
            // Percentual without checking them.
            AssertionConcern.AssertArgumentNotNull(pis, string.Format(Messages.exception_NaoPodeSerNulo, "pis", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(cofins, string.Format(Messages.exception_NaoPodeSerNulo, "cofins", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(percentual, string.Format(Messages.exception_NaoPodeSerNulo, "percentual", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(ipi, string.Format(Messages.exception_NaoPodeSerNulo, "ipi", GetType().Name));
            // An empty declaration list is rejected with the exception_Invalido message naming
            // declaracoes.
            AssertionConcern.AssertArgumentTrue(declaracoesIEnumerable.Any(), string.Format(Messages.exception_Invalido, "declaracoes", GetType().Name));
            // Each amount is checked against the range 0 to decimal.MaxValue, so a negative value
            // such as valorIof = -0.01 fails with a message naming that argument.
            AssertionConcern.AssertArgumentRange(valorBaseCalculo, 0, decimal.MaxValue, string.Format(Messages.exception_Invalido, "valorBaseCalculo", GetType().Name));
            AssertionConcern.AssertArgumentRange(valorDespesaAduaneira, 0, decimal.MaxValue, string.Format(Messages.exception_Invalido, "valorDespesaAduaneira", GetType().Name));
            AssertionConcern.AssertArgumentRange(valor, 0, decimal.MaxValue, string.Format(Messages.exception_Invalido, "valor", GetType().Name));
            AssertionConcern.AssertArgumentRange(valorIof, 0, decimal.MaxValue, string.Format(Messages.exception_Invalido, "valorIof", GetType().Name));

            // Assigned again only after every check has passed, even though the base constructor
            // already received the same tax objects.
            PIS = pis;
            COFINS = cofins;
            Percentual = percentual;
            IPI = ipi;
            ValorBaseCalculo = valorBaseCalculo;
            ValorDespesaAduaneira = valorDespesaAduaneira;
            Valor = valor;
            ValorIOF = valorIof;
            Declaracoes = declaracoesIEnumerable;
        }

        /// <summary>
        /// Performs no validation and assigns no import field itself; it only passes the instance
        /// to the inherited SetarItem, which the full constructor does not call directly.
        /// </summary>
        public ItemDocumentoFiscalEntradaProdutoImportacao()
            : base()
        {
            SetarItem(this);
        }

        #endregion Construtores

        #region Propriedades

        /// <summary>
        /// With protected setters, only this class or a subclass can change the import amounts
        /// after construction.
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

        public virtual IEnumerable<DeclaracaoImportacao> Declaracoes
        {
            get { return declaracoes; }
            protected set { declaracoes = value; }
        }

        /// <summary>
        /// Adds the import Valor to the inherited net total, e.g. base 1000 plus Valor 150 gives
        /// 1150; ValorIOF and ValorBaseCalculo are not added here.
        /// </summary>
        public override decimal TotalLiquido
        {
            get { return base.TotalLiquido + this.Valor; }
        }

        /// <summary>
        /// Extends the inherited reform-tax base with the customs expense and Valor, e.g. 1000 +
        /// ValorDespesaAduaneira 50 + Valor 150 = 1200.
        /// </summary>
        public override decimal ValorParaCalculoBaseImpostoReformaTributaria
        {
            get { return base.ValorParaCalculoBaseImpostoReformaTributaria + this.ValorDespesaAduaneira + Valor; }
        }

        #endregion Propriedades

        #region Métodos

        protected override decimal SomarImpostos()
        {
            // The reset runs before the tax objects are bound and before the base sum, so the base
            // calculation always follows it.
            ZerarValoresImpostos();

            // IPI and Percentual receive this item before summing; if either is null at this
            // point, the call throws NullReferenceException.
            IPI.SetarItem(this);
            Percentual.SetarItem(this);

            return base.SomarImpostos();
        }

        #endregion
    }
}
#pragma warning restore 1591
