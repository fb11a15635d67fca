/*
 * Produces one NFM line of a fixed-width fiscal export and holds the child record collections that
 * belong to it. A chain starts at Criar. Each Com method except ComSaida and ComHoraSaida stores
 * its value on the receiving instance, then returns a new instance made by Build, which feeds
 * every constructor-backed value into the private full constructor. Getters turn raw fields into
 * output text and blank many of them when SituacaoDocumento is 1 or 3. Build copies four values
 * through those getters, so call order decides what is stored. ObterLinha joins all header fields
 * through Formatos in a fixed column order.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    /// <summary>
    /// Members fall into backing fields read through derived getters, auto-properties with
    /// protected setters, and the Com methods that write both. Outside code can only change values
    /// through the chain. Any value a Build copy must keep therefore has to be a constructor
    /// parameter, assigned in the constructor and passed by Build at the same position.
    /// </summary>
    public class Nfm : IRegistro
    {
        /// <summary>
        /// Read only by Especie, which passes it with _tipoMovimentacao to
        /// HelperEspecies.ObterEspecie.
        /// </summary>
        private string _modelo;
        /// <summary>
        /// Read only by FretePorConta, which converts it to output text on each read.
        /// </summary>
        private ModalidadeFrete _modalidadeFrete;
        /// <summary>
        /// Second input of Especie; together with _modelo it decides whether MotivoCancelamento can
        /// return a reason.
        /// </summary>
        private TipoMovimentacao _tipoMovimentacao;

        /// <summary>
        /// Zero means no code: CodigoInformacaoComplementar then writes an empty string instead of
        /// "0".
        /// </summary>
        private int _codigoInformacaoComplementar;
        /// <summary>
        /// Written as its decimal text by RemetenteDestinatario, or as an empty string when the
        /// document is cancelled.
        /// </summary>
        private int _remetenteDestinatario;
        /// <summary>
        /// True for an outgoing document: Operacao writes "S", otherwise "E", and
        /// DiferencialAliquota is blanked for outgoing documents.
        /// </summary>
        private bool _saida;
        /// <summary>
        /// This flag and the boolean fields below it are exposed only through string getters: "S"
        /// for true, "N" for false, and an empty string while Cancelado holds.
        /// </summary>
        private bool _gnreVinculada;
        private bool _icmsImportacaoDiferido;
        private bool _substituicaoRecolher;
        private bool _antecipadoRecolher;
        private bool _diferencialAliquota;
        private bool _issRetido;
        private bool _geraTransferencia;
        /// <summary>
        /// Kept as a long; Numero renders it with ToString, so 4512 becomes "4512" before
        /// ObterLinha formats it to width 9.
        /// </summary>
        private long _numero;
        /// <summary>
        /// Read through IcmsImportacao, which yields zero for a cancelled document.
        /// </summary>
        private decimal _icmsImportacao;
        /// <summary>
        /// Returned by MotivoCancelamento only when Especie is NFE in any letter case and
        /// SituacaoDocumento is exactly 1.
        /// </summary>
        private string _motivoCancelamento;
        /// <summary>
        /// Returned by ChaveEletronica, empty for a cancelled document; ObterLinha writes it at
        /// width 44.
        /// </summary>
        private string _chaveEletronica;
        /// <summary>
        /// DateTime.MinValue here means no date of its own, and DataHoraEntradaSaida then falls
        /// back to DataEmissao.
        /// </summary>
        private DateTime _dataHoraEntradaSaida;

        /// <summary>
        /// Used only by Criar, so a chain starts with every field at its default: SituacaoDocumento
        /// 0 (not cancelled), dates at DateTime.MinValue, strings and collections null, numbers
        /// zero.
        /// </summary>
        private Nfm()
        {
        }

        /// <summary>
        /// Takes every value Build copies, matched by position rather than name. Long runs of
        /// neighbours share a type (strings, decimals, bools), so shifting one argument still
        /// compiles and silently swaps values. A new field must sit at the same position here, in
        /// the assignments and in Build.
        /// </summary>
        private Nfm(
        string estabelecimento,
        bool documentoproprio,
        string aidf,
        string serie,
        string subserie,
        long numero,
        string formularioinicial,
        string formulariofinal,
        DateTime dataemissao,
        int situacaodocumento,
        DateTime dataentradasaida,
        int remetentedestinatario,
        bool gnrevinculada,
        string gnreicms,
        string gnremesano,
        string gnreconvenio,
        string gnredatavencimento,
        string gnredatarecolhimento,
        string gnrebanco,
        string gnreagencia,
        string gnreagenciadv,
        string gnreautenticado,
        decimal produtos,
        decimal frete,
        decimal seguro,
        decimal outrasdespesas,
        decimal icmsimportacao,
        bool icmsimportacaodiferido,
        decimal ipi,
        decimal substituicaoretido,
        decimal servicosiss,
        decimal descontototal,
        decimal valortotal,
        int quantidadeitensprodutos,
        bool substituicaorecolher,
        bool antecipadorecolher,
        bool diferencialaliquota,
        decimal valorcontabilsubstituicaotributaria,
        decimal basecalculosubstituicaotributaria,
        decimal valorcontabilantecipado,
        bool issretido,
        string dataretencaoiss,
        string servico,
        string dataentradaestado,
        string fatura,
        string numeroecf,
        string numerocupomfiscal,
        decimal receitatributavelcofins,
        decimal receitatributavelpis,
        decimal receitatributavelcsl1,
        decimal receitatributavelcsl2,
        decimal receitatributavelirpj1,
        decimal receitatributavelirpj2,
        decimal receitatributavelirpj3,
        decimal receitatributavelirpj4,
        decimal cofinsretidofonte,
        decimal pisretidofonte,
        decimal cslretidofonte,
        decimal irpjretidofonte,
        bool geratransferencia,
        string observacao,
        decimal aliquotasubstituicaotributaria,
        string chaveeletronica,
        decimal inssretidofonte,
        decimal basecalculocofinspisnaocumulativos,
        string motivocancelamento,
        long naturezaoperacao,
        int codigoinformacaocomplementar,
        string complementoinformacaocomplementar,
        string ufembarque,
        string localembarque,
        string codigocontabil,
        string chavenfereferencia,
        string informacaoadicionalfisco,
        bool indicadoroperacaoconsumidorfinal,
        int indicadorpresencacomprador,
        DateTime datacontingencia,
        string horacontingencia,
        string reconhecenfe,
        bool nfeinformadacontribuinte,
        decimal totalicmsdesoneracao,
        DateTime dataescrituracao,
        TipoMovimentacao tipoMovimentacao,
        string modelo,
        ModalidadeFrete modalidadeFrete,
        bool saida,
        IEnumerable<Pnm> pnm,
        IEnumerable<Inm> inm,
        IEnumerable<Anm> anm,
        IEnumerable<Snm> snm,
        IEnumerable<Dnm> dnm,
        IEnumerable<Dal> dal,
        IEnumerable<Svn> svn,
        IEnumerable<Tsn> tsn,
        IEnumerable<Ovn> ovn,
        IEnumerable<Onm> onm,
        IEnumerable<Dtr> dtr,
        Fdf fdf,
        IEnumerable<Dfr> dfr,
        IEnumerable<Prm> prm)
        {
            _tipoMovimentacao = tipoMovimentacao;
            _modelo = modelo;
            _modalidadeFrete = modalidadeFrete;
            _saida = saida;
            Estabelecimento = estabelecimento;
            DocumentoProprio = documentoproprio;
            Aidf = aidf;
            Serie = serie;
            Subserie = subserie;
            _numero = numero;
            FormularioInicial = formularioinicial;
            FormularioFinal = formulariofinal;
            DataEmissao = dataemissao;
            SituacaoDocumento = situacaodocumento;
            // Build passes the resolved DataHoraEntradaSaida, not the raw field. This therefore
            // receives MinValue from a cancelled source, and the source's DataEmissao when the
            // source had no date of its own.
            _dataHoraEntradaSaida = dataentradasaida;
            _remetenteDestinatario = remetentedestinatario;
            _gnreVinculada = gnrevinculada;
            GnreIcms = gnreicms;
            GnreMesAno = gnremesano;
            GnreConvenio = gnreconvenio;
            GnreDataVencimento = gnredatavencimento;
            GnreDataRecolhimento = gnredatarecolhimento;
            GnreBanco = gnrebanco;
            GnreAgencia = gnreagencia;
            GnreAgenciaDv = gnreagenciadv;
            GnreAutenticado = gnreautenticado;
            Produtos = produtos;
            Frete = frete;
            Seguro = seguro;
            OutrasDespesas = outrasdespesas;
            // Receives the IcmsImportacao getter's result, which is already zero if the source was
            // cancelled.
            _icmsImportacao = icmsimportacao;
            _icmsImportacaoDiferido = icmsimportacaodiferido;
            Ipi = ipi;
            SubstituicaoRetido = substituicaoretido;
            ServicosIss = servicosiss;
            DescontoTotal = descontototal;
            ValorTotal = valortotal;
            QuantidadeItensProdutos = quantidadeitensprodutos;
            _substituicaoRecolher = substituicaorecolher;
            _antecipadoRecolher = antecipadorecolher;
            _diferencialAliquota = diferencialaliquota;
            ValorContabilSubstituicaoTributaria = valorcontabilsubstituicaotributaria;
            BaseCalculoSubstituicaoTributaria = basecalculosubstituicaotributaria;
            ValorContabilAntecipado = valorcontabilantecipado;
            _issRetido = issretido;
            DataRetencaoIss = dataretencaoiss;
            Servico = servico;
            DataEntradaEstado = dataentradaestado;
            Fatura = fatura;
            NumeroEcf = numeroecf;
            NumeroCupomFiscal = numerocupomfiscal;
            ReceitaTributavelCofins = receitatributavelcofins;
            ReceitaTributavelPis = receitatributavelpis;
            ReceitaTributavelCsl1 = receitatributavelcsl1;
            ReceitaTributavelCsl2 = receitatributavelcsl2;
            ReceitaTributavelIrpj1 = receitatributavelirpj1;
            ReceitaTributavelIrpj2 = receitatributavelirpj2;
            ReceitaTributavelIrpj3 = receitatributavelirpj3;
            ReceitaTributavelIrpj4 = receitatributavelirpj4;
            CofinsRetidoFonte = cofinsretidofonte;
            PisRetidoFonte = pisretidofonte;
            CslRetidoFonte = cslretidofonte;
            IrpjRetidoFonte = irpjretidofonte;
            _geraTransferencia = geratransferencia;
            Observacao = observacao;
            AliquotaSubstituicaoTributaria = aliquotasubstituicaotributaria;
            // Receives the filtered ChaveEletronica, so a source that was cancelled hands over an
            // empty key and its raw key is not carried into the copy.
            _chaveEletronica = chaveeletronica;
            InssRetidoFonte = inssretidofonte;
            BaseCalculoCofinsPisNaoCumulativos = basecalculocofinspisnaocumulativos;
            // Receives the MotivoCancelamento getter's result, which is null unless the source's
            // Especie was NFE and its situation was 1.
            _motivoCancelamento = motivocancelamento;
            NaturezaOperacao = naturezaoperacao;
            _codigoInformacaoComplementar = codigoinformacaocomplementar;
            ComplementoInformacaoComplementar = complementoinformacaocomplementar;
            UfEmbarque = ufembarque;
            LocalEmbarque = localembarque;
            CodigoContabil = codigocontabil;
            ChaveNfeReferencia = chavenfereferencia;
            InformacaoAdicionalFisco = informacaoadicionalfisco;
            IndicadorOperacaoConsumidorFinal = indicadoroperacaoconsumidorfinal;
            IndicadorPresencaComprador = indicadorpresencacomprador;
            DataContingencia = datacontingencia;
            HoraContingencia = horacontingencia;
            ReconheceNfe = reconhecenfe;
            NfeInformadaContribuinte = nfeinformadacontribuinte;
            TotalIcmsDesoneracao = totalicmsdesoneracao;
            DataEscrituracao = dataescrituracao;
            // Collections are assigned as references: the copy and its source see the same
            // sequence, and nothing here enumerates it or checks it for null.
            Pnm = pnm;
            Inm = inm;
            Anm = anm;
            Snm = snm;
            Dnm = dnm;
            Dal = dal;
            Svn = svn;
            Tsn = tsn;
            Ovn = ovn;
            Onm = onm;
            Dtr = dtr;
            Fdf = fdf;
            Dfr = dfr;
            Prm = prm;
        }

        /// <summary>
        /// Record type marker; ObterLinha puts it first without formatting, so every line starts
        /// with these three characters.
        /// </summary>
        public string Tipo => "NFM";

        /// <summary>
        /// Drives the blanking in the getters below. Only situation codes 1 and 3 count, so 2 or
        /// any other value leaves every field in place. MotivoCancelamento uses its own test for 1
        /// alone.
        /// </summary>
        public bool Cancelado => (SituacaoDocumento == 1) || (SituacaoDocumento == 3);

        public string Estabelecimento { get; protected set; }

        /// <summary>
        /// Single-letter operation code from _saida: "S" for true, "E" for false. The default is
        /// "E" when ComSaida is never called.
        /// </summary>
        public string Operacao => _saida ? "S" : "E";

        /// <summary>
        /// Computed on every read from _tipoMovimentacao and _modelo. ObterLinha writes it at width
        /// 5, and MotivoCancelamento compares it, upper-cased, with "NFE".
        /// </summary>
        public string Especie => HelperEspecies.ObterEspecie(_tipoMovimentacao, _modelo);

        /// <summary>
        /// Written through FormatarBoleano, unlike the flags held in private fields, which become
        /// "S"/"N" text before formatting.
        /// </summary>
        public bool DocumentoProprio { get; protected set; }
        
        public string Aidf { get; protected set; }

        public string Serie { get; protected set; }

        public string Subserie { get; protected set; }

        public string Numero => _numero.ToString();

        public string FormularioInicial { get; protected set; }

        public string FormularioFinal { get; protected set; }

        public DateTime DataEmissao { get; protected set; }

        /// <summary>
        /// Raw int code. ComSituacaoDocumento fills it by casting the SituacaoDocumento enum, and
        /// ObterLinha writes it with FormatarInteiro.
        /// </summary>
        public int SituacaoDocumento { get; protected set; }

        /// <summary>
        /// Resolves in order: a cancelled document gives DateTime.MinValue, no own date gives
        /// DataEmissao, otherwise the stored date. For example, situation 0 with no entry date and
        /// emission date D yields D. ObterLinha writes both the date and, through FormatarHora, the
        /// time of this value.
        /// </summary>
        public DateTime DataHoraEntradaSaida => Cancelado ? DateTime.MinValue : _dataHoraEntradaSaida == DateTime.MinValue ? DataEmissao : _dataHoraEntradaSaida;

        /// <summary>
        /// A cancelled document writes an empty string. Otherwise the int's text is written, so 0
        /// writes "0" rather than empty, unlike CodigoInformacaoComplementar.
        /// </summary>
        public string RemetenteDestinatario => Cancelado ? string.Empty : _remetenteDestinatario.ToString();

        public string GnreVinculada => Cancelado ? "" : (_gnreVinculada ? "S" : "N");

        public string GnreIcms { get; protected set; }

        public string GnreMesAno { get; protected set; }

        public string GnreConvenio { get; protected set; }

        public string GnreDataVencimento { get; protected set; }

        public string GnreDataRecolhimento { get; protected set; }

        public string GnreBanco { get; protected set; }

        public string GnreAgencia { get; protected set; }

        public string GnreAgenciaDv { get; protected set; }

        public string GnreAutenticado { get; protected set; }

        public decimal Produtos { get; protected set; }

        public decimal Frete { get; protected set; }

        public decimal Seguro { get; protected set; }

        public decimal OutrasDespesas { get; protected set; }

        /// <summary>
        /// Zero for a cancelled document regardless of the stored amount. Build stores this result,
        /// so a copy made while cancelled keeps zero.
        /// </summary>
        public decimal IcmsImportacao => Cancelado ? decimal.Zero : _icmsImportacao;

        public string IcmsImportacaoDiferido => Cancelado ? string.Empty : _icmsImportacaoDiferido ? "S" : "N";

        public decimal Ipi { get; protected set; }

        public decimal SubstituicaoRetido { get; protected set; }

        public decimal ServicosIss { get; protected set; }

        public decimal DescontoTotal { get; protected set; }

        public decimal ValorTotal { get; protected set; }

        public int QuantidadeItensProdutos { get; protected set; }

        public string SubstituicaoRecolher => Cancelado ? string.Empty : _substituicaoRecolher ? "S" : "N";

        public string AntecipadoRecolher => Cancelado ? string.Empty : _antecipadoRecolher ? "S" : "N";

        /// <summary>
        /// Blank for cancelled documents and for outgoing ones; only an incoming, active document
        /// writes "S" or "N".
        /// </summary>
        public string DiferencialAliquota => (Cancelado || _saida) ? string.Empty : _diferencialAliquota ? "S" : "N";

        public decimal ValorContabilSubstituicaoTributaria { get; protected set; }

        public decimal BaseCalculoSubstituicaoTributaria { get; protected set; }

        public decimal ValorContabilAntecipado { get; protected set; }

        public string IssRetido => Cancelado ? string.Empty : _issRetido ? "S" : "N";

        public string DataRetencaoIss { get; protected set; }

        public string Servico { get; protected set; }

        public string DataEntradaEstado { get; protected set; }

        /// <summary>
        /// Empty when cancelled; otherwise the code HelperFrete.ObterFrete maps from
        /// _modalidadeFrete, written at width 1.
        /// </summary>
        public string FretePorConta => Cancelado ? string.Empty : HelperFrete.ObterFrete(_modalidadeFrete);

        public string Fatura { get; protected set; }

        public string NumeroEcf { get; protected set; }

        public string NumeroCupomFiscal { get; protected set; }

        public decimal ReceitaTributavelCofins { get; protected set; }

        public decimal ReceitaTributavelPis { get; protected set; }

        public decimal ReceitaTributavelCsl1 { get; protected set; }

        public decimal ReceitaTributavelCsl2 { get; protected set; }

        public decimal ReceitaTributavelIrpj1 { get; protected set; }

        public decimal ReceitaTributavelIrpj2 { get; protected set; }

        public decimal ReceitaTributavelIrpj3 { get; protected set; }

        public decimal ReceitaTributavelIrpj4 { get; protected set; }

        public decimal CofinsRetidoFonte { get; protected set; }

        public decimal PisRetidoFonte { get; protected set; }

        public decimal CslRetidoFonte { get; protected set; }

        public decimal IrpjRetidoFonte { get; protected set; }

        public string GeraTransferencia => Cancelado ? string.Empty : _geraTransferencia ? "S" : "N";

        public string Observacao { get; protected set; }

        public decimal AliquotaSubstituicaoTributaria { get; protected set; }

        public string ChaveEletronica => Cancelado ? string.Empty : _chaveEletronica;

        public decimal InssRetidoFonte { get; protected set; }

        public decimal BaseCalculoCofinsPisNaoCumulativos { get; protected set; }

        /// <summary>
        /// Null unless both hold: Especie upper-cased equals "NFE" and SituacaoDocumento is 1. A
        /// document in situation 3, though Cancelado, writes no reason, and a reason on any other
        /// species is dropped. For example, Especie "nfe" in situation 1 gives the stored text; in
        /// situation 3 it gives null.
        /// </summary>
        public string MotivoCancelamento => !Especie.ToUpper().Equals("NFE") || SituacaoDocumento != 1 ? null : _motivoCancelamento;

        public long NaturezaOperacao { get; protected set; }

        /// <summary>
        /// Zero writes empty text; 17 writes "17", which ObterLinha then fits to width 6.
        /// </summary>
        public string CodigoInformacaoComplementar => _codigoInformacaoComplementar != 0 ? _codigoInformacaoComplementar.ToString() : string.Empty;

        public string ComplementoInformacaoComplementar { get; protected set; }

        public DateTime HoraSaida { get; protected set; }

        public string UfEmbarque { get; protected set; }

        public string LocalEmbarque { get; protected set; }

        public string CodigoContabil { get; protected set; }

        public string ChaveNfeReferencia { get; protected set; }

        public string InformacaoAdicionalFisco { get; protected set; }

        public bool IndicadorOperacaoConsumidorFinal { get; protected set; }

        public int IndicadorPresencaComprador { get; protected set; }

        public DateTime DataContingencia { get; protected set; }

        /// <summary>
        /// Filled only by ComDataContingencia, as HHmmss text taken from the same value as
        /// DataContingencia.
        /// </summary>
        public string HoraContingencia { get; protected set; }

        public string ReconheceNfe { get; protected set; }

        public bool NfeInformadaContribuinte { get; protected set; }

        public decimal TotalIcmsDesoneracao { get; protected set; }

        /// <summary>
        /// Fixed value: every NFM line writes "0" in this column.
        /// </summary>
        public string PrestadorServicosObraConstrucaoCivil => "0";

        /// <summary>
        /// Fixed empty value, written at width 20.
        /// </summary>
        public string Cno => string.Empty;

        public DateTime DataEscrituracao { get; protected set; }

        /// <summary>
        /// Child records held with the header. ObterLinha does not write them, and each Build hands
        /// the same reference to the copy.
        /// </summary>
        public IEnumerable<Pnm> Pnm { get; protected set; }

        public IEnumerable<Inm> Inm { get; protected set; }

        public IEnumerable<Anm> Anm { get; protected set; }

        public IEnumerable<Snm> Snm { get; protected set; }

        public IEnumerable<Dnm> Dnm { get; protected set; }

        public IEnumerable<Dal> Dal { get; protected set; }

        public IEnumerable<Svn> Svn { get; protected set; }

        public IEnumerable<Tsn> Tsn { get; protected set; }

        public IEnumerable<Ovn> Ovn { get; protected set; }

        public IEnumerable<Onm> Onm { get; protected set; }

        public IEnumerable<Dtr> Dtr { get; protected set; }

        /// <summary>
        /// A single object, unlike the sequences around it; it is passed by reference through every
        /// Build.
        /// </summary>
        public Fdf Fdf { get; protected set; }

        public IEnumerable<Dfr> Dfr { get; protected set; }

        public IEnumerable<Prm> Prm { get; protected set; }


        /// <summary>
        /// Concatenates Tipo and every field through Formatos with no separator, so a column's
        /// position is the total width of all columns before it. Inserting, dropping or resizing
        /// one field shifts every later column. Values are read through the getters, so
        /// cancellation blanking, the entry/exit date fallback and the NFE rule for the reason all
        /// apply here. Each call rebuilds the string from current state.
        /// </summary>
        public string ObterLinha()
        {
            // Text values pass a width to FormatarAlfanumerico, amounts pass 2 to
            // FormatarNumerico, and NaturezaOperacao passes 8 to FormatarLong. Dates, times,
            // integers and booleans go through helpers that take no width. FormatarHora gets
            // DataHoraEntradaSaida, the same value as the earlier date column, so the entry/exit
            // date and time share one source.
            return
                Tipo +
                Formatos.FormatarAlfanumerico(Estabelecimento, 4) +
                Formatos.FormatarAlfanumerico(Operacao, 1) +
                Formatos.FormatarAlfanumerico(Especie, 5) +
                Formatos.FormatarBoleano(DocumentoProprio) +
                Formatos.FormatarAlfanumerico(Aidf, 25) +
                Formatos.FormatarAlfanumerico(Serie, 3) +
                Formatos.FormatarAlfanumerico(Subserie, 3) +
                Formatos.FormatarAlfanumerico(Numero, 9) +
                Formatos.FormatarAlfanumerico(FormularioInicial, 6) +
                Formatos.FormatarAlfanumerico(FormularioFinal, 6) +
                Formatos.FormatarData(DataEmissao) +
                Formatos.FormatarInteiro(SituacaoDocumento) +
                Formatos.FormatarData(DataHoraEntradaSaida) +
                Formatos.FormatarAlfanumerico(RemetenteDestinatario, 9) +
                Formatos.FormatarAlfanumerico(GnreVinculada, 1) +
                Formatos.FormatarAlfanumerico(GnreIcms, 1) +
                Formatos.FormatarAlfanumerico(GnreMesAno, 6) +
                Formatos.FormatarAlfanumerico(GnreConvenio, 30) +
                Formatos.FormatarAlfanumerico(GnreDataVencimento, 8) +
                Formatos.FormatarAlfanumerico(GnreDataRecolhimento, 8) +
                Formatos.FormatarAlfanumerico(GnreBanco, 4) +
                Formatos.FormatarAlfanumerico(GnreAgencia, 4) +
                Formatos.FormatarAlfanumerico(GnreAgenciaDv, 2) +
                Formatos.FormatarAlfanumerico(GnreAutenticado, 20) +
                Formatos.FormatarNumerico(Produtos, 2) +
                Formatos.FormatarNumerico(Frete, 2) +
                Formatos.FormatarNumerico(Seguro, 2) +
                Formatos.FormatarNumerico(OutrasDespesas, 2) +
                Formatos.FormatarNumerico(IcmsImportacao, 2) +
                Formatos.FormatarAlfanumerico(IcmsImportacaoDiferido, 1) +
                Formatos.FormatarNumerico(Ipi, 2) +
                Formatos.FormatarNumerico(SubstituicaoRetido, 2) +
                Formatos.FormatarNumerico(ServicosIss, 2) +
                Formatos.FormatarNumerico(DescontoTotal, 2) +
                Formatos.FormatarNumerico(ValorTotal, 2) +
                Formatos.FormatarInteiro(QuantidadeItensProdutos) +
                Formatos.FormatarAlfanumerico(SubstituicaoRecolher, 1) +
                Formatos.FormatarAlfanumerico(AntecipadoRecolher, 1) +
                Formatos.FormatarAlfanumerico(DiferencialAliquota, 1) +
                Formatos.FormatarNumerico(ValorContabilSubstituicaoTributaria, 2) +
                Formatos.FormatarNumerico(BaseCalculoSubstituicaoTributaria, 2) +
                Formatos.FormatarNumerico(ValorContabilAntecipado, 2) +
                Formatos.FormatarAlfanumerico(IssRetido, 1) +
                Formatos.FormatarAlfanumerico(DataRetencaoIss, 8) +
                Formatos.FormatarAlfanumerico(Servico, 2) +
                Formatos.FormatarAlfanumerico(DataEntradaEstado, 8) +
                Formatos.FormatarAlfanumerico(FretePorConta, 1) +
                Formatos.FormatarAlfanumerico(Fatura, 1) +
                Formatos.FormatarAlfanumerico(NumeroEcf, 3) +
                Formatos.FormatarAlfanumerico(NumeroCupomFiscal, 6) +
                Formatos.FormatarNumerico(ReceitaTributavelCofins, 2) +
                Formatos.FormatarNumerico(ReceitaTributavelPis, 2) +
                Formatos.FormatarNumerico(ReceitaTributavelCsl1, 2) +
                Formatos.FormatarNumerico(ReceitaTributavelCsl2, 2) +
                Formatos.FormatarNumerico(ReceitaTributavelIrpj1, 2) +
                Formatos.FormatarNumerico(ReceitaTributavelIrpj2, 2) +
                Formatos.FormatarNumerico(ReceitaTributavelIrpj3, 2) +
                Formatos.FormatarNumerico(ReceitaTributavelIrpj4, 2) +
                Formatos.FormatarNumerico(CofinsRetidoFonte, 2) +
                Formatos.FormatarNumerico(PisRetidoFonte, 2) +
                Formatos.FormatarNumerico(CslRetidoFonte, 2) +
                Formatos.FormatarNumerico(IrpjRetidoFonte, 2) +
                Formatos.FormatarAlfanumerico(GeraTransferencia, 1) +
                Formatos.FormatarAlfanumerico(Observacao, 0) +
                Formatos.FormatarNumerico(AliquotaSubstituicaoTributaria, 2) +
                Formatos.FormatarAlfanumerico(ChaveEletronica, 44) +
                Formatos.FormatarNumerico(InssRetidoFonte, 2) +
                Formatos.FormatarNumerico(BaseCalculoCofinsPisNaoCumulativos, 2) +
                Formatos.FormatarAlfanumerico(MotivoCancelamento, 100) +
                Formatos.FormatarLong(NaturezaOperacao, 8) +
                Formatos.FormatarAlfanumerico(CodigoInformacaoComplementar, 6) +
                Formatos.FormatarAlfanumerico(ComplementoInformacaoComplementar, 255) +
                Formatos.FormatarHora(DataHoraEntradaSaida) +
                Formatos.FormatarAlfanumerico(UfEmbarque, 2) +
                Formatos.FormatarAlfanumerico(LocalEmbarque, 60) +
                Formatos.FormatarAlfanumerico(CodigoContabil, 15) +
                Formatos.FormatarAlfanumerico(ChaveNfeReferencia, 44) +
                Formatos.FormatarAlfanumerico(InformacaoAdicionalFisco, 0) +
                Formatos.FormatarBoleano(IndicadorOperacaoConsumidorFinal) +
                Formatos.FormatarInteiro(IndicadorPresencaComprador) +
                Formatos.FormatarData(DataContingencia) +
                Formatos.FormatarAlfanumerico(HoraContingencia, 8) +
                Formatos.FormatarAlfanumerico(ReconheceNfe, 1) +
                Formatos.FormatarBoleano(NfeInformadaContribuinte) +
                Formatos.FormatarNumerico(TotalIcmsDesoneracao, 2) +
                Formatos.FormatarAlfanumerico(PrestadorServicosObraConstrucaoCivil, 1) +
                Formatos.FormatarAlfanumerico(Cno, 20) +
                Formatos.FormatarData(DataEscrituracao);
        }

        /// <summary>
        /// Makes a new Nfm from this one's state. It passes backing fields for most values, but the
        /// getters DataHoraEntradaSaida, IcmsImportacao, ChaveEletronica and MotivoCancelamento for
        /// four, so their filtering is baked into the copy. For example, with key K set and then
        /// situation 1 applied, the copy receives an empty key and keeps it even if a later call
        /// sets situation 0.
        /// </summary>
        protected Nfm Build()
        {
            return new Nfm(
            Estabelecimento,
            DocumentoProprio,
            Aidf,
            Serie,
            Subserie,
            _numero,
            FormularioInicial,
            FormularioFinal,
            DataEmissao,
            SituacaoDocumento,
            DataHoraEntradaSaida,
            _remetenteDestinatario,
            _gnreVinculada,
            GnreIcms,
            GnreMesAno,
            GnreConvenio,
            GnreDataVencimento,
            GnreDataRecolhimento,
            GnreBanco,
            GnreAgencia,
            GnreAgenciaDv,
            GnreAutenticado,
            Produtos,
            Frete,
            Seguro,
            OutrasDespesas,
            IcmsImportacao,
            _icmsImportacaoDiferido,
            Ipi,
            SubstituicaoRetido,
            ServicosIss,
            DescontoTotal,
            ValorTotal,
            QuantidadeItensProdutos,
            _substituicaoRecolher,
            _antecipadoRecolher,
            _diferencialAliquota,
            ValorContabilSubstituicaoTributaria,
            BaseCalculoSubstituicaoTributaria,
            ValorContabilAntecipado,
            _issRetido,
            DataRetencaoIss,
            Servico,
            DataEntradaEstado,
            Fatura,
            NumeroEcf,
            NumeroCupomFiscal,
            ReceitaTributavelCofins,
            ReceitaTributavelPis,
            ReceitaTributavelCsl1,
            ReceitaTributavelCsl2,
            ReceitaTributavelIrpj1,
            ReceitaTributavelIrpj2,
            ReceitaTributavelIrpj3,
            ReceitaTributavelIrpj4,
            CofinsRetidoFonte,
            PisRetidoFonte,
            CslRetidoFonte,
            IrpjRetidoFonte,
            _geraTransferencia,
            Observacao,
            AliquotaSubstituicaoTributaria,
            ChaveEletronica,
            InssRetidoFonte,
            BaseCalculoCofinsPisNaoCumulativos,
            MotivoCancelamento,
            NaturezaOperacao,
            _codigoInformacaoComplementar,
            ComplementoInformacaoComplementar,
            UfEmbarque,
            LocalEmbarque,
            CodigoContabil,
            ChaveNfeReferencia,
            InformacaoAdicionalFisco,
            IndicadorOperacaoConsumidorFinal,
            IndicadorPresencaComprador,
            DataContingencia,
            HoraContingencia,
            ReconheceNfe,
            NfeInformadaContribuinte,
            TotalIcmsDesoneracao,
            DataEscrituracao,
            _tipoMovimentacao,
            _modelo,
            _modalidadeFrete,
            _saida,
            Pnm,
            Inm,
            Anm,
            Snm,
            Dnm,
            Dal,
            Svn,
            Tsn,
            Ovn,
            Onm,
            Dtr,
            Fdf,
            Dfr,
            Prm);
        }

        /// <summary>
        /// Entry point of the chain. Both constructors are private, so this and Build are the only
        /// ways an Nfm is created.
        /// </summary>
        public static Nfm Criar()
        {
            return new Nfm();
        }

        /// <summary>
        /// Pattern shared by the Build-returning Com methods: assign on the receiver, then return a
        /// copy. The receiver is changed too, so calling another Com method on an earlier step's
        /// instance alters that instance as well. Callers should keep using the returned value.
        /// </summary>
        public Nfm ComEstabelecimento(string estabelecimento)
        {
            Estabelecimento = estabelecimento;
            return Build();
        }

        /// <summary>
        /// Assigns and returns this same instance instead of a copy; _saida is a constructor
        /// argument, so later Build copies carry it.
        /// </summary>
        public Nfm ComSaida(bool saida)
        {
            _saida = saida;
            return this;
        }

        /// <summary>
        /// Changes Especie, which the NFE test of MotivoCancelamento reads. Set the model and
        /// movement type before ComMotivoCancelamento; otherwise a Build while Especie is not NFE
        /// stores null as the reason.
        /// </summary>
        public Nfm ComModelo(string modelo)
        {
            _modelo = modelo;
            return Build();
        }

        /// <summary>
        /// Second input of Especie, with the same ordering rule as ComModelo toward
        /// ComMotivoCancelamento.
        /// </summary>
        public Nfm ComTipoMovimentacao(TipoMovimentacao tipoMovimentacao)
        {
            _tipoMovimentacao = tipoMovimentacao;
            return Build();
        }

        public Nfm ComDocumentoProprio(bool documentoproprio)
        {
            DocumentoProprio = documentoproprio;
            return Build();
        }

        public Nfm ComAidf(string aidf)
        {
            Aidf = aidf;
            return Build();
        }

        public Nfm ComSerie(string serie)
        {
            Serie = serie;
            return Build();
        }

        public Nfm ComSubserie(string subserie)
        {
            Subserie = subserie;
            return Build();
        }

        public Nfm ComNumero(long numero)
        {
            _numero = numero;
            return Build();
        }

        public Nfm ComFormularioInicial(string formularioinicial)
        {
            FormularioInicial = formularioinicial;
            return Build();
        }

        public Nfm ComFormularioFinal(string formulariofinal)
        {
            FormularioFinal = formulariofinal;
            return Build();
        }

        /// <summary>
        /// Sets the emission date and, through Build, can fix the entry/exit date: with no own date
        /// stored and an active document, the copy receives DataEmissao as its entry/exit date. For
        /// example, Criar, then ComDataEmissao(D1), then ComDataEmissao(D2) leaves entry/exit at D1
        /// while emission is D2. A later ComDataEntradaSaida overwrites it.
        /// </summary>
        public Nfm ComDataEmissao(DateTime dataemissao)
        {
            DataEmissao = dataemissao;
            return Build();
        }

        /// <summary>
        /// Casts the enum to its int value; 1 and 3 make Cancelado true. The Build here already
        /// applies cancellation to the copy's stored fields: ICMS import becomes zero, the key
        /// empty, the entry/exit date MinValue, and for 3 the reason null. Values set before this
        /// call do not come back if the situation is changed later.
        /// </summary>
        public Nfm ComSituacaoDocumento(SituacaoDocumento situacaodocumento)
        {
            SituacaoDocumento = (int) situacaodocumento;
            return Build();
        }

        /// <summary>
        /// Stores the raw date; DateTime.MinValue acts as unset and makes DataHoraEntradaSaida fall
        /// back to DataEmissao. Its time of day is what ObterLinha writes as the entry/exit hour.
        /// </summary>
        public Nfm ComDataEntradaSaida(DateTime dataentradasaida)
        {
            _dataHoraEntradaSaida = dataentradasaida;
            return Build();
        }

        public Nfm ComRemetenteDestinatario(int remetentedestinatario)
        {
            _remetenteDestinatario = remetentedestinatario;
            return Build();
        }

        /// <summary>
        /// Output through GnreVinculada as "S"/"N", or empty while the document is cancelled.
        /// </summary>
        public Nfm ComGnreVinculada(bool gnrevinculada)
        {
            _gnreVinculada = gnrevinculada;
            return Build();
        }

        public Nfm ComGnreIcms(string gnreicms)
        {
            GnreIcms = gnreicms;
            return Build();
        }

        public Nfm ComGnreMesAno(string gnremesano)
        {
            GnreMesAno = gnremesano;
            return Build();
        }

        public Nfm ComGnreConvenio(string gnreconvenio)
        {
            GnreConvenio = gnreconvenio;
            return Build();
        }

        public Nfm ComGnreDataVencimento(string gnredatavencimento)
        {
            GnreDataVencimento = gnredatavencimento;
            return Build();
        }

        public Nfm ComGnreDataRecolhimento(string gnredatarecolhimento)
        {
            GnreDataRecolhimento = gnredatarecolhimento;
            return Build();
        }

        public Nfm ComGnreBanco(string gnrebanco)
        {
            GnreBanco = gnrebanco;
            return Build();
        }

        public Nfm ComGnreAgencia(string gnreagencia)
        {
            GnreAgencia = gnreagencia;
            return Build();
        }

        public Nfm ComGnreAgenciaDv(string gnreagenciadv)
        {
            GnreAgenciaDv = gnreagenciadv;
            return Build();
        }

        public Nfm ComGnreAutenticado(string gnreautenticado)
        {
            GnreAutenticado = gnreautenticado;
            return Build();
        }

        public Nfm ComProdutos(decimal produtos)
        {
            Produtos = produtos;
            return Build();
        }

        public Nfm ComFrete(decimal frete)
        {
            Frete = frete;
            return Build();
        }

        public Nfm ComSeguro(decimal seguro)
        {
            Seguro = seguro;
            return Build();
        }

        public Nfm ComOutrasDespesas(decimal outrasdespesas)
        {
            OutrasDespesas = outrasdespesas;
            return Build();
        }

        /// <summary>
        /// Stored raw here, but the Build in this call and every later one copies it through
        /// IcmsImportacao, so if the document is already cancelled the copy holds zero.
        /// </summary>
        public Nfm ComIcmsImportacao(decimal icmsimportacao)
        {
            _icmsImportacao = icmsimportacao;
            return Build();
        }

        public Nfm ComIcmsImportacaoDiferido(bool icmsimportacaodiferido)
        {
            _icmsImportacaoDiferido = icmsimportacaodiferido;
            return Build();
        }

        public Nfm ComIpi(decimal ipi)
        {
            Ipi = ipi;
            return Build();
        }

        public Nfm ComSubstituicaoRetido(decimal substituicaoretido)
        {
            SubstituicaoRetido = substituicaoretido;
            return Build();
        }

        public Nfm ComServicosIss(decimal servicosiss)
        {
            ServicosIss = servicosiss;
            return Build();
        }

        public Nfm ComDescontoTotal(decimal descontototal)
        {
            DescontoTotal = descontototal;
            return Build();
        }

        public Nfm ComValorTotal(decimal valortotal)
        {
            ValorTotal = valortotal;
            return Build();
        }

        public Nfm ComQuantidadeItensProdutos(int quantidadeitensprodutos)
        {
            QuantidadeItensProdutos = quantidadeitensprodutos;
            return Build();
        }

        public Nfm ComSubstituicaoRecolher(bool substituicaorecolher)
        {
            _substituicaoRecolher = substituicaorecolher;
            return Build();
        }

        public Nfm ComAntecipadoRecolher(bool antecipadorecolher)
        {
            _antecipadoRecolher = antecipadorecolher;
            return Build();
        }

        /// <summary>
        /// Only affects output for incoming, active documents; DiferencialAliquota is blank
        /// otherwise.
        /// </summary>
        public Nfm ComDiferencialAliquota(bool diferencialaliquota)
        {
            _diferencialAliquota = diferencialaliquota;
            return Build();
        }

        public Nfm ComValorContabilSubstituicaoTributaria(decimal valorcontabilsubstituicaotributaria)
        {
            ValorContabilSubstituicaoTributaria = valorcontabilsubstituicaotributaria;
            return Build();
        }

        public Nfm ComBaseCalculoSubstituicaoTributaria(decimal basecalculosubstituicaotributaria)
        {
            BaseCalculoSubstituicaoTributaria = basecalculosubstituicaotributaria;
            return Build();
        }

        public Nfm ComValorContabilAntecipado(decimal valorcontabilantecipado)
        {
            ValorContabilAntecipado = valorcontabilantecipado;
            return Build();
        }

        public Nfm ComIssRetido(bool issretido)
        {
            _issRetido = issretido;
            return Build();
        }

        public Nfm ComDataRetencaoIss(string dataretencaoiss)
        {
            DataRetencaoIss = dataretencaoiss;
            return Build();
        }

        public Nfm ComServico(string servico)
        {
            Servico = servico;
            return Build();
        }

        public Nfm ComDataEntradaEstado(string dataentradaestado)
        {
            DataEntradaEstado = dataentradaestado;
            return Build();
        }

        /// <summary>
        /// Stored as the enum; FretePorConta converts it at output time, not here.
        /// </summary>
        public Nfm ComModalidadeFrete(ModalidadeFrete modalidadeFrete)
        {
            _modalidadeFrete = modalidadeFrete;
            return Build();
        }

        /// <summary>
        /// Stores the description text from HelperEnum.RetornarDescricao rather than the enum, and
        /// ObterLinha writes that text at width 1.
        /// </summary>
        public Nfm ComFatura(TipoFatura fatura)
        {
            Fatura = HelperEnum.RetornarDescricao(fatura);
            return Build();
        }

        public Nfm ComNumeroEcf(string numeroecf)
        {
            NumeroEcf = numeroecf;
            return Build();
        }

        public Nfm ComNumeroCupomFiscal(string numerocupomfiscal)
        {
            NumeroCupomFiscal = numerocupomfiscal;
            return Build();
        }

        public Nfm ComReceitaTributavelCofins(decimal receitatributavelcofins)
        {
            ReceitaTributavelCofins = receitatributavelcofins;
            return Build();
        }

        public Nfm ComReceitaTributavelPis(decimal receitatributavelpis)
        {
            ReceitaTributavelPis = receitatributavelpis;
            return Build();
        }

        public Nfm ComReceitaTributavelCsl1(decimal receitatributavelcsl1)
        {
            ReceitaTributavelCsl1 = receitatributavelcsl1;
            return Build();
        }

        public Nfm ComReceitaTributavelCsl2(decimal receitatributavelcsl2)
        {
            ReceitaTributavelCsl2 = receitatributavelcsl2;
            return Build();
        }

        public Nfm ComReceitaTributavelIrpj1(decimal receitatributavelirpj1)
        {
            ReceitaTributavelIrpj1 = receitatributavelirpj1;
            return Build();
        }

        public Nfm ComReceitaTributavelIrpj2(decimal receitatributavelirpj2)
        {
            ReceitaTributavelIrpj2 = receitatributavelirpj2;
            return Build();
        }

        public Nfm ComReceitaTributavelIrpj3(decimal receitatributavelirpj3)
        {
            ReceitaTributavelIrpj3 = receitatributavelirpj3;
            return Build();
        }

        public Nfm ComReceitaTributavelIrpj4(decimal receitatributavelirpj4)
        {
            ReceitaTributavelIrpj4 = receitatributavelirpj4;
            return Build();
        }

        public Nfm ComCofinsRetidoFonte(decimal cofinsretidofonte)
        {
            CofinsRetidoFonte = cofinsretidofonte;
            return Build();
        }

        public Nfm ComPisRetidoFonte(decimal pisretidofonte)
        {
            PisRetidoFonte = pisretidofonte;
            return Build();
        }

        public Nfm ComCslRetidoFonte(decimal cslretidofonte)
        {
            CslRetidoFonte = cslretidofonte;
            return Build();
        }

        public Nfm ComIrpjRetidoFonte(decimal irpjretidofonte)
        {
            IrpjRetidoFonte = irpjretidofonte;
            return Build();
        }

        public Nfm ComGeraTransferencia(bool geratransferencia)
        {
            _geraTransferencia = geratransferencia;
            return Build();
        }

        public Nfm ComObservacao(string observacao)
        {
            Observacao = observacao;
            return Build();
        }

        public Nfm ComAliquotaSubstituicaoTributaria(decimal aliquotasubstituicaotributaria)
        {
            AliquotaSubstituicaoTributaria = aliquotasubstituicaotributaria;
            return Build();
        }

        /// <summary>
        /// Copied through ChaveEletronica on every Build, so a key set while the situation is 1 or
        /// 3 reaches the copy as an empty string.
        /// </summary>
        public Nfm ComChaveEletronica(string chaveeletronica)
        {
            _chaveEletronica = chaveeletronica;
            return Build();
        }

        public Nfm ComInssRetidoFonte(decimal inssretidofonte)
        {
            InssRetidoFonte = inssretidofonte;
            return Build();
        }

        public Nfm ComBaseCalculoCofinsPisNaoCumulativos(decimal basecalculocofinspisnaocumulativos)
        {
            BaseCalculoCofinsPisNaoCumulativos = basecalculocofinspisnaocumulativos;
            return Build();
        }

        /// <summary>
        /// The reason survives Build only if Especie is NFE and the situation is 1 at that moment.
        /// For example, setting situation 1 and a model and movement type that give NFE, then
        /// calling this, keeps the text. Calling it before Especie yields NFE stores null in the
        /// copy.
        /// </summary>
        public Nfm ComMotivoCancelamento(string motivocancelamento)
        {
            _motivoCancelamento = motivocancelamento;
            return Build();
        }

        public Nfm ComNaturezaOperacao(long naturezaoperacao)
        {
            NaturezaOperacao = naturezaoperacao;
            return Build();
        }

        /// <summary>
        /// Zero means no code and makes CodigoInformacaoComplementar write empty text.
        /// </summary>
        public Nfm ComCodigoInformacaoComplementar(int codigoinformacaocomplementar)
        {
            _codigoInformacaoComplementar = codigoinformacaocomplementar;
            return Build();
        }

        public Nfm ComComplementoInformacaoComplementar(string complementoinformacaocomplementar)
        {
            ComplementoInformacaoComplementar = complementoinformacaocomplementar;
            return Build();
        }

        /// <summary>
        /// Returns this same instance, not a Build copy. HoraSaida is not a constructor parameter,
        /// so any later Build-returning call yields an instance without it; call it last if the
        /// value is needed.
        /// </summary>
        public Nfm ComHoraSaida(DateTime horaSaida)
        {
            HoraSaida = horaSaida;
            return this;
        }

        public Nfm ComUfEmbarque(string ufembarque)
        {
            UfEmbarque = ufembarque;
            return Build();
        }

        public Nfm ComLocalEmbarque(string localembarque)
        {
            LocalEmbarque = localembarque;
            return Build();
        }

        public Nfm ComCodigoContabil(string codigocontabil)
        {
            CodigoContabil = codigocontabil;
            return Build();
        }

        public Nfm ComChaveNfeReferencia(string chavenfereferencia)
        {
            ChaveNfeReferencia = chavenfereferencia;
            return Build();
        }

        public Nfm ComInformacaoAdicionalFisco(string informacaoadicionalfisco)
        {
            InformacaoAdicionalFisco = informacaoadicionalfisco;
            return Build();
        }

        public Nfm ComIndicadorOperacaoConsumidorFinal(bool indicadoroperacaoconsumidorfinal)
        {
            IndicadorOperacaoConsumidorFinal = indicadoroperacaoconsumidorfinal;
            return Build();
        }

        /// <summary>
        /// Stores the code returned by
        /// HelperIndicadorPresencaComprador.ObterCodigoIndicadorPresencaComprador for the given
        /// int, not the int itself.
        /// </summary>
        public Nfm ComIndicadorPresencaComprador(int indicadorpresencacomprador)
        {
            IndicadorPresencaComprador = HelperIndicadorPresencaComprador.ObterCodigoIndicadorPresencaComprador(indicadorpresencacomprador);
            return Build();
        }

        /// <summary>
        /// Sets both contingency fields from one value: the date, and its time as HHmmss text. A
        /// time of 14:05:09 gives "140509", six characters written into a width-8 column.
        /// </summary>
        public Nfm ComDataContingencia(DateTime datacontingencia)
        {
            DataContingencia = datacontingencia;
            HoraContingencia = datacontingencia.ToString("HHmmss");
            return Build();
        }

        public Nfm ComReconheceNfe(string reconhecenfe)
        {
            ReconheceNfe = reconhecenfe;
            return Build();
        }

        public Nfm ComNfeInformadaContribuinte(bool nfeinformadacontribuinte)
        {
            NfeInformadaContribuinte = nfeinformadacontribuinte;
            return Build();
        }

        public Nfm ComTotalIcmsDesoneracao(decimal totalicmsdesoneracao)
        {
            TotalIcmsDesoneracao = totalicmsdesoneracao;
            return Build();
        }

        public Nfm ComDataEscrituracao(DateTime dataescrituracao)
        {
            DataEscrituracao = dataescrituracao;
            return Build();
        }

        /// <summary>
        /// Stores the sequence reference as given; it is neither copied nor enumerated, so a lazy
        /// query runs wherever it is later read.
        /// </summary>
        public Nfm ComPnm(IEnumerable<Pnm> pnm)
        {
            Pnm = pnm;
            return Build();
        }

        public Nfm ComInm(IEnumerable<Inm> inm)
        {
            Inm = inm;
            return Build();
        }

        public Nfm ComAnm(IEnumerable<Anm> anm)
        {
            Anm = anm;
            return Build();
        }

        public Nfm ComSnm(IEnumerable<Snm> snm)
        {
            Snm = snm;
            return Build();
        }

        public Nfm ComDnm(IEnumerable<Dnm> dnm)
        {
            Dnm = dnm;
            return Build();
        }

        public Nfm ComDal(IEnumerable<Dal> dal)
        {
            Dal = dal;
            return Build();
        }

        public Nfm ComSvn(IEnumerable<Svn> svn)
        {
            Svn = svn;
            return Build();
        }

        public Nfm ComTsn(IEnumerable<Tsn> tsn)
        {
            Tsn = tsn;
            return Build();
        }

        public Nfm ComOvn(IEnumerable<Ovn> ovn)
        {
            Ovn = ovn;
            return Build();
        }

        public Nfm ComOnm(IEnumerable<Onm> onm)
        {
            Onm = onm;
            return Build();
        }

        public Nfm ComDtr(IEnumerable<Dtr> dtr)
        {
            Dtr = dtr;
            return Build();
        }

        /// <summary>
        /// Single Fdf object, stored by reference like the sequences and handed unchanged to every
        /// later copy.
        /// </summary>
        public Nfm ComFdf(Fdf fdf)
        {
            Fdf = fdf;
            return Build();
        }

        public Nfm ComDfr(IEnumerable<Dfr> dfr)
        {
            Dfr = dfr;
            return Build();
        }

        public Nfm ComPrm(IEnumerable<Prm> prm)
        {
            Prm = prm;
            return Build();
        }
    }
}
