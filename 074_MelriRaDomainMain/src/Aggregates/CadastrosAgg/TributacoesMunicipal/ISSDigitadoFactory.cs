/*
 * Gathers tax values typed in by hand, one setter call at a time, and turns them into one of four
 * concrete IISSDigitado objects chosen by the ISS CST code. Each setter stores its argument in a
 * private field and returns the same factory, so calls can be chained in any order; a setter
 * called twice keeps the last value. Criar then reads every stored field and tests the runtime
 * type of the CST object against the Normal, Retido and Substituto variants in that order, using
 * the Isento variant when none match. Fields never set keep their C# defaults (zero, false, null,
 * the enum's zero value) and are passed on as they are.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal
{
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS;
    using MongoDB.Bson;

    /// <summary>
    /// Holds state between calls, so reusing one instance for several Criar calls carries every
    /// earlier value into the next build unless it is set again.
    /// </summary>
    public class ISSDigitadoFactory
    {
        /// <summary>
        /// Left at default(ObjectId) until SetarOperacaoFiscalReferencia is called, and also after
        /// that call if the string does not parse.
        /// </summary>
        private ObjectId _operacaoFiscalReferencia;
        /// <summary>
        /// Decides which concrete type Criar builds. It stays null until SetarCodigoCstISS is
        /// called.
        /// </summary>
        private MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS.CSTISS _cstIss;
        private decimal _percentual;
        private decimal _percentualBaseCalculo;
        private decimal _percentualIrrf;
        private decimal _valorDispensaIrrf;
        /// <summary>
        /// Used only by the Retido branch of Criar; the other three builds ignore it.
        /// </summary>
        private decimal _valorIniciarRetencaoIss;
        /// <summary>
        /// Passed to the Normal, Retido and Substituto builds, but not to the Isento build. The
        /// same holds for _percentual, _percentualBaseCalculo, _valorBaseCalculo and
        /// _valorReducaoBaseCalculo.
        /// </summary>
        private decimal _valorIss;
        private decimal _valorBaseCalculo;
        private decimal _valorIrrf;
        private decimal _aliquotaInss;
        private decimal _aliquotaCpp;
        private decimal _valorInss;
        private decimal _valorCpp;
        private decimal _aliquotaCsll;
        private decimal _valorCsll;
        /// <summary>
        /// The enum fields start at their zero member when their setter is never called.
        /// </summary>
        private IndicadorExigibilidade _indicadorExigibilidade;
        private bool _indicadorIncentivoFiscal;
        private TipoTributacaoIss _tipoTributacaoIss;
        private NaturezaTributacaoIss _naturezaTributacaoIss;
        private decimal _valorReducaoBaseCalculo;
        private bool _abaterValorIrrfDoTotalLiquido;
        private bool _abaterValorCsllDoTotalLiquido;
        private string _numeroProcesso;
        private decimal _percentualSimplesNacional;
        private bool _truncarValorImposto;
        private TipoImunidade _tipoImunidade;
        /// <summary>
        /// Call this before Criar; without it, the CST-based branching in Criar has no value to
        /// test.
        /// </summary>
        public virtual ISSDigitadoFactory SetarCodigoCstISS(int codigoCstIss)
        {
            // Looks up the value object for the numeric code and casts it to the CSTISS base type.
            // A lookup result of another type throws InvalidCastException here, not later in
            // Criar.
            _cstIss = (MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS.CSTISS)MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS.CSTISSValueObjectService.ObterCSTISSPorCodigo(codigoCstIss);
            return this;
        }
        public virtual ISSDigitadoFactory SetarOperacaoFiscalReferencia(string operacaoFiscalReferencia)
        {
            // The bool that TryParse returns is discarded, so an invalid or null string raises no
            // error. TryParse always assigns its out argument, so a failed parse also replaces any
            // id stored by an earlier call.
            ObjectId.TryParse(operacaoFiscalReferencia, out _operacaoFiscalReferencia);
            return this;
        }
        /// <summary>
        /// Like every setter here, this stores the value exactly as given, with no range or sign
        /// check, and leaves validation to the built object or its callers.
        /// </summary>
        public virtual ISSDigitadoFactory SetarPercentual(decimal percentual)
        {
            _percentual = percentual;
            return this;
        }
        public virtual ISSDigitadoFactory SetarPercentualBaseCalculo(decimal percentualBaseCalculo)
        {
            _percentualBaseCalculo = percentualBaseCalculo;
            return this;
        }
        public virtual ISSDigitadoFactory SetarPercentualIrrf(decimal percentualIrrf)
        {
            _percentualIrrf = percentualIrrf;
            return this;
        }
        public virtual ISSDigitadoFactory SetarValorDispensaIrrf(decimal valorDispensaIrrf)
        {
            _valorDispensaIrrf = valorDispensaIrrf;
            return this;
        }
        public virtual ISSDigitadoFactory SetarValorIniciarRetencaoIss(decimal valorIniciarRetencaoIss)
        {
            _valorIniciarRetencaoIss = valorIniciarRetencaoIss;
            return this;
        }
        public virtual ISSDigitadoFactory SetarValorIss(decimal valorIss)
        {
            _valorIss = valorIss;
            return this;
        }
        public virtual ISSDigitadoFactory SetarValorBaseCalculo(decimal valorBaseCalculo)
        {
            _valorBaseCalculo = valorBaseCalculo;
            return this;
        }
        public virtual ISSDigitadoFactory SetarValorIrrf(decimal valorIrrf)
        {
            _valorIrrf = valorIrrf;
            return this;
        }
        public virtual ISSDigitadoFactory SetarAliquotaInss(decimal aliquotaInss)
        {
            _aliquotaInss = aliquotaInss;
            return this;
        }
        public virtual ISSDigitadoFactory SetarAliquotaCpp(decimal aliquotaCpp)
        {
            _aliquotaCpp = aliquotaCpp;
            return this;
        }
        public virtual ISSDigitadoFactory SetarValorInss(decimal valorInss)
        {
            _valorInss = valorInss;
            return this;
        }
        public virtual ISSDigitadoFactory SetarValorCpp(decimal valorCpp)
        {
            _valorCpp = valorCpp;
            return this;
        }
        public virtual ISSDigitadoFactory SetarAliquotaCsll(decimal aliquotaCsll)
        {
            _aliquotaCsll = aliquotaCsll;
            return this;
        }
        public virtual ISSDigitadoFactory SetarValorCsll(decimal valorCsll)
        {
            _valorCsll = valorCsll;
            return this;
        }
        /// <summary>
        /// Replaces the enum's zero member, which is what Criar passes on when this setter is
        /// skipped.
        /// </summary>
        public virtual ISSDigitadoFactory SetarIndicadorExigibilidade(IndicadorExigibilidade indicadorExigibilidade)
        {
            _indicadorExigibilidade = indicadorExigibilidade;
            return this;
        }
        public virtual ISSDigitadoFactory SetarIndicadorIncentivoFiscal(bool indicadorIncentivoFiscal)
        {
            _indicadorIncentivoFiscal = indicadorIncentivoFiscal;
            return this;
        }
        public virtual ISSDigitadoFactory SetarTipoTributacaoIss(TipoTributacaoIss tipoTributacaoIss)
        {
            _tipoTributacaoIss = tipoTributacaoIss;
            return this;
        }
        public virtual ISSDigitadoFactory SetarNaturezaTributacaoIss(NaturezaTributacaoIss naturezaTributacaoIss)
        {
            _naturezaTributacaoIss = naturezaTributacaoIss;
            return this;
        }
        public virtual ISSDigitadoFactory SetarValorReducaoBaseCalculo(decimal valorReducaoBaseCalculo)
        {
            _valorReducaoBaseCalculo = valorReducaoBaseCalculo;
            return this;
        }
        public virtual ISSDigitadoFactory SetarAbaterValorIrrfDoTotalLiquido(bool abaterValorIrrfDoTotalLiquido)
        {
            _abaterValorIrrfDoTotalLiquido = abaterValorIrrfDoTotalLiquido;
            return this;
        }
        public virtual ISSDigitadoFactory SetarAbaterValorCsllDoTotalLiquido(bool abaterValorCsllDoTotalLiquido)
        {
            _abaterValorCsllDoTotalLiquido = abaterValorCsllDoTotalLiquido;
            return this;
        }
        /// <summary>
        /// Stored without any null or empty check, so a null process number reaches the built
        /// object.
        /// </summary>
        public virtual ISSDigitadoFactory SetarNumeroProcesso(string numeroProcesso)
        {
            _numeroProcesso = numeroProcesso;
            return this;
        }
        public virtual ISSDigitadoFactory SetarPercentualSimplesNacional(decimal percentualSimplesNacional)
        {
            _percentualSimplesNacional = percentualSimplesNacional;
            return this;
        }
        public virtual ISSDigitadoFactory SetarTruncarValorImposto(bool truncarValorImposto)
        {
            _truncarValorImposto = truncarValorImposto;
            return this;
        }
        public virtual ISSDigitadoFactory SetarTipoImunidade(TipoImunidade tipoImunidade)
        {
            _tipoImunidade = tipoImunidade;
            return this;
        }
        /// <summary>
        /// Only the first matching check builds an object, so the order of the three Is tests
        /// decides the result if a CST value matches more than one variant. Every constructor takes
        /// its arguments by position, and many of them are decimals or bools next to each other. A
        /// swapped pair still compiles, so any reordering must be checked against the constructor.
        /// </summary>
        public virtual IISSDigitado Criar()
        {
            // Branches on the type of the stored value object, not on the numeric code given to
            // SetarCodigoCstISS.
            if (MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.Is<MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS.CSTISSNormal>(_cstIss))
            {
                // The converted CST is cast back to the CSTISS base type, whereas the Substituto
                // and Isento branches pass their specific subtype.
                return new ISSNormalDigitado((MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS.CSTISS)_cstIss.ToCSTISSNormal(), _operacaoFiscalReferencia, _aliquotaCsll, _valorCsll, _aliquotaInss, _valorInss, _aliquotaCpp, _valorCpp, _indicadorExigibilidade, _indicadorIncentivoFiscal, _valorIss, _percentual, _percentualBaseCalculo, _valorBaseCalculo, _tipoTributacaoIss, _naturezaTributacaoIss, _valorReducaoBaseCalculo, _abaterValorCsllDoTotalLiquido, _numeroProcesso, _percentualSimplesNacional, _truncarValorImposto, _percentualIrrf, _valorDispensaIrrf, _valorIrrf, _abaterValorIrrfDoTotalLiquido, _tipoImunidade);
            }

            if (MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.Is<MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS.CSTISSRetido>(_cstIss))
            {
                // Unlike the other three builds, this one receives _valorIniciarRetencaoIss,
                // placed between _naturezaTributacaoIss and _valorReducaoBaseCalculo. For example,
                // a code that resolves to a CSTISSRetido lands here, and a value set with
                // SetarValorIniciarRetencaoIss(100m) reaches the object only through this branch.
                return new ISSRetidoDigitado((MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS.CSTISS)_cstIss.ToCSTISSRetido(), _operacaoFiscalReferencia, _aliquotaCsll, _valorCsll, _aliquotaInss, _valorInss, _aliquotaCpp, _valorCpp, _indicadorExigibilidade, _indicadorIncentivoFiscal, _valorIss, _percentual, _percentualBaseCalculo, _valorBaseCalculo, _tipoTributacaoIss, _naturezaTributacaoIss, _valorIniciarRetencaoIss, _valorReducaoBaseCalculo, _abaterValorCsllDoTotalLiquido, _numeroProcesso, _percentualSimplesNacional, _truncarValorImposto, _percentualIrrf, _valorDispensaIrrf, _valorIrrf, _abaterValorIrrfDoTotalLiquido, _tipoImunidade);
            }

            if (MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.Is<MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS.CSTISSSubstituto>(_cstIss))
            {
                // Cast to CSTISSSubstituto itself rather than to the base type, so this
                // constructor's first parameter is typed to the subtype.
                return new ISSSubstitutoDigitado((MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS.CSTISSSubstituto)_cstIss.ToCSTISSSubstituto(), _operacaoFiscalReferencia, _aliquotaCsll, _valorCsll, _aliquotaInss, _valorInss, _aliquotaCpp, _valorCpp, _indicadorExigibilidade, _indicadorIncentivoFiscal, _valorIss, _percentual, _percentualBaseCalculo, _valorBaseCalculo, _tipoTributacaoIss, _naturezaTributacaoIss, _valorReducaoBaseCalculo, _abaterValorCsllDoTotalLiquido, _numeroProcesso, _percentualSimplesNacional, _truncarValorImposto, _percentualIrrf, _valorDispensaIrrf, _valorIrrf, _abaterValorIrrfDoTotalLiquido, _tipoImunidade);
            }

            // Fallback for any CST that is not Normal, Retido or Substituto. No ISS value,
            // percentage, calculation base or base reduction is passed here. Calls to
            // SetarValorIss, SetarPercentual, SetarPercentualBaseCalculo, SetarValorBaseCalculo,
            // SetarValorReducaoBaseCalculo and SetarValorIniciarRetencaoIss therefore have no
            // effect on this result.
            return new ISSIsentoDigitado((MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS.CSTISSIsento)_cstIss.ToCSTISSIsento(), _operacaoFiscalReferencia, _aliquotaCsll, _valorCsll, _aliquotaInss, _valorInss, _aliquotaCpp, _valorCpp, _indicadorExigibilidade, _indicadorIncentivoFiscal, _tipoTributacaoIss, _naturezaTributacaoIss, _abaterValorCsllDoTotalLiquido, _numeroProcesso, _percentualSimplesNacional, _truncarValorImposto, _percentualIrrf, _valorDispensaIrrf, _valorIrrf, _abaterValorIrrfDoTotalLiquido, _tipoImunidade);
        }
    }
}
