/*
 * Collects municipal service-tax settings through chained setters and builds the matching ISS
 * subclass from them. Each Setar method stores one value in a private field and returns the same
 * instance, so calls can come in any order before Criar. Criar checks the runtime type of the
 * stored CST object and builds ISSNormal, ISSRetido or ISSSubstituto, or ISSIsento when none of
 * those three types matches. It passes the stored fields to that constructor. Fields that were
 * never set keep their type defaults (zero, false, null or the default enum value) and go into the
 * built object that way.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal
{
    /// <summary>
    /// The builder is mutable and keeps its values between Criar calls, so calling Criar again
    /// after more setters builds from the updated state.
    /// </summary>
    public class ISSFactory
    {
        /// <summary>
        /// Holds the CST looked up by its code; only its runtime type decides which ISS subclass
        /// Criar returns.
        /// </summary>
        private CSTISS cstIss;
        /// <summary>
        /// Stays at the ObjectId default value until SetarOperacaoFiscalReferencia writes it.
        /// </summary>
        private ObjectId operacaoFiscalReferencia;
        /// <summary>
        /// Used only by the normal, retained and substitute branches of Criar, together with
        /// percentualBaseCalculo; ISSIsento is built without either.
        /// </summary>
        private decimal percentual;
        private decimal percentualBaseCalculo;
        private decimal aliquotaCsll;
        private decimal aliquotaInss;
        private decimal aliquotaCpp;
        private IndicadorExigibilidade indicadorExigibilidade;
        private bool indicadorIncentivoFiscal;
        private TipoTributacaoIss tipoTributacaoIss;
        private NaturezaTributacaoIss naturezaTributacaoIss;
        /// <summary>
        /// Passed only to ISSRetido; the other three branches of Criar ignore it.
        /// </summary>
        private decimal valorIniciarRetencaoIss;
        private bool abaterValorCsllDoTotalLiquido;
        private string numeroProcesso;
        private decimal percentualSimplesNacional;
        private bool truncarValorImposto;
        private decimal percentualIrrf;
        private decimal valorDispensaIrrf;
        private bool abaterValorIrrfDoTotalLiquido;
        private TipoImunidade tipoImunidade;

        /// <summary>
        /// Looks up the CST by its numeric code through CSTISSValueObjectService and casts the
        /// result to CSTISS. Call this before Criar, because the branch choice depends on it.
        /// </summary>
        public virtual ISSFactory SetarCodigoCstISS(int codigoCstIss)
            { cstIss = (CSTISS) CSTISSValueObjectService.ObterCSTISSPorCodigo(codigoCstIss); return this; }
        /// <summary>
        /// The success flag from TryParse is discarded, but the out argument always writes the
        /// field. An unparsable string therefore replaces any id set earlier with whatever TryParse
        /// produces on failure, and no error is raised.
        /// </summary>
        public virtual ISSFactory SetarOperacaoFiscalReferencia(String operacaoFiscalReferencia)
            { ObjectId.TryParse(operacaoFiscalReferencia, out this.operacaoFiscalReferencia); return this; }
        /// <summary>
        /// The setters from here on copy their argument unchanged, with no range or sign check, and
        /// return this for chaining.
        /// </summary>
        public virtual ISSFactory SetarPercentual(decimal percentual) 
            { this.percentual = percentual; return this; }
        public virtual ISSFactory SetarPercentualBaseCalculo(decimal percentualBaseCalculo)
            { this.percentualBaseCalculo = percentualBaseCalculo; return this; }
        public virtual ISSFactory SetarPercentualIrrf(decimal percentualIrrf)
            { this.percentualIrrf = percentualIrrf; return this; }
        public virtual ISSFactory SetarValorDispensaIrrf(decimal valorDispensaIrrf)
            { this.valorDispensaIrrf = valorDispensaIrrf; return this; }
        public virtual ISSFactory SetarValorIniciarRetencaoIss(decimal valorIniciarRetencaoIss)
            { this.valorIniciarRetencaoIss = valorIniciarRetencaoIss; return this; }
        public virtual ISSFactory SetarAliquotaInss(decimal aliquotaInss)
            { this.aliquotaInss = aliquotaInss; return this; }
        public virtual ISSFactory SetarAliquotaCpp(decimal aliquotaCpp)
            { this.aliquotaCpp = aliquotaCpp; return this; }
        public virtual ISSFactory SetarAliquotaCsll(decimal aliquotaCsll)
            { this.aliquotaCsll = aliquotaCsll; return this; }
        public virtual ISSFactory SetarIndicadorExigibilidade(IndicadorExigibilidade indicadorExigibilidade)
            { this.indicadorExigibilidade = indicadorExigibilidade; return this; }
        public virtual ISSFactory SetarIndicadorIncentivoFiscal(bool indicadorIncentivoFiscal)
            { this.indicadorIncentivoFiscal = indicadorIncentivoFiscal; return this; }
        public virtual ISSFactory SetarTipoTributacaoIss(TipoTributacaoIss tipoTributacaoIss)
            { this.tipoTributacaoIss = tipoTributacaoIss; return this; }
        public virtual ISSFactory SetarNaturezaTributacaoIss(NaturezaTributacaoIss naturezaTributacaoIss)
            { this.naturezaTributacaoIss = naturezaTributacaoIss; return this; }
        public virtual ISSFactory SetarAbaterValorIrrfDoTotalLiquido(bool abaterValorIrrfDoTotalLiquido)
            { this.abaterValorIrrfDoTotalLiquido = abaterValorIrrfDoTotalLiquido; return this; }
        public virtual ISSFactory SetarAbaterValorCsllDoTotalLiquido(bool abaterValorCsllDoTotalLiquido)
            { this.abaterValorCsllDoTotalLiquido = abaterValorCsllDoTotalLiquido; return this; }
        public virtual ISSFactory SetarNumeroProcesso(string numeroProcesso)
            { this.numeroProcesso = numeroProcesso; return this; }
        public virtual ISSFactory SetarPercentualSimplesNacional(decimal percentualSimplesNacional)
            { this.percentualSimplesNacional = percentualSimplesNacional; return this; }
        public virtual ISSFactory SetarTruncarValorImposto(bool truncarValorImposto)
            { this.truncarValorImposto = truncarValorImposto; return this; }
        public virtual ISSFactory SetarTipoImunidade(TipoImunidade tipoImunidade)
            { this.tipoImunidade = tipoImunidade; return this; }

        /// <summary>
        /// The type tests run in order and the first match returns. Each branch converts cstIss
        /// with its matching To... method and casts it to the concrete CST type that its
        /// constructor requires.
        /// </summary>
        public virtual ISS Criar()
            {
            if (cstIss is CSTISSNormal)
                return new ISSNormal((CSTISSNormal)cstIss.ToCSTISSNormal(), operacaoFiscalReferencia, percentual, percentualBaseCalculo, 
                    aliquotaCsll, aliquotaInss, aliquotaCpp, indicadorExigibilidade, indicadorIncentivoFiscal, tipoTributacaoIss, naturezaTributacaoIss, 
                    abaterValorCsllDoTotalLiquido, numeroProcesso, percentualSimplesNacional, truncarValorImposto, percentualIrrf, valorDispensaIrrf, abaterValorIrrfDoTotalLiquido, tipoImunidade);
            // Only this branch receives valorIniciarRetencaoIss, which sits right after
            // naturezaTributacaoIss in its argument list.
            if (cstIss is CSTISSRetido)
                return new ISSRetido((CSTISSRetido)cstIss.ToCSTISSRetido(), operacaoFiscalReferencia, percentual, percentualBaseCalculo,
                    aliquotaCsll, aliquotaInss, aliquotaCpp, indicadorExigibilidade, indicadorIncentivoFiscal, tipoTributacaoIss, naturezaTributacaoIss,
                    valorIniciarRetencaoIss, abaterValorCsllDoTotalLiquido, numeroProcesso, percentualSimplesNacional, truncarValorImposto, percentualIrrf, valorDispensaIrrf, abaterValorIrrfDoTotalLiquido, tipoImunidade);
            if (cstIss is CSTISSSubstituto)
                return new ISSSubstituto((CSTISSSubstituto)cstIss.ToCSTISSSubstituto(), operacaoFiscalReferencia, percentual, percentualBaseCalculo,
                    aliquotaCsll, aliquotaInss, aliquotaCpp, indicadorExigibilidade, indicadorIncentivoFiscal, tipoTributacaoIss, naturezaTributacaoIss,
                    abaterValorCsllDoTotalLiquido, numeroProcesso, percentualSimplesNacional, truncarValorImposto, percentualIrrf, valorDispensaIrrf, abaterValorIrrfDoTotalLiquido, tipoImunidade);
            // Fallback for any CST that matched none of the three tests above. Percentual and
            // percentualBaseCalculo are not passed here, so values set for them have no effect on
            // an exempt result.
            return new ISSIsento((CSTISSIsento)cstIss.ToCSTISSIsento(), operacaoFiscalReferencia,
                    aliquotaCsll, aliquotaInss, aliquotaCpp, indicadorExigibilidade, indicadorIncentivoFiscal, tipoTributacaoIss, naturezaTributacaoIss,
                    abaterValorCsllDoTotalLiquido, numeroProcesso, percentualSimplesNacional, truncarValorImposto, percentualIrrf, valorDispensaIrrf, abaterValorIrrfDoTotalLiquido, tipoImunidade);
        }

    }
}
