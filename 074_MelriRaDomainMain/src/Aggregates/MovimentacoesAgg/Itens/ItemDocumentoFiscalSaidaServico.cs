/*
 * Models one service line on an outgoing fiscal document, adding to the base item the ISS tax
 * object, an optional technician, municipal codes and discount limits. Deduction totals are built
 * from the inherited PIS and COFINS objects plus the values on the ISS object. The ISS getter
 * binds that object to this item on every read. Commission is computed only when a physical-person
 * technician is set, and the reform-tax sum collects PIS, COFINS and ISS contributions before
 * delegating to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Right;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public class ItemDocumentoFiscalSaidaServico : ItemDocumentoFiscalSaida, IItemComissao, IItemDocumentoFiscalServicoSaida
    {
        #region Fields

        /// <summary>
        /// Holds whichever ISS variant was passed in, normal or retained; it is read through ISS,
        /// and the reform-tax sum uses it directly.
        /// </summary>
        private IISS _issRetido;
        private PessoaHistorico _tecnico;
        private readonly ICondicaoEspecial _condicaoEspecial;
        /// <summary>
        /// Percentage of TotalBruto allowed as discount; zero means no percentage cap, as worked
        /// out in ValorLimiteDesconto.
        /// </summary>
        private readonly decimal _limiteDesconto;
        private bool _permiteDesconto;

        #endregion

        #region Properties

        public virtual PessoaHistorico Tecnico
        {
            get { return _tecnico; }
            // Keeps TecnicoReferencia in step with the technician, using ObjectId.Empty when it is
            // cleared to null.
            protected set
            {
                _tecnico = value;
                TecnicoReferencia = _tecnico == null ? ObjectId.Empty : _tecnico.PessoaReferencia;
            }
        }

        public virtual int CodigoIbgeMunicipioOcorrencia { get; protected set; }

        public virtual int CodigoIbgeMunicipioIncidencia { get; protected set; }

        /// <summary>
        /// Deductions that reduce the net amount, honouring each tax's abatement flag.
        /// </summary>
        public virtual decimal TotalDeducoes
        {
            get
            {
                // PIS or COFINS counts only when its object implements IAbaterValorPisCofins with
                // the flag false; a missing interface or a true flag contributes zero.
                var abaterPis = HelperObject.To<IAbaterValorPisCofins>(PIS);
                var valorPis = HelperObject.To<CadastrosAgg.TributacoesFederal.IPI.IValor>(PIS);
                var abaterCofins = HelperObject.To<IAbaterValorPisCofins>(COFINS);
                var valorCofins = HelperObject.To<CadastrosAgg.TributacoesFederal.IPI.IValor>(COFINS);

                // Example: PIS 6.50 (flag false), COFINS 30 (flag true), INSS 11, CSLL 10
                // (abated), IRRF 15 (not abated), CPP 8 gives 6.50 + 0 + 11 + 0 + 15 + 0 = 32.50.
                // INSS is always added, and CPP only when it exceeds 10.
                var retorno = (((abaterPis == null || abaterPis.AbaterValorPisCofinsDoTotalLiquido) ? decimal.Zero : (valorPis == null ? decimal.Zero : valorPis.Valor)) +
                ((abaterCofins == null || abaterCofins.AbaterValorPisCofinsDoTotalLiquido) ? decimal.Zero : (valorCofins == null ? decimal.Zero : valorCofins.Valor)) +
                (ISS.ValorInss +
                (ISS.AbaterValorCsllDoTotalLiquido ? decimal.Zero : ISS.ValorCsll) +
                (ISS.AbaterValorIrrfDoTotalLiquido ? decimal.Zero : ISS.ValorIrrf) +
                (ISS.ValorCpp > 10 ? ISS.ValorCpp : decimal.Zero)));

                // Retained ISS is added only when ISS implements IISSRetido, its threshold has a
                // value and Total is strictly above it. With a threshold of 800 and ValorIss 50, a
                // Total of 1000 adds 50, while a Total of exactly 800 adds nothing.
                var issRetido = HelperObject.To<IISSRetido>(ISS);
                var valorIniciarRetencaoIss = issRetido == null ? (decimal?)null : issRetido.ValorIniciarRetencaoIss;

                retorno = retorno + ((valorIniciarRetencaoIss.HasValue && Total > valorIniciarRetencaoIss.Value) ? issRetido.ValorIss : decimal.Zero);
                return retorno;
            }
        }

        /// <summary>
        /// Gross sum of every withholding, ignoring the abatement flags and the ISS retention
        /// threshold; CPP still counts only above 10.
        /// </summary>
        public virtual decimal TotalDeducoesCalculado
        {
            get
            {
                var valorPis = HelperObject.To<CadastrosAgg.TributacoesFederal.IPI.IValor>(PIS);
                var valorCofins = HelperObject.To<CadastrosAgg.TributacoesFederal.IPI.IValor>(COFINS);

                var superRetorno = ((valorPis == null ? decimal.Zero : valorPis.Valor) +
                (valorCofins == null ? decimal.Zero : valorCofins.Valor) +
                ISS.ValorInss +
                ISS.ValorCsll +
                ISS.ValorIrrf +
                (ISS.ValorCpp > 10 ? ISS.ValorCpp : decimal.Zero));

                return superRetorno;
            }
        }

        public override Tributacao Tributacao
        {
            get
            {
                // The tax regime comes from the ISS CST rather than from any product-level
                // setting.
                return ISS.CstIss.Tipo;
            }
        }

        public override decimal Aliquota
        {
            get
            {
                // Only the normal ISS variant carries a rate, so retained or other variants report
                // zero.
                var issNormal = HelperObject.To<IISSNormal>(ISS);
                return (issNormal == null ? decimal.Zero : issNormal.Percentual);
            }
        }

        /// <summary>
        /// Every read calls SetarItem(this) before returning, so the ISS object is tied to this
        /// item before any of its values are used; this requires _issRetido to have been set.
        /// </summary>
        public virtual IISS ISS { get { _issRetido.SetarItem(this); return _issRetido; } protected set { _issRetido = value; } }

        public virtual string CodigoTributacaoMunicipio { get; protected set; }

        public virtual string DescritivoConcatenado { get; protected set; }

        public virtual ServicoHistorico Servico
        {
            get { return ProdutoServico as ServicoHistorico; }
        }

        #endregion

        #region Constructors

        public ItemDocumentoFiscalSaidaServico(
            decimal quantidade, int decimaisQuantidade, decimal precoUnitario, int decimaisPrecoUnitario, decimal descontoDigitado, decimal descontoProporcional, decimal outrasDespesasDigitado,
            decimal outrasDespesasProporcional, decimal frete, decimal seguro, DateTime dataHora, string observacao, ProdutoServicoHistorico produtoServico,
            ObjectId produtoServicoEmpresaReferencia, NCMNBS ncmNbs, PessoaHistorico empresa, PessoaHistorico destinatario, bool cancelado,
            string observacaoDigitada, PessoaHistorico tecnico, TabelaPreco tabelaPreco, int codigoIbgeMunicipioOcorrencia, int codigoIbgeMunicipioIncidencia,
            OperacaoFiscal operacaoFiscal, IISS iss, IPISCOFINS pis, IPISCOFINS cofins, IEnumerable<Autorizacao> autorizacoes,
            ICondicaoEspecial condicaoEspecial, decimal limiteDesconto, string numeroPedidoCompra, string numeroItemPedidoCompra, string codigoTributacaoMunicipio, ObjectId departamentoReferencia, string descritivoConcatenado,
            IPercentualReformaTributaria percentualReformaTributaria, bool vendaOrgaoGovernamental, decimal percentualReducaoAliquota, Segmentacao segmentacao, bool permiteDesconto = true)
         : base(quantidade, decimaisQuantidade, precoUnitario, decimaisPrecoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, frete, seguro, dataHora, observacao,
            produtoServico, produtoServicoEmpresaReferencia, ncmNbs, empresa, destinatario, cancelado, observacaoDigitada, tabelaPreco, pis, cofins, autorizacoes, numeroPedidoCompra, numeroItemPedidoCompra, departamentoReferencia, percentualReformaTributaria, vendaOrgaoGovernamental, percentualReducaoAliquota, segmentacao)
        {
            // OperacaoFiscal is mandatory, while the technician may be null but otherwise must be
            // a FisicaHistorico, the type ObterComissaoItem relies on.
            MelriRa.Infrastructure.Crosscutting.Validation.AssertionConcern.AssertArgumentNotNull(operacaoFiscal, string.Format(Messages.exception_NaoPodeSerNulo, "OperacaoFiscal", this.GetType().Name));
            MelriRa.Infrastructure.Crosscutting.Validation.AssertionConcern.AssertArgumentTrue(MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.IsNull(tecnico) || tecnico is FisicaHistorico, string.Format(Messages.exception_Invalido, "tecnico", this.GetType().Name));

            // Assigned to the field directly, so SetarItem is not called until ISS is first read.
            this._issRetido = iss;
            this.OperacaoFiscal = operacaoFiscal;
            // Set through the property so that TecnicoReferencia is filled at construction.
            this.Tecnico = tecnico;
            CodigoIbgeMunicipioOcorrencia = codigoIbgeMunicipioOcorrencia;
            CodigoIbgeMunicipioIncidencia = codigoIbgeMunicipioIncidencia;
            _condicaoEspecial = condicaoEspecial;
            _limiteDesconto = limiteDesconto;
            PermiteDesconto = permiteDesconto;
            CodigoTributacaoMunicipio = codigoTributacaoMunicipio;
            DescritivoConcatenado = descritivoConcatenado;
        }

        /// <summary>
        /// Sets nothing, leaving the ISS field null and the technician unset.
        /// </summary>
        public ItemDocumentoFiscalSaidaServico() { }

        #endregion

        #region Methods

        /// <summary>
        /// Returns null instead of a commission in three cases: no physical technician, a product
        /// commission percentage of zero or less, or a calculation base of exactly zero.
        /// </summary>
        public virtual ItemComissao ObterComissaoItem()
        {
            var tecnico = (this.Tecnico as FisicaHistorico);
            decimal baseCalculo;
            decimal percentual;

            if (MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.IsNull(tecnico))
                return null;

            percentual = ((this.ProdutoServico).PercentualComissao);
            if (percentual <= decimal.Zero)
                return null;

            // The base depends on the technician's own settings, which are also the source of the
            // commission type passed to the builder below.
            baseCalculo = ObterBaseCalculoComissao(tecnico.Tecnico);
            if (baseCalculo == decimal.Zero)
                return null;

            // Abatement is always disabled for service-item commissions built here.
            return (ItemComissao.Criar().ComBaseCalculo(baseCalculo).ComPercentual(percentual).ComColaborador(tecnico).ComTipoComissao(tecnico.Tecnico.Comissao).ComAbatimentoComissao(false).Build());
        }

        public virtual ICondicaoEspecial CondicaoEspecial
        {
            get { return _condicaoEspecial; }
        }

        public virtual decimal LimiteDesconto
        {
            get { return _limiteDesconto; }
        }

        public override decimal ValorLimiteDesconto
        {
            get
            {
                // With no limit or with the right to sell above the discount limit, the cap is
                // TotalBruto minus one cent, so the line can never be discounted to zero.
                // Otherwise it is a percentage: a TotalBruto of 200 with a LimiteDesconto of 15
                // gives 30.
                return (LimiteDesconto == 0 || Autorizacoes.Any(x => x.Direito.Valor == Direitos.bPermitirVenderAcimaDoLimiteDeDesconto) ? TotalBruto - 0.01M :
                    (TotalBruto * LimiteDesconto) / 100);
            }
        }

        public virtual bool PermiteDesconto
        {
            get { return _permiteDesconto; }
            protected set { _permiteDesconto = value; }
        }

        public virtual decimal InssRetido
        {
            // Reported only for retained ISS; a normal ISS yields zero even if it holds an INSS
            // value.
            get { return !HelperObject.Is<IISSRetido>(ISS) ? decimal.Zero : (ISS.ValorInss); }
        }

        /// <summary>
        /// The reset runs before the additions, so the base sum sees only what this call adds.
        /// Absent PIS, COFINS or ISS objects are skipped by the null-conditional calls.
        /// </summary>
        protected override decimal SomarImpostosReformaTributaria()
        {
            ZerarValoresImpostosReformaTributaria();

            _pis?.AdicionarImpostoReformaTributaria(TipoImpostoReformaTributaria.PIS, this);
            _cofins?.AdicionarImpostoReformaTributaria(TipoImpostoReformaTributaria.COFINS, this);
            _issRetido?.AdicionarImpostoReformaTributaria(this);

            return base.SomarImpostosReformaTributaria();
        }

        #endregion

    }
}
