/*
 * Defines two exempt ISS variants: one built from rates only, and a Digitado one that also carries
 * stated tax amounts. Both accept only a CSTISSIsento, upcast it to CSTISS and forward every
 * argument to their base class unchanged, adding no state or checks of their own.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal
{
    /// <summary>
    /// Unlike the other variants that ISSFactory builds, this constructor has no percentual or
    /// percentualBaseCalculo parameters. The base receives only the CST, the reference, the CSLL,
    /// INSS, CPP and IRRF settings and the flags.
    /// </summary>
    public class ISSIsento : ISS, IISSIsento
    {
        /// <summary>
        /// The parameter order must match the fallback call in ISSFactory.Criar, which passes the
        /// factory's percentualSimplesNacional into percentualSimples.
        /// </summary>
        public ISSIsento(CSTISSIsento cstiss, ObjectId operacaoFiscalReferencia,
            decimal aliquotaCsll, decimal aliquotaInss, decimal aliquotaCpp, IndicadorExigibilidade indicadorExigibilidade, bool indicadorIncentivoFiscal, 
            TipoTributacaoIss tipoTributacaoIss, NaturezaTributacaoIss naturezaTributacaoIss, bool abaterValorCsllDoTotalLiquido, string numeroProcesso, 
            decimal percentualSimples, bool truncarValorImposto, 
            decimal percentualIrrf, decimal valorDispensaIrrf, bool abaterValorIrrfDoTotalLiquido, TipoImunidade tipoImunidade)
            : base((CSTISS) cstiss, operacaoFiscalReferencia,
            aliquotaCsll, aliquotaInss, aliquotaCpp, indicadorExigibilidade, indicadorIncentivoFiscal,
            tipoTributacaoIss, naturezaTributacaoIss, abaterValorCsllDoTotalLiquido, numeroProcesso, percentualSimples, truncarValorImposto, percentualIrrf, valorDispensaIrrf, abaterValorIrrfDoTotalLiquido, tipoImunidade)
            {

            }
        /// <summary>
        /// The parameterless constructor leaves all state as the base parameterless constructor
        /// sets it.
        /// </summary>
        public ISSIsento() : base() { }
    }

    /// <summary>
    /// Derives from ISSDigitado rather than ISS. Each rate comes paired with a stated amount,
    /// passed through as given rather than computed here.
    /// </summary>
    public class ISSIsentoDigitado : ISSDigitado, IISSIsento
    {
        /// <summary>
        /// Each amount follows its rate in the list, as in aliquotaCsll then valorCsll, while
        /// valorIrrf comes after valorDispensaIrrf.
        /// </summary>
        public ISSIsentoDigitado(CSTISSIsento cstiss, ObjectId operacaoFiscalReferencia,
            decimal aliquotaCsll, decimal valorCsll, decimal aliquotaInss, decimal valorInss, decimal aliquotaCpp, decimal valorCpp, IndicadorExigibilidade indicadorExigibilidade, bool indicadorIncentivoFiscal,
            TipoTributacaoIss tipoTributacaoIss, NaturezaTributacaoIss naturezaTributacaoIss, bool abaterValorCsllDoTotalLiquido, string numeroProcesso, decimal percentualSimplesNacional, 
            bool truncarValorImposto, decimal percentualIrrf, decimal valorDispensaIrrf,  decimal valorIrrf, bool abaterValorIrrfDoTotalLiquido, TipoImunidade tipoImunidade)
            : base((CSTISS)cstiss, operacaoFiscalReferencia,
            aliquotaCsll, valorCsll, aliquotaInss, valorInss, aliquotaCpp, valorCpp, indicadorExigibilidade, indicadorIncentivoFiscal,
            tipoTributacaoIss, naturezaTributacaoIss, abaterValorCsllDoTotalLiquido, numeroProcesso, percentualSimplesNacional, truncarValorImposto, percentualIrrf, valorDispensaIrrf, valorIrrf, abaterValorIrrfDoTotalLiquido, tipoImunidade)
        { }

        /// <summary>
        /// The parameterless constructor leaves all state to the ISSDigitado parameterless
        /// constructor.
        /// </summary>
        public ISSIsentoDigitado() : base() { }
    }
}
