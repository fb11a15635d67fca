/*
 * Builds the type 20 line that describes one fiscal document in the accounting transfer file: its
 * dates, species, series, number, model, freight, situation, electronic key, CFOP and CST ICMS. It
 * extends Registro20<Registro20E>, and the protected constructor forwards the related child
 * records to that base. Each Com method changes one value on the current instance and then calls
 * Build, which copies the child records and every field of this class into a new instance. Several
 * output columns are not stored but are computed on read from private fields, so they reflect the
 * model and flags at the moment ObterLinha runs, whatever the call order.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;

/// <inheritdoc />
public class Registro20E : Registro20<Registro20E>, IRegistro20
{
    #region Campos

    /// <summary>
    /// The model code drives Modelo. Through IsNotaFiscalServico it also decides whether the
    /// service-only columns are filled or left empty.
    /// </summary>
    private string _modeloNotaFiscal;
    private string _codigoAtividadeServico;
    private bool _emitidoPorTerceiro;
    private bool _servicoExecutadoForaMunicipio;
    private bool _servicoExecutadoEmBensTerceiros;
    private bool _documentoEletronico;
    private bool _documentoExtemporaneo;
    private bool _documentoComplementar;
    /// <summary>
    /// Holds the raw situation code. It is never written out directly; Situacao combines it with
    /// the extemporaneous and complementary flags.
    /// </summary>
    private int _situacao;
    private string _tipoNfServico;

    #endregion

    #region Construtores

    /// <inheritdoc />
    public Registro20E()
    {
    }

    /// <summary>
    /// Receives the base class's child records first and then this class's own values. The
    /// parameter order must match the argument list in Build exactly, because a mix-up between
    /// neighbours of the same type (strings, bools) still compiles but swaps the values.
    /// </summary>
    protected Registro20E
    (
        IEnumerable<Registro20C> registros20c,
        IRegistro registro21,
        IEnumerable<Registro21C> registros21c,
        Registro22 registro22,
        IRegistro registro23,
        Registro24 registro24,
        Registro25 registro25,
        Registro26 registro26,
        Registro27 registro27,
        IEnumerable<Registro28> registros28,
        Registro30 registro30,
        Registro31 registro31,
        IEnumerable<Registro32> registros32,
        Registro34 registro34,
        Registro35 registro35,
        IRegistro registro36,
        Registro37 registro37,
        IEnumerable<Registro38> registros38,
        IEnumerable<Registro41> registros41,
        IEnumerable<Registro42> registros42,
        IEnumerable<Registro44> registros44,
        Registro45 registro45,
        IEnumerable<Registro46> registros46,
        IRegistro47 registro47,
        IEnumerable<Registro50> registros50,
        IEnumerable<Registro58> registros58,
        IEnumerable<Registro59> registros59,
        Registro60 registro60,
        string modeloNotaFiscal,
        string codigoAtividadeServico,
        bool emitidoPorTerceiro,
        bool servicoExecutadoForaMunicipio,
        bool servicoExecutadoEmBensTerceiros,
        bool documentoEletronico,
        bool documentoExtemporaneo,
        bool documentoComplementar,
        int situacao,
        string tipoNfServico,
        int diaEntrada,
        DateTime dataDocumento,
        string especie,
        string serie,
        string subserie,
        long numeroDocumento,
        string codigoFiscalOperacoes,
        string historicoIdentificador,
        string observacoes,
        int modalidadeFrete,
        string chaveEletronica,
        string complementoObservacoes,
        int cfop,
        int tipoFatura,
        string cstIcms
    ) : base(
        registros20c,
        registro21,
        registros21c,
        registro22,
        registro23,
        registro24,
        registro25,
        registro26,
        registro27,
        registros28,
        registro30,
        registro31,
        registros32,
        registro34,
        registro35,
        registro36,
        registro37,
        registros38,
        registros41,
        registros42,
        registros44,
        registro45,
        registros46,
        registro47,
        registros50,
        registros58,
        registros59,
        registro60
    )
    {
        _modeloNotaFiscal = modeloNotaFiscal;
        _codigoAtividadeServico = codigoAtividadeServico;
        _emitidoPorTerceiro = emitidoPorTerceiro;
        _servicoExecutadoForaMunicipio = servicoExecutadoForaMunicipio;
        _servicoExecutadoEmBensTerceiros = servicoExecutadoEmBensTerceiros;
        _documentoEletronico = documentoEletronico;
        _documentoExtemporaneo = documentoExtemporaneo;
        _documentoComplementar = documentoComplementar;
        _situacao = situacao;
        _tipoNfServico = tipoNfServico;
        DiaEntrada = diaEntrada;
        DataDocumento = dataDocumento;
        Especie = especie;
        Serie = serie;
        Subserie = subserie;
        NumeroDocumento = numeroDocumento;
        CodigoFiscalOperacoes = codigoFiscalOperacoes;
        HistoricoIdentificador = historicoIdentificador;
        Observacoes = observacoes;
        ModalidadeFrete = modalidadeFrete;
        ChaveEletronica = chaveEletronica;
        ComplementoObservacoes = complementoObservacoes;
        Cfop = cfop;
        TipoFatura = tipoFatura;
        CstIcms = cstIcms;
    }

    #endregion

    #region Propriedades

    public string Tipo => "20";

    public int DiaEntrada { get; protected set; }

    public DateTime DataDocumento { get; protected set; }

    public string Especie { get; protected set; }

    public string Serie { get; protected set; }

    public string Subserie { get; protected set; }

    public long NumeroDocumento { get; protected set; }

    public string CodigoFiscalOperacoes { get; protected set; }

    public string HistoricoIdentificador { get; protected set; }

    public string Observacoes { get; protected set; }

    /// <summary>
    /// Converted from _modeloNotaFiscal by HelperModeloDocumento.ObterCodigoTabelaD on every read,
    /// so ComModelo only stores the raw model.
    /// </summary>
    public string Modelo => HelperModeloDocumento.ObterCodigoTabelaD(_modeloNotaFiscal);

    public int ModalidadeFrete { get; protected set; }
    
    /// <summary>
    /// Merges three inputs into one digit of the line: the raw situation plus the extemporaneous
    /// and complementary flags, all passed to HelperSituacao.ObterCodigo. Changing any of the three
    /// through its Com method changes this column.
    /// </summary>
    public int Situacao => HelperSituacao.ObterCodigo(_situacao, _documentoExtemporaneo, _documentoComplementar);

    /// <summary>
    /// A constant zero, passed to a two-wide numeric format with '0' as the fill character.
    /// </summary>
    public int SubCodigoFiscal => 0;

    /// <summary>
    /// The mapping is inverted: a document emitted by a third party gives "N", and one not emitted
    /// by a third party gives "S".
    /// </summary>
    public string IndicadorNfEntrada => _emitidoPorTerceiro ? "N" : "S";

    /// <summary>
    /// For models that IsNotaFiscalServico rejects, this column and the three below become empty
    /// strings. In that case the flags and codes set through their Com methods are dropped from
    /// these properties.
    /// </summary>
    public string ExecucaoForaMunicipio => HelperModeloDocumento.IsNotaFiscalServico(_modeloNotaFiscal) 
        ? (_servicoExecutadoForaMunicipio ? "S" : "N") 
        : string.Empty;

    public string ExecucaoBensTerceiros => HelperModeloDocumento.IsNotaFiscalServico(_modeloNotaFiscal) 
        ? (_servicoExecutadoEmBensTerceiros ? "S" : "N") 
        : string.Empty;

    public string CodigoAtividadeServico => HelperModeloDocumento.IsNotaFiscalServico(_modeloNotaFiscal) 
        ? _codigoAtividadeServico 
        : string.Empty;

    public string TipoNfServico => HelperModeloDocumento.IsNotaFiscalServico(_modeloNotaFiscal) 
        ? _tipoNfServico 
        : string.Empty;

    public string DocumentoEletronico => _documentoEletronico ? "S" : "N";

    public string ChaveEletronica { get; protected set; }

    public string ComplementoObservacoes { get; protected set; }

    public int Cfop { get; protected set; }

    public int TipoFatura { get; protected set; }

    public string CstIcms { get; protected set; }

    #endregion

    #region Métodos

    /// <summary>
    /// Every field of this class and every child record from the base must appear here. Anything
    /// added to the constructor but left out would fall back to its default on the copy that each
    /// Com call returns.
    /// </summary>
    protected override Registro20E Build() => new Registro20E(
        Registros20C,
        Registro21,
        Registros21C,
        Registro22,
        Registro23,
        Registro24,
        Registro25,
        Registro26,
        Registro27,
        Registros28,
        Registro30,
        Registro31,
        Registros32,
        Registro34,
        Registro35,
        Registro36,
        Registro37,
        Registros38,
        Registros41,
        Registros42,
        Registros44,
        Registro45,
        Registros46,
        Registro47,
        Registros50,
        Registros58,
        Registros59,
        Registro60,
        _modeloNotaFiscal,
        _codigoAtividadeServico,
        _emitidoPorTerceiro,
        _servicoExecutadoForaMunicipio,
        _servicoExecutadoEmBensTerceiros,
        _documentoEletronico,
        _documentoExtemporaneo,
        _documentoComplementar,
        _situacao,
        _tipoNfServico,
        DiaEntrada,
        DataDocumento,
        Especie,
        Serie,
        Subserie,
        NumeroDocumento,
        CodigoFiscalOperacoes,
        HistoricoIdentificador,
        Observacoes,
        ModalidadeFrete,
        ChaveEletronica,
        ComplementoObservacoes,
        Cfop,
        TipoFatura,
        CstIcms
    );

    /// <summary>
    /// Like every Com method here, it changes this instance before returning the copy. If a caller
    /// keeps an intermediate reference and calls another Com method on it, that intermediate
    /// changes too.
    /// </summary>
    public Registro20E ComDiaEntrada(int diaentrada)
    {
        DiaEntrada = diaentrada;
        return Build();
    }

    public Registro20E ComDataDocumento(DateTime datadocumento)
    {
        DataDocumento = datadocumento;
        return Build();
    }

    public Registro20E ComEspecie(string especie)
    {
        Especie = especie;
        return Build();
    }

    public Registro20E ComSerie(string serie)
    {
        Serie = serie;
        return Build();
    }

    public Registro20E ComSubserie(string subserie)
    {
        Subserie = subserie;
        return Build();
    }

    public Registro20E ComNumeroDocumento(long numerodocumento)
    {
        NumeroDocumento = numerodocumento;
        return Build();
    }

    public Registro20E ComCodigoFiscalOperacoes(string codigofiscaloperacoes)
    {
        CodigoFiscalOperacoes = codigofiscaloperacoes;
        return Build();
    }

    public Registro20E ComHistoricoIdentificador(string historicoidentificador)
    {
        HistoricoIdentificador = historicoidentificador;
        return Build();
    }

    /// <summary>
    /// Line breaks are removed through RemoverQuebraDeLinha before the value is stored, as in
    /// ComComplementoObservacoes. The other string setters store their value as given.
    /// </summary>
    public Registro20E ComObservacoes(string observacoes)
    {
        Observacoes = observacoes.RemoverQuebraDeLinha();
        return Build();
    }

    /// <summary>
    /// Stores only the raw model. Modelo, and whether the four service columns are filled, are
    /// worked out from it when read.
    /// </summary>
    public Registro20E ComModelo(string modelo)
    {
        _modeloNotaFiscal = modelo;
        return Build();
    }

    /// <summary>
    /// Takes the enum and stores the numeric code from HelperModalidadeFrete.ObterCodigo at set
    /// time, unlike Modelo, which is converted on read.
    /// </summary>
    public Registro20E ComModalidadeFrete(ModalidadeFrete modalidadefrete)
    {
        ModalidadeFrete = HelperModalidadeFrete.ObterCodigo(modalidadefrete);
        return Build();
    }

    public Registro20E ComSituacao(int situacao)
    {
        _situacao = situacao;
        return Build();
    }

    /// <summary>
    /// Reaches the line only through Situacao, together with the raw code and the complementary
    /// flag.
    /// </summary>
    public Registro20E ComDocumentoExtemporaneo(bool documentoExtemporaneo)
    {
        _documentoExtemporaneo = documentoExtemporaneo;
        return Build();
    }

    /// <summary>
    /// Like ComDocumentoExtemporaneo, this flag reaches the line only through Situacao.
    /// </summary>
    public Registro20E ComDocumentoComplementar(bool documentoComplementar)
    {
        _documentoComplementar = documentoComplementar;
        return Build();
    }

    public Registro20E ComCodigoAtividadeServico(string codigoatividadeservico)
    {
        _codigoAtividadeServico = codigoatividadeservico;
        return Build();
    }

    public Registro20E ComTipoNfServico(string tiponfservico)
    {
        _tipoNfServico = tiponfservico;
        return Build();
    }

    public Registro20E ComChaveEletronica(string chaveeletronica)
    {
        ChaveEletronica = chaveeletronica;
        return Build();
    }

    public Registro20E ComComplementoObservacoes(string complementoobservacoes)
    {
        ComplementoObservacoes = complementoobservacoes.RemoverQuebraDeLinha();
        return Build();
    }

    public Registro20E ComCfop(int cfop)
    {
        Cfop = cfop;
        return Build();
    }

    public Registro20E ComTipoFatura(int tipofatura)
    {
        TipoFatura = tipofatura;
        return Build();
    }

    public Registro20E ComCstIcms(string csticms)
    {
        CstIcms = csticms;
        return Build();
    }

    /// <summary>
    /// Stores the third-party flag, which IndicadorNfEntrada turns into "N" when true and "S" when
    /// false.
    /// </summary>
    public Registro20E ComEmitidoPorTerceiros(bool indicadornfentrada)
    {
        _emitidoPorTerceiro = indicadornfentrada;
        return Build();
    }

    public Registro20E ComExecucaoForaMunicipio(bool execucaoforamunicipio)
    {
        _servicoExecutadoForaMunicipio = execucaoforamunicipio;
        return Build();
    }

    public Registro20E ComExecucaoBensTerceiros(bool execucaobensterceiros)
    {
        _servicoExecutadoEmBensTerceiros = execucaobensterceiros;
        return Build();
    }

    public Registro20E ComDocumentoEletronico(bool documentoeletronico)
    {
        _documentoEletronico = documentoeletronico;
        return Build();
    }

    /// <summary>
    /// Fields are joined with no separator in the order of the file layout. The fixed widths add up
    /// to 248 characters plus the date field, so widening or moving one column shifts every column
    /// after it.
    /// </summary>
    public string ObterLinha()
    {
        // Serie and Subserie share one five-wide column; for example, Serie "1" and Subserie "A"
        // become "1A" before formatting. The service activity code feeds two columns: the ten-wide
        // one, and a four-wide one taken from it through CopiarTexto(4, 10, true). For non-service
        // models both columns start from an empty string. DiaEntrada, SubCodigoFiscal and
        // NumeroDocumento use '0' as the fill character; every other field uses a space.
        var linha = $"{Tipo}" +
                    $"{DiaEntrada.FormatarNumerico(2, false, '0')}" +
                    $"{DataDocumento.FormatarDataDDMMAAAA()}" +
                    $"{Especie.FormatarAlfanumerico(5, true, ' ')}" +
                    $"{$"{Serie}{Subserie}".FormatarAlfanumerico(5, true, ' ')}" +
                    $"{string.Empty.FormatarAlfanumerico(6, true, ' ')}" +
                    $"{CodigoFiscalOperacoes.FormatarAlfanumerico(4, true, ' ')}" +
                    $"{HistoricoIdentificador.FormatarAlfanumerico(4, true, ' ')}" +
                    $"{Observacoes.FormatarAlfanumerico(25, true, ' ')}" +
                    $"{Modelo.FormatarAlfanumerico(1, true, ' ')}" +
                    $"{ModalidadeFrete.FormatarNumerico(1, true, ' ')}" +
                    $"{Situacao.FormatarNumerico(1, true, ' ')}" +
                    $"{SubCodigoFiscal.FormatarNumerico(2, false, '0')}" +
                    $"{IndicadorNfEntrada.FormatarAlfanumerico(1, true, ' ')}" +
                    $"{ExecucaoForaMunicipio.FormatarAlfanumerico(1, true, ' ')}" +
                    $"{ExecucaoBensTerceiros.FormatarAlfanumerico(1, true, ' ')}" +
                    $"{CodigoAtividadeServico.FormatarAlfanumerico(10, true, ' ')}" +
                    $"{_tipoNfServico.FormatarAlfanumerico(1, true, ' ')}" +
                    $"{DocumentoEletronico.FormatarAlfanumerico(1, true, ' ')}" +
                    $"{ChaveEletronica.FormatarAlfanumerico(44, true, ' ')}" +
                    $"{ComplementoObservacoes.FormatarAlfanumerico(75, true, ' ')}" +
                    $"{Cfop.FormatarNumerico(4, true, ' ')}" +
                    $"{TipoFatura.FormatarNumerico(1, true, ' ')}" +
                    $"{CodigoAtividadeServico.CopiarTexto(4, 10, true).FormatarAlfanumerico(4, true, ' ')}" +
                    $"{NumeroDocumento.FormatarNumerico(9, false, '0')}" +
                    $"{CstIcms.FormatarAlfanumerico(3, false, ' ')}" +
                    $"{string.Empty.FormatarAlfanumerico(35, true, ' ')}";
        return linha;
    }

    #endregion
}
