/*
 * Carries the data of one transport document between layers: its numbering, model, dates, fiscal
 * operation, status, issuer, access keys, tax rates, totals, linked movements, route
 * municipalities, accounting and payment settings, plus option lists for model, freight mode,
 * accounts and payment forms. Nearly every reference-typed property has a backing field that
 * starts with an empty string, an empty sequence or a "Null" variant of its type, and a setter
 * that rejects null. So a fresh or deserialized-then-filled instance can be read member by member
 * without null checks. The two methods only adjust state already exposed by properties, and
 * nothing here requires calls in a particular order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    /// <summary>
    /// Declares MovimentacaoCtrcDtoNull as a known type, so a DataContractSerializer accepts that
    /// subtype wherever MovimentacaoCtrcDto is declared.
    /// </summary>
    [KnownType(typeof(MovimentacaoCtrcDtoNull))]

    public class MovimentacaoCtrcDto : EntityDto
    {
        public virtual Int32 Numero { get; set; }
        /// <summary>
        /// Starts as an empty string so Serie has a value before anything is assigned.
        /// </summary>
        private String m_Serie = string.Empty;

        public virtual String Serie

        {

            get { return this.m_Serie; }

            // Null throws ArgumentNullException instead of being stored; to clear the value,
            // assign string.Empty.
            set { this.m_Serie = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        private String m_SubSerie = string.Empty;

        public virtual String SubSerie

        {

            get { return this.m_SubSerie; }

            set { this.m_SubSerie = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        /// <summary>
        /// Starts as a ModeloDocumentoFiscalDtoNull instance, so Modelo already refers to an object
        /// on a new instance.
        /// </summary>
        private ModeloDocumentoFiscalDto m_Modelo = new ModeloDocumentoFiscalDtoNull();

        public virtual ModeloDocumentoFiscalDto Modelo

        {

            get { return this.m_Modelo; }

            set { this.m_Modelo = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        /// <summary>
        /// DateTime.MinValue equals default(DateTime), so both dates hold that value until
        /// assigned; code that tests for a missing date must compare against it.
        /// </summary>
        public virtual DateTime DataEmissao { get; set; } = DateTime.MinValue;
        public virtual DateTime DataUtilizacao { get; set; } = DateTime.MinValue;
        private OperacaoFiscalDto m_OperacaoFiscal = new OperacaoFiscalDtoNull();

        public virtual OperacaoFiscalDto OperacaoFiscal

        {

            get { return this.m_OperacaoFiscal; }

            set { this.m_OperacaoFiscal = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        /// <summary>
        /// Neither TipoCte nor SituacaoCtrc has an initializer, so each starts at the enum member
        /// whose value is 0.
        /// </summary>
        public virtual TipoCte TipoCte { get; set; }
        /// <summary>
        /// Unlike the other single-object properties, this one starts as a plain CodigoDescricaoDto
        /// rather than a "Null" variant.
        /// </summary>
        private CodigoDescricaoDto m_ModalidadeFrete = new CodigoDescricaoDto();

        public virtual CodigoDescricaoDto ModalidadeFrete

        {

            get { return this.m_ModalidadeFrete; }

            set { this.m_ModalidadeFrete = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        public virtual SituacaoCtrc SituacaoCtrc { get; set; }
        /// <summary>
        /// Stored independently of SituacaoCtrc; changing the enum does not update this text, and
        /// the two can disagree.
        /// </summary>
        private String m_SituacaoToText = string.Empty;

        public virtual String SituacaoToText

        {

            get { return this.m_SituacaoToText; }

            set { this.m_SituacaoToText = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        private PessoaDto m_Emissor = new PessoaDtoNull();

        public virtual PessoaDto Emissor

        {

            get { return this.m_Emissor; }

            set { this.m_Emissor = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        private String m_ChaveCte = string.Empty;

        public virtual String ChaveCte

        {

            get { return this.m_ChaveCte; }

            set { this.m_ChaveCte = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        private String m_ChaveCteReferenciada = string.Empty;

        public virtual String ChaveCteReferenciada

        {

            get { return this.m_ChaveCteReferenciada; }

            set { this.m_ChaveCteReferenciada = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        private PercentualDto m_Percentual = new PercentualDtoNull();

        public virtual PercentualDto Percentual

        {

            get { return this.m_Percentual; }

            set { this.m_Percentual = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        /// <summary>
        /// Pis and Cofins share a type, but each starts with its own PISCOFINSDtoNull instance.
        /// </summary>
        private PISCOFINSDto m_Pis = new PISCOFINSDtoNull();

        public virtual PISCOFINSDto Pis

        {

            get { return this.m_Pis; }

            set { this.m_Pis = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        private PISCOFINSDto m_Cofins = new PISCOFINSDtoNull();

        public virtual PISCOFINSDto Cofins

        {

            get { return this.m_Cofins; }

            set { this.m_Cofins = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        /// <summary>
        /// These totals are plain stored decimals starting at 0; nothing here derives Total or the
        /// other sums from Movimentacoes or from each other.
        /// </summary>
        public virtual Decimal TotalIsento { get; set; }
        public virtual Decimal TotalOutras { get; set; }
        public virtual Decimal TotalServico { get; set; }
        public virtual Decimal TotalDesconto { get; set; }
        public virtual Decimal TotalItens { get; set; }
        public virtual Decimal Total { get; set; }
        /// <summary>
        /// Enumerable.Empty&lt;MovimentacaoDto&gt;() fits this field because IEnumerable&lt;T&gt;
        /// is covariant; the empty default avoids null when enumerating.
        /// </summary>
        private IEnumerable<MovimentacaoBaseDto> m_Movimentacoes = Enumerable.Empty<MovimentacaoDto>();

        public virtual IEnumerable<MovimentacaoBaseDto> Movimentacoes

        {

            get { return this.m_Movimentacoes; }

            // The sequence reference is stored as given, so a deferred LINQ query assigned here is
            // re-evaluated on each enumeration.
            set { this.m_Movimentacoes = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        private IEnumerable<ModeloDocumentoFiscalDto> m_OpcoesModelo = Enumerable.Empty<ModeloDocumentoFiscalDtoNull>();

        /// <summary>
        /// OpcoesModelo and OpcoesModalidadeFrete are not virtual, unlike most other properties, so
        /// derived types cannot override them.
        /// </summary>
        public IEnumerable<ModeloDocumentoFiscalDto> OpcoesModelo

        {

            get { return this.m_OpcoesModelo; }

            set { this.m_OpcoesModelo = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        private IEnumerable<CodigoDescricaoDto> m_OpcoesModalidadeFrete = Enumerable.Empty<CodigoDescricaoDto>();

        public IEnumerable<CodigoDescricaoDto> OpcoesModalidadeFrete

        {

            get { return this.m_OpcoesModalidadeFrete; }

            set { this.m_OpcoesModalidadeFrete = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        private MunicipioDto m_MunicipioInicio = new MunicipioDtoNull();

        public virtual MunicipioDto MunicipioInicio

        {

            get { return this.m_MunicipioInicio; }

            set { this.m_MunicipioInicio = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        private MunicipioDto m_MunicipioFim = new MunicipioDtoNull();

        public virtual MunicipioDto MunicipioFim

        {

            get { return this.m_MunicipioFim; }

            set { this.m_MunicipioFim = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        private String m_CodigoContabil = string.Empty;

        public virtual String CodigoContabil

        {

            get { return this.m_CodigoContabil; }

            set { this.m_CodigoContabil = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        private CentroCustoDto m_CentroCusto = new CentroCustoDtoNull();

        public virtual CentroCustoDto CentroCusto

        {

            get { return this.m_CentroCusto; }

            set { this.m_CentroCusto = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        private PlanoContaDto m_PlanoConta = new PlanoContaDtoNull();

        public virtual PlanoContaDto PlanoConta

        {

            get { return this.m_PlanoConta; }

            set { this.m_PlanoConta = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        private ContaDto m_Conta = new ContaDtoNull();

        public virtual ContaDto Conta

        {

            get { return this.m_Conta; }

            set { this.m_Conta = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        /// <summary>
        /// Starts as an empty sequence of ContaDtoNull, typed as IEnumerable&lt;ContaDto&gt;
        /// through covariance.
        /// </summary>
        private IEnumerable<ContaDto> m_Contas = Enumerable.Empty<ContaDtoNull>();
        public virtual  IEnumerable<ContaDto> Contas {
            get { return this.m_Contas; }

            set { this.m_Contas = value ?? throw new ArgumentNullException(nameof(value)); }
        }
        /// <summary>
        /// Unlike the other collections, this one starts as a new List, so each instance allocates
        /// its own empty list.
        /// </summary>
        private IEnumerable<PagamentoRecebimentoDto> m_Parcelas = new List<PagamentoRecebimentoDto>();

        public virtual IEnumerable<PagamentoRecebimentoDto> Parcelas

        {

            get { return this.m_Parcelas; }

            set { this.m_Parcelas = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        private FormaPagamentoDto m_FormaPagamento = new FormaPagamentoDtoNull();

        public virtual FormaPagamentoDto FormaPagamento

        {

            get { return this.m_FormaPagamento; }

            set { this.m_FormaPagamento = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        /// <summary>
        /// Keeps the selectable payment forms apart from the chosen FormaPagamento; the setter does
        /// not check that the choice is among them.
        /// </summary>
        private IEnumerable<FormaPagamentoDto> m_FormasPagamento = Enumerable.Empty<FormaPagamentoDtoNull>();

        public virtual IEnumerable<FormaPagamentoDto> FormasPagamento

        {

            get { return this.m_FormasPagamento; }

            set { this.m_FormasPagamento = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        /// <summary>
        /// Also written by SetarCancelado; both paths set the same auto-property.
        /// </summary>
        public virtual Boolean Cancelado { get; set; }
        /// <summary>
        /// Starts as an empty sequence of strings, so callers can enumerate Historicos before any
        /// entries are assigned.
        /// </summary>
        private IEnumerable<String> m_Historicos = Enumerable.Empty<String>();

        public virtual IEnumerable<String> Historicos

        {

            get { return this.m_Historicos; }

            set { this.m_Historicos = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        /// <summary>
        /// Starts as a PercentualReformaTributariaDtoNull instance and, like the other object
        /// properties, cannot be set to null.
        /// </summary>
        private PercentualReformaTributariaDto m_PercentualReformaTributaria = new PercentualReformaTributariaDtoNull();

        public virtual PercentualReformaTributariaDto PercentualReformaTributaria

        {

            get { return this.m_PercentualReformaTributaria; }

            set { this.m_PercentualReformaTributaria = value ?? throw new ArgumentNullException(nameof(value)); }

        }
        /// <summary>
        /// Sets the inherited Id to an empty string and leaves every other property, including
        /// nested objects and collections, unchanged.
        /// </summary>
        public void LimparId()
        {
            Id = string.Empty;
        }

        /// <summary>
        /// Has the same effect as assigning Cancelado directly; SituacaoCtrc and SituacaoToText are
        /// not touched, so they can disagree with the flag.
        /// </summary>
        public void SetarCancelado(Boolean cancelado)
        {
            Cancelado = cancelado;
        }
    }
}
