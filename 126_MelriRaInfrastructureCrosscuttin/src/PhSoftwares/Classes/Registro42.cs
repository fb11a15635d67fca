/*
 * Builds a type 42 record describing a range of documents of one model, series and subseries:
 * first and last numbers, issue date, ICMS CST, CFOP and rate, and the accumulated total,
 * discount, service, base and ICMS amounts, plus a cancellations text. Criar gives an empty
 * instance. Each Com method sets one field on this instance and returns a Build copy, so the line
 * must come from the last returned object. ObterLinha concatenates "42" with each field formatted
 * through Formatos in a fixed order, then a blank segment.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;

/// <summary>
///     Registro 42
/// </summary>
public class Registro42 : IRegistro
{
    public string Tipo                 => "42";
    public string CodigoModeloDocumento { get; protected set; }
    public string Serie                 { get; protected set; }
    public string Subserie              { get; protected set; }
    public long NumeroInicial           { get; protected set; }
    public long NumeroFinal             { get; protected set; }
    public DateTime DataEmissao         { get; protected set; }
    public string CstIcms               { get; protected set; }
    public int Cfop                     { get; protected set; }
    public decimal AliquotaIcms         { get; protected set; }
    public decimal TotalAcumulado       { get; protected set; }
    public decimal Descontos            { get; protected set; }
    public decimal PrestacaoServicos    { get; protected set; }
    public decimal BaseCalculoIcms      { get; protected set; }
    public decimal ValorIcms            { get; protected set; }
    public string Cancelamentos         { get; protected set; }

    /// <summary>
    /// The only public entry point. The strings start as null, the numbers as 0 and DataEmissao as
    /// DateTime.MinValue until a Com method sets them.
    /// </summary>
    public static Registro42 Criar() => new();

    private Registro42()
    {
    }

    /// <summary>
    /// Reached only from Build. Several parameters share a type (three strings in a row, two longs,
    /// and six decimals), so a positional mismatch with Build compiles and silently swaps fields.
    /// </summary>
    private Registro42(string codigomodelodocumento,
                       string serie,
                       string subserie,
                       long numeroinicial,
                       long numerofinal,
                       DateTime dataemissao,
                       string csticms,
                       int cfop,
                       decimal aliquotaicms,
                       decimal totalacumulado,
                       decimal descontos,
                       decimal prestacaoservicos,
                       decimal basecalculoicms,
                       decimal valoricms,
                       string cancelamentos)
    {
        CodigoModeloDocumento = codigomodelodocumento;
        Serie                 = serie;
        Subserie              = subserie;
        NumeroInicial         = numeroinicial;
        NumeroFinal           = numerofinal;
        DataEmissao           = dataemissao;
        CstIcms               = csticms;
        Cfop                  = cfop;
        AliquotaIcms          = aliquotaicms;
        TotalAcumulado        = totalacumulado;
        Descontos             = descontos;
        PrestacaoServicos     = prestacaoservicos;
        BaseCalculoIcms       = basecalculoicms;
        ValorIcms             = valoricms;
        Cancelamentos         = cancelamentos;
    }

    /// <summary>
    /// Copies every current field, in constructor order, into a new instance. Each Com method
    /// returns this copy after writing the field on the original.
    /// </summary>
    protected Registro42 Build() => new(CodigoModeloDocumento,
                                        Serie,
                                        Subserie,
                                        NumeroInicial,
                                        NumeroFinal,
                                        DataEmissao,
                                        CstIcms,
                                        Cfop,
                                        AliquotaIcms,
                                        TotalAcumulado,
                                        Descontos,
                                        PrestacaoServicos,
                                        BaseCalculoIcms,
                                        ValorIcms,
                                        Cancelamentos);

    /// <summary>
    /// The model code is passed to FormatarAlfanumerico with the argument 2, series and subseries
    /// with 5 each.
    /// </summary>
    public Registro42 ComCodigoModeloDocumento(string codigomodelodocumento)
    {
        CodigoModeloDocumento = codigomodelodocumento;
        return Build();
    }

    public Registro42 ComSerie(string serie)
    {
        Serie = serie;
        return Build();
    }

    public Registro42 ComSubserie(string subserie)
    {
        Subserie = subserie;
        return Build();
    }

    /// <summary>
    /// NumeroInicial and NumeroFinal together mark the range of documents covered by the record.
    /// Nothing here checks that the initial number is not greater than the final one. Both are
    /// passed to FormatarNumerico with the single argument 9.
    /// </summary>
    public Registro42 ComNumeroInicial(long numeroinicial)
    {
        NumeroInicial = numeroinicial;
        return Build();
    }

    public Registro42 ComNumeroFinal(long numerofinal)
    {
        NumeroFinal = numerofinal;
        return Build();
    }

    public Registro42 ComDataEmissao(DateTime dataemissao)
    {
        DataEmissao = dataemissao;
        return Build();
    }

    /// <summary>
    /// Kept as a string and passed to FormatarAlfanumerico with the argument 3, unlike Cfop, which
    /// is an int formatted numerically with the argument 4.
    /// </summary>
    public Registro42 ComCstIcms(string csticms)
    {
        CstIcms = csticms;
        return Build();
    }

    public Registro42 ComCfop(int cfop)
    {
        Cfop = cfop;
        return Build();
    }

    /// <summary>
    /// The rate goes to FormatarNumerico with the arguments 2 and 5. The five amounts after it use
    /// 2 and 12.
    /// </summary>
    public Registro42 ComAliquotaIcms(decimal aliquotaicms)
    {
        AliquotaIcms = aliquotaicms;
        return Build();
    }

    public Registro42 ComTotalAcumulado(decimal totalacumulado)
    {
        TotalAcumulado = totalacumulado;
        return Build();
    }

    public Registro42 ComDescontos(decimal descontos)
    {
        Descontos = descontos;
        return Build();
    }

    public Registro42 ComPrestacaoServicos(decimal prestacaoservicos)
    {
        PrestacaoServicos = prestacaoservicos;
        return Build();
    }

    public Registro42 ComBaseCalculoIcms(decimal basecalculoicms)
    {
        BaseCalculoIcms = basecalculoicms;
        return Build();
    }

    public Registro42 ComValorIcms(decimal valoricms)
    {
        ValorIcms = valoricms;
        return Build();
    }

    /// <summary>
    /// Free text passed to FormatarAlfanumerico with the argument 50, followed in the line only by
    /// the blank segment.
    /// </summary>
    public Registro42 ComCancelamentos(string cancelamentos)
    {
        Cancelamentos = cancelamentos;
        return Build();
    }

    /// <summary>
    /// Order in the line is fixed: code, model, series, subseries, first and last numbers, issue
    /// date, CST, CFOP, rate, the five amounts, cancellations, then a blank segment with the
    /// argument 94. Changing the order moves every later field.
    /// </summary>
    public string ObterLinha()
    {
        return string.Empty +
               Tipo +
               Formatos.FormatarAlfanumerico(CodigoModeloDocumento, 2) +
               Formatos.FormatarAlfanumerico(Serie,                 5) +
               Formatos.FormatarAlfanumerico(Subserie,              5) +
               Formatos.FormatarNumerico(NumeroInicial,             9) +
               Formatos.FormatarNumerico(NumeroFinal,               9) +
               Formatos.FormatarDataDDMMAAAA(DataEmissao) +
               Formatos.FormatarAlfanumerico(CstIcms, 3) +
               Formatos.FormatarNumerico(Cfop,             4) +
               Formatos.FormatarNumerico(AliquotaIcms,     2,  5) +
               Formatos.FormatarNumerico(TotalAcumulado,   2, 12) +
               Formatos.FormatarNumerico(Descontos,        2, 12) +
               Formatos.FormatarNumerico(PrestacaoServicos,2, 12) +
               Formatos.FormatarNumerico(BaseCalculoIcms,  2, 12) +
               Formatos.FormatarNumerico(ValorIcms,        2, 12) +
               Formatos.FormatarAlfanumerico(Cancelamentos, 50) +
               Formatos.FormatarAlfanumerico(string.Empty,  94);
    }
}
