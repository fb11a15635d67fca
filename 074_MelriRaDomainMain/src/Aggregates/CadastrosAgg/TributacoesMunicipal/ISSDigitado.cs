/*
 * Holds ISS tax data typed in by hand for a document item, along with the CSLL, INSS, CPP and IRRF
 * rates and values, the exigibility and taxation settings, and the Simples Nacional percentage.
 * The full constructor sets every value at once. All setters are protected, so outside code can
 * only read the values afterwards. Two enum properties fall back to defaults when their backing
 * field is zero, so an object built with the empty constructor still reports a usable exigibility
 * and taxation type. AdicionarImpostoReformaTributaria passes an ISS amount on to the item under
 * the Outros tax type.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal
{
    public class ISSDigitado : IISSDigitado, IISS
    {
        /// <summary>
        /// Zero here means no value was set, and the property getter then returns a default
        /// instead.
        /// </summary>
        private IndicadorExigibilidade _indicadorExigibilidade;

        private TipoTributacaoIss _tipoTributacaoIss;

        #region
        public ISSDigitado(CSTISS cstIss, ObjectId operacaoFiscalReferencia, decimal aliquotaCsll, decimal valorCsll, decimal aliquotaInss, decimal valorInss, decimal aliquotaCpp, decimal valorCpp, IndicadorExigibilidade indicadorExigibilidade, bool indicadorIncentivoFiscal, TipoTributacaoIss tipoTributacaoIss, NaturezaTributacaoIss naturezaTributacaoIss, bool abaterValorCsllDoTotalLiquido, string numeroProcesso, decimal percentualSimplesNacional, bool truncarValorImposto, decimal percentualIrrf, decimal valorDispensaIrrf, decimal valorIrrf, bool abaterValorIrrfDoTotalLiquido, TipoImunidade tipoImunidade)
        {
            CstIss = cstIss;
            OperacaoFiscalReferencia = operacaoFiscalReferencia;
            AliquotaCsll = aliquotaCsll;
            ValorCsll = valorCsll;
            AliquotaInss = aliquotaInss;
            ValorInss = valorInss;
            AliquotaCpp = aliquotaCpp;
            ValorCpp = valorCpp;
            IndicadorExigibilidade = indicadorExigibilidade;
            // Stored as 1 for true and 2 for false. ObterIndicadorIncentivoFiscal treats only 1 as
            // true, so the 0 left by the empty constructor also reads as false.
            IndicadorIncentivoFiscal = indicadorIncentivoFiscal ? 1 : 2;
            TipoTributacaoIss = tipoTributacaoIss;
            NaturezaTributacaoIss = naturezaTributacaoIss;
            AbaterValorCsllDoTotalLiquido = abaterValorCsllDoTotalLiquido;
            NumeroProcesso = numeroProcesso;
            PercentualSimplesNacional = percentualSimplesNacional;
            TruncarValorImposto = truncarValorImposto;
            PercentualIrrf = percentualIrrf;
            ValorIrrf = valorIrrf;
            ValorDispensaIrrf = valorDispensaIrrf;
            AbaterValorIrrfDoTotalLiquido = abaterValorIrrfDoTotalLiquido;
            TipoImunidade = tipoImunidade;
        }
        /// <summary>
        /// Leaves every value at its default: numbers are zero, strings are null, and the two enum
        /// getters return their fallbacks.
        /// </summary>
        public ISSDigitado()
        {

        }
        public virtual int IndicadorIncentivoFiscal { get; protected set; }

        public virtual IndicadorExigibilidade IndicadorExigibilidade
        {
            // Any zero value, including one passed explicitly to the constructor, comes back as
            // Exigivel.
            get { return _indicadorExigibilidade != 0 ? _indicadorExigibilidade : IndicadorExigibilidade.Exigivel; }
            protected set { _indicadorExigibilidade = value; }
        }

        public virtual string NumeroProcesso { get; protected set; }

        public virtual TipoTributacaoIss TipoTributacaoIss
        {
            // Same fallback rule as IndicadorExigibilidade: a zero backing field is reported as
            // DeterminadoMunicipio.
            get { return _tipoTributacaoIss != 0 ? _tipoTributacaoIss : TipoTributacaoIss.DeterminadoMunicipio; }
            protected set { _tipoTributacaoIss = value; }
        }

        public virtual NaturezaTributacaoIss NaturezaTributacaoIss { get; protected set; }

        public virtual decimal PercentualSimplesNacional { get; protected set; }

        public virtual CSTISS CstIss { get; protected set; }

        public virtual ObjectId OperacaoFiscalReferencia { get; protected set; }

        public virtual decimal AliquotaCsll { get; protected set; }

        public virtual decimal ValorCsll { get; protected set; }

        public virtual decimal AliquotaInss { get; protected set; }

        public virtual decimal ValorInss { get; protected set; }

        public virtual decimal AliquotaCpp { get; protected set; }

        public virtual decimal ValorCpp { get; protected set; }

        #endregion

        /// <summary>
        /// Converts the stored 1/2 code back into a bool for callers.
        /// </summary>
        public virtual bool ObterIndicadorIncentivoFiscal() => IndicadorIncentivoFiscal == 1;

        public virtual bool AbaterValorCsllDoTotalLiquido { get; protected set; }

        public virtual bool TruncarValorImposto { get; protected set; }

        #region IRRF implementation
        public virtual decimal PercentualIrrf { get; protected set; }

        public virtual decimal ValorDispensaIrrf { get; protected set; }

        public virtual decimal ValorIrrf { get; protected set; }

        public virtual bool AbaterValorIrrfDoTotalLiquido { get; protected set; }

        public virtual TipoImunidade TipoImunidade { get; protected set; }

        #endregion


        public virtual void AdicionarImpostoReformaTributaria(IItemDocumentoAuxiliar item)
        {
            // If To<IISSNormal>() yields null, the null-conditional chain ends in null and the ??
            // gives decimal.Zero, so the item receives an Outros entry of zero.
            item.AdicionarImpostoReformaTributaria(TipoImpostoReformaTributaria.Outros, this.To<IISSNormal>()?.ValorIss ?? decimal.Zero);
        }

        public override string ToString()
        {
            // Uses the runtime type, so a subclass instance reports its own class name rather than
            // ISSDigitado.
            return string.Format("{0}", this.GetType().Name);
        }

        /// <summary>
        /// Has an empty body here, so calling it leaves the item unchanged. Being virtual, a
        /// subclass can override it.
        /// </summary>
        public virtual void SetarItem(IItemDocumentoAuxiliar item)
        {

        }
    }
}
