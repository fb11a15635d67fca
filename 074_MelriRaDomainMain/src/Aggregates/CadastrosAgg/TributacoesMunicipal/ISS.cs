/*
 * Holds the municipal service-tax settings for a document item, and works out the withheld amounts
 * from whichever item is currently bound. The protected constructor validates and stores the
 * configuration: the CST, the CSLL, INSS, CPP and IRRF rates, the flags and the fiscal-operation
 * reference. Computed values such as ValorCsll and ValorIrrf are read on demand from Item, so
 * SetarItem must run first, or they come out as zero. OperacaoFiscal stays null until
 * PreencherOperacaoFiscal resolves it from OperacaoFiscalReferencia.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal {
    public abstract class ISS : IISS {
        #region Fields
        /// <summary>
        /// Null until SetarItem is called; the value getters fall back to zero when it is null.
        /// </summary>
        protected IItemDocumentoAuxiliar Item;
        private IndicadorExigibilidade _indicadorExigibilidade;
        private TipoTributacaoIss _tipoTributacaoIss;
        private TipoImunidade _tipoImunidade;
        private CSTISS _cstIss;
        private ObjectId _operacaoFiscalReferencia;
        /// <summary>
        /// Stored as an int code rather than a bool: 1 means true and 2 means false, as set in the
        /// constructor.
        /// </summary>
        private int _indicadorIncentivoFiscal;
        private string _numeroProcesso;
        private decimal _aliquotaCsll;
        private decimal _aliquotaInss;
        private decimal _aliquotaCpp;
        private NaturezaTributacaoIss _naturezaTributacaoIss;
        private bool _abaterValorCsllDoTotalLiquido;
        private decimal _percentualSimplesNacional;
        private bool _truncarValorImposto;
        private OperacaoFiscal _operacaoFiscal;
        private decimal _percentualIrrf;
        private decimal _valorDispensaIrrf;
        private bool _abaterValorIrrfDoTotalLiquido;
        #endregion Fields

        #region Properties

        public virtual CSTISS CstIss {
            get { return _cstIss; }
            protected set { _cstIss = value; }
        }

        public virtual ObjectId OperacaoFiscalReferencia {
            get { return _operacaoFiscalReferencia; }
            protected set { _operacaoFiscalReferencia = value; }
        }

        public virtual int IndicadorIncentivoFiscal {
            get { return _indicadorIncentivoFiscal; }
            protected set { _indicadorIncentivoFiscal = value; }
        }

        public virtual IndicadorExigibilidade IndicadorExigibilidade {
            // A stored enum zero (default) counts as unset and is reported as
            // AtividadeTributavelSemDeducao, so an object built with the parameterless constructor
            // still returns a usable value.
            get { return (_indicadorExigibilidade != default(IndicadorExigibilidade)) ? _indicadorExigibilidade : IndicadorExigibilidade.AtividadeTributavelSemDeducao; }
            protected set { _indicadorExigibilidade = value; }
        }

        public virtual string NumeroProcesso {
            get { return _numeroProcesso; }
            protected set { _numeroProcesso = value; }
        }

        public virtual decimal AliquotaCsll {
            get { return _aliquotaCsll; }
            protected set { _aliquotaCsll = value; }
        }

        public virtual decimal AliquotaInss {
            get { return _aliquotaInss; }
            protected set { _aliquotaInss = value; }
        }

        public virtual decimal AliquotaCpp {
            get { return _aliquotaCpp; }
            protected set { _aliquotaCpp = value; }
        }

        public virtual decimal ValorCsll {
            // With no item bound, the base passed to CalculoService is zero rather than the call
            // failing on null.
            get { return CalculoService.CalcularValorImposto(Item?.ValorParaCalculoBaseImposto ?? decimal.Zero, AliquotaCsll); }
        }

        public virtual decimal ValorInss {
            get { return CalculoService.CalcularValorImposto(Item?.ValorParaCalculoBaseImposto ?? decimal.Zero, AliquotaInss); }
        }

        public virtual decimal ValorCpp {
            // CPP is based on the item's TotalBruto, not on ValorParaCalculoBaseImposto as CSLL
            // and INSS are.
            get { return CalculoService.CalcularValorImposto(Item?.TotalBruto ?? decimal.Zero, AliquotaCpp); }
        }

        public virtual TipoTributacaoIss TipoTributacaoIss {
            // Same fallback as IndicadorExigibilidade: an unset value reads as
            // EmMunicipioOuEmParteDele.
            get { return (_tipoTributacaoIss != default(TipoTributacaoIss)) ? _tipoTributacaoIss : TipoTributacaoIss.EmMunicipioOuEmParteDele; }
            protected set { _tipoTributacaoIss = value; }
        }

        public virtual NaturezaTributacaoIss NaturezaTributacaoIss {
            get { return _naturezaTributacaoIss; }
            protected set { _naturezaTributacaoIss = value; }
        }

        #endregion Properties

        #region MetodosPublicos

        /// <summary>
        /// Derived types pass every setting through here; the checks run before any field is
        /// assigned.
        /// </summary>
        protected ISS(CSTISS cstIss,
           ObjectId operacaoFiscalReferencia,
           decimal aliquotaCsll,
           decimal aliquotaInss,
           decimal aliquotaCpp,
           IndicadorExigibilidade indicadorExigibilidade,
           bool indicadorIncentivoFiscal,
           TipoTributacaoIss tipoTributacaoIss,
           NaturezaTributacaoIss naturezaTributacaoIss,
           bool abaterValorCsllDoTotalLiquido,
           string numeroProcesso,
           decimal percentualSimplesNacional,
           bool truncarValorImposto,
           decimal percentualIrrf,
           decimal valorDispensaIrrf,
           bool abaterValorIrrfDoTotalLiquido,
           TipoImunidade tipoImunidade
        ) {

            // A null CST and a default or empty operation reference are both checked, and each
            // message names the concrete type via GetType().Name.
            AssertionConcern.AssertArgumentNotNull(cstIss, string.Format(Messages.exception_NaoPodeSerNulo, "CstIss", GetType().Name));
            AssertionConcern.AssertArgumentFalse(operacaoFiscalReferencia.IsDefaultOrEmpty(),
                string.Format(Messages.exception_Invalido,
                        "OperacaoFiscal", GetType().Name));

            CstIss = cstIss;
            OperacaoFiscalReferencia = operacaoFiscalReferencia;
            AliquotaCsll = aliquotaCsll;
            AliquotaInss = aliquotaInss;
            AliquotaCpp = aliquotaCpp;
            IndicadorExigibilidade = indicadorExigibilidade;
            // Example: true is stored as 1 and false as 2; ObterIndicadorIncentivoFiscal turns
            // this back into a bool.
            IndicadorIncentivoFiscal = (indicadorIncentivoFiscal) ? 1 : 2;
            TipoTributacaoIss = tipoTributacaoIss;
            NaturezaTributacaoIss = naturezaTributacaoIss;
            AbaterValorCsllDoTotalLiquido = abaterValorCsllDoTotalLiquido;
            NumeroProcesso = numeroProcesso;
            PercentualSimplesNacional = percentualSimplesNacional;
            TruncarValorImposto = truncarValorImposto;
            PercentualIrrf = percentualIrrf;
            ValorDispensaIrrf = valorDispensaIrrf;
            AbaterValorIrrfDoTotalLiquido = abaterValorIrrfDoTotalLiquido;
            TipoImunidade = tipoImunidade;
        }

        /// <summary>
        /// Leaves every field at its default and runs none of the constructor checks; only the
        /// getters with fallbacks return non-default values.
        /// </summary>
        public ISS() {
        }

        public override string ToString() {
            return string.Format("{0}", GetType().Name);
        }

        /// <summary>
        /// Replaces any earlier item, and every computed value read afterwards uses the new one.
        /// </summary>
        public virtual void SetarItem(IItemDocumentoAuxiliar item) {
            Item = item;
        }

        public virtual bool ObterIndicadorIncentivoFiscal() {
            // Any code other than 1 reads as false, including the 0 left by the parameterless
            // constructor.
            return (IndicadorIncentivoFiscal == 1);
        }

        public virtual bool AbaterValorCsllDoTotalLiquido {
            get { return _abaterValorCsllDoTotalLiquido; }
            protected set { _abaterValorCsllDoTotalLiquido = value; }
        }

        public virtual decimal PercentualSimplesNacional {
            get { return _percentualSimplesNacional; }
            protected set { _percentualSimplesNacional = value; }
        }

        public virtual bool TruncarValorImposto {
            get { return _truncarValorImposto; }
            protected set { _truncarValorImposto = value; }
        }

        public virtual OperacaoFiscal OperacaoFiscal {
            get { return _operacaoFiscal; }
            protected set { _operacaoFiscal = value; }
        }

        /// <summary>
        /// Follows the ShouldSerialize{Property} naming pattern, so serializers that honor it leave
        /// out the resolved OperacaoFiscal object.
        /// </summary>
        public virtual bool ShouldSerializeOperacaoFiscal() {
            return false;
        }

        public virtual decimal PercentualIrrf {
            get { return _percentualIrrf; }
            protected set { _percentualIrrf = value; }
        }

        public virtual decimal ValorDispensaIrrf {
            get { return _valorDispensaIrrf; }
            protected set { _valorDispensaIrrf = value; }
        }

        /// <summary>
        /// IRRF uses Item.Total as its base and requires a destinatario; without an item or a
        /// destinatario it is zero.
        /// </summary>
        public virtual decimal ValorIrrf {
            get {
                decimal valorImposto;

                if (Item == null)
                    return decimal.Zero;

                if (Item.Destinatario == null)
                    return decimal.Zero;

                valorImposto = CalculoService.CalcularValorImposto(Item.Total, PercentualIrrf);

                // The exemption threshold is inclusive. Example: with ValorDispensaIrrf 10, a
                // computed 10 returns zero, while a computed 15 returns 15 in full, not 5.
                if (valorImposto <= ValorDispensaIrrf)
                    return decimal.Zero;

                return valorImposto;
            }
        }

        public virtual TipoImunidade TipoImunidade {
            // An unset value reads as SemImunidade.
            get { return (_tipoImunidade != default(TipoImunidade)) ? _tipoImunidade : TipoImunidade.SemImunidade; }
            protected set { _tipoImunidade = value; }
        }

        public virtual bool AbaterValorIrrfDoTotalLiquido {
            get { return _abaterValorIrrfDoTotalLiquido; }
            protected set { _abaterValorIrrfDoTotalLiquido = value; }
        }

        public virtual void PreencherOperacaoFiscal(IEnumerable<OperacaoFiscal> operacoesFiscais) {
            // Matches by Id against the stored reference. With no match the property becomes null,
            // and with duplicate ids the first match in the sequence wins.
            OperacaoFiscal = operacoesFiscais.FirstOrDefault(a => a.Id.Equals(OperacaoFiscalReferencia));
        }

        public virtual void AdicionarImpostoReformaTributaria(IItemDocumentoAuxiliar item) {
            // Works on the item passed in, not on the bound Item. When converting this object to
            // IISSNormal yields null, a zero amount is added under PISIBSMunicipal.
            item.AdicionarImpostoReformaTributaria(TipoImpostoReformaTributaria.PISIBSMunicipal, HelperObject.To<IISSNormal>(this)?.ValorIss ?? decimal.Zero);
        }
        #endregion MetodosPublicos
    }
}
