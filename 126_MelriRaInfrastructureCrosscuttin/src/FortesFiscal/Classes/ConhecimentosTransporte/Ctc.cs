/*
 * Represents one transport document (a CTC record) for a Fortes Fiscal export and renders it as a
 * single fixed-layout text line through ObterLinha. Values are collected with the Com* methods.
 * Each one writes its value into the current instance and then calls Build, which copies every
 * stored value into a fresh Ctc through the private constructor, so a chain keeps working whether
 * the caller holds the original or the returned copy. Getters turn the raw fields into text and
 * blank many of them according to two switches: the direction set by ComSaida, and whether the
 * situation is one of the cancelled states. Nct, Ovt, Ftc and Prg are exposed as child data but
 * are not part of the line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.ConhecimentosTransporte
{
    /// <summary>
    /// Implements IRegistro, and Tipo always yields "CTC". A record built with Criar starts with
    /// every number at zero, every text at null, every enum at its zero value and _saida false, so
    /// it is treated as an entry until ComSaida(true) is called.
    /// </summary>
    public class Ctc : IRegistro
    {
        /// <summary>
        /// Integer codes are kept raw and turned into text only in the getters.
        /// CodigoInformacaoComplementar, Consignatario and Redespachante treat 0 as "not informed".
        /// _modalidadeBaseCalculoSt uses -1 for that purpose instead, so a record that never calls
        /// ComModalidadeBaseCalculoSt keeps 0 and still has it passed to HelperTributacoes.
        /// </summary>
        int _destinatario,
            _remetentePrestador,
            _cfop,
            _cstb,
            _cstPis,
            _cstCofins,
            _cstCreditoCofinsPis,
            _naturezaReceitaCofins,
            _naturezaReceitaPis,
            _consignatario,
            _redespachante,
            _csosn,
            _modalidadeBaseCalculoSt,
            _codigoInformacaoComplementar;

        /// <summary>
        /// Amounts, rates and quantities. Every getter that emits one of these formats it with
        /// Formatos.DecimalToString to two decimal places. The INSS values held in the decimal
        /// auto-properties further down go through FormatarNumerico instead.
        /// </summary>
        decimal _valorTotal,
            _baseCalculoIcms,
            _aliquota,
            _icms,
            _isentas,
            _outras,
            _distancia,
            _quantidadeMercadorias,
            _baseCalculoDiferencialAliquotasEntrada,
            _aliquotaOrigemEntrada,
            _aliquotaInternaEntrada,
            _receitaTributavelCofins,
            _receitaTributavelPis,
            _receitaTributavelCsl1,
            _receitaTributavelCsl2,
            _receitaTributavelIrpj1,
            _receitaTributavelIrpj2,
            _receitaTributavelIrpj3,
            _receitaTributavelIrpj4,
            _cofinsRetidoFonte,
            _pisRetidoFonte,
            _cslRetidoFonte,
            _irpjRetidoFonte,
            _baseCalculoCofinsPisNaoCumulativos,
            _baseCalculoDiferencialAliquotasSaidas,
            _aliquotaFecopDiferencialAliquotasSaidas,
            _aliquotaOrigemDiferencialAliquotasSaidas,
            _aliquotaDestinoDiferencialAliquotasSaidas,
            _aliquotaCredito,
            _custoAquisicaoSubstituicaoTributaria,
            _percentualAgregacaoSubstituicao,
            _baseCalculoSubstituicaoTributaria,
            _aliquotaSubstituicaoTributaria,
            _creditoOrigem,
            _substituicaoJaRecolhido;

        /// <summary>
        /// Text fields copied to the line as they are, with a few exceptions. _unidadeMedida is
        /// mapped through HelperTiposUnidadeMedida, and _modelo is never written directly; it only
        /// feeds Especie. The two municipality fields are filled from an integer code by
        /// ComMunicipioColeta and ComMunicipioEntrega.
        /// </summary>
        string _aidf,
            _ufColeta,
            _municipioColeta,
            _ufEntrega,
            _municipioEntrega,
            _unidadeMedida,
            _placaVeiculo,
            _ufPlacaVeiculo,
            _aidfRmd,
            _serieRmd,
            _subserieRmd,
            _numeroRmd,
            _observacao,
            _chaveEletronica,
            _modelo;

        /// <summary>
        /// _saida picks the direction: true is an exit (Operacao "S") and false is an entry ("E").
        /// Many getters blank the fields of the other direction. _simplesNacional decides whether
        /// the ICMS code goes out as Cstb (false) or Csosn (true), and it enables SubstituicaoIcms.
        /// </summary>
        bool _saida, _simplesNacional;

        DateTime _dataEntradaPrestacao;

        /// <summary>
        /// Written through RetornarDescricao in Fatura, and blank when the document is cancelled.
        /// </summary>
        TipoFatura _fatura;

        /// <summary>
        /// Only read by _gerarPisCofins, where it gates the PIS and COFINS CST fields.
        /// </summary>
        RegimeTributacaoArquivoFortesFiscal _regimeTributario;

        /// <summary>
        /// Written as its integer value by SituacaoDocumento, and also drives _cancelado, which
        /// blanks most amounts and places.
        /// </summary>
        SituacaoDocumento _situacao;

        /// <summary>
        /// Converted to the one-character freight code by HelperFrete in the Frete getter.
        /// </summary>
        ModalidadeFrete _modalidadeFrete;

        /// <summary>
        /// Backs the Nct property, which returns it only while _saida is true. Build copies it
        /// through that property, so the list reaches the built copy only if the record is already
        /// marked as an exit when Build runs.
        /// </summary>
        IEnumerable<Nct> _nct;

        /// <summary>
        /// True for both Cancelado and CanceladoExtemporaneo. A cancelled document keeps its
        /// identification, dates, CFOP, Destinatario and the entry-only tax values, but drops
        /// totals, places, observation and the exit-only transport and revenue details.
        /// </summary>
        private bool _cancelado
        {
            get
            {
                return _situacao == MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types.SituacaoDocumento.Cancelado ||
                       _situacao == MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types.SituacaoDocumento.CanceladoExtemporaneo;
            }
        }

        /// <summary>
        /// PIS and COFINS CSTs are written only for a document that is not cancelled and whose
        /// regime is MedioDetalhado or MedioSimplificado. Any other regime leaves CstPis and
        /// CstCofins blank.
        /// </summary>
        private bool _gerarPisCofins
        {
            get
            {
                return !_cancelado && (_regimeTributario == RegimeTributacaoArquivoFortesFiscal.MedioDetalhado ||
                       _regimeTributario == RegimeTributacaoArquivoFortesFiscal.MedioSimplificado);
            }
        }

        /// <summary>
        /// Reached only through Criar. All fields keep their default values, so text never set
        /// stays null and amounts never set stay zero.
        /// </summary>
        private Ctc()
        {

        }
        /// <summary>
        /// Receives every value in exactly the order Build passes them. Many neighbouring
        /// parameters share a type (decimal, int or string), so if the two lists fall out of step
        /// the code still compiles and values silently land in the wrong fields.
        /// </summary>
        private Ctc(int destinatario, string aidf, DateTime dataEntradaPrestacao, int remetentePrestador, int cfop,
            decimal valorTotal, decimal baseCalculoIcms, decimal aliquota, decimal icms, decimal isentas, decimal outras,
            string ufColeta, string municipioColeta, string ufEntrega, string municipioEntrega, decimal distancia,
            decimal quantidadeMercadorias, string unidadeMedida, string placaVeiculo, string ufPlacaVeiculo,
            string aidfRmd, string serieRmd, string subserieRmd, string numeroRmd,
            decimal baseCalculoDiferencialAliquotasEntrada, decimal aliquotaOrigemEntrada, decimal aliquotaInternaEntrada,
            decimal receitaTributavelCofins, decimal receitaTributavelPis, decimal receitaTributavelCsl1, decimal receitaTributavelCsl2,
            decimal receitaTributavelIrpj1, decimal receitaTributavelIrpj2, decimal receitaTributavelIrpj3, decimal receitaTributavelIrpj4,
            decimal cofinsRetidoFonte, decimal pisRetidoFonte, decimal cslRetidoFonte, decimal irpjRetidoFonte,
            string observacao, TipoFatura fatura, bool simplesNacional, int cstb, string chaveEletronica, RegimeTributacaoArquivoFortesFiscal regimeTributario,
            int cstPis, int cstCofins, int cstCreditoCofinsPis, decimal baseCalculoCofinsPisNaoCumulativos, int naturezaReceitaCofins, int naturezaReceitaPis,
            int consignatario, int redespachante, int csosn, decimal baseCalculoDiferencialAliquotasSaidas, decimal aliquotaFecopDiferencialAliquotasSaidas,
            decimal aliquotaOrigemDiferencialAliquotasSaidas, decimal aliquotaDestinoDiferencialAliquotasSaidas, decimal aliquotaCredito, int modalidadeBaseCalculoSt,
            decimal custoAquisicaoSubstituicaoTributaria, decimal percentualAgregacaoSubstituicao, decimal baseCalculoSubstituicaoTributaria,
            decimal aliquotaSubstituicaoTributaria, decimal creditoOrigem, decimal substituicaoJaRecolhido, bool saida,
            string modelo, SituacaoDocumento situacao, ModalidadeFrete modalidadeFrete, string estabelecimento, string serie, string subserie,
            string numero, string formulario, DateTime dataEmissao,
            int codigoInformacaoComplementar,
            string codigoContabil, string codigoIndicadorContribuicaoPrevidenciaria,
            decimal inssRetidoFonte, decimal baseCalculoInss, decimal aliquotaInss, decimal inssRetido, decimal inssRetidoSubcontratados,
            decimal inssServicoPrestadoSeguradoEspecial15Anos, decimal aliquotaServicoPrestadoSeguradoEspecial15Anos, decimal valorAdicionalServicoPrestadoSeguradoEspecial15Anos,
            decimal inssServicoPrestadoSeguradoEspecial20Anos, decimal aliquotaServicoPrestadoSeguradoEspecial20Anos, decimal valorAdicionalServicoPrestadoSeguradoEspecial20Anos,
            decimal inssServicoPrestadoSeguradoEspecial25Anos, decimal aliquotaServicoPrestadoSeguradoEspecial25Anos, decimal valorAdicionalServicoPrestadoSeguradoEspecial25Anos,
            decimal valorPrincipalNaoRetidoProcessoAdministrativoJudicial, decimal valorAdicionalNaoRetidoProcessoAdministrativoJudicial,
            string classificacaoServicoMedianteCessaoMaoObraEmpreitada,
            string codigoAjusteFiscal,
            IEnumerable<Nct> nct,
            IEnumerable<Ovt> ovt,
            Ftc ftc,
            IEnumerable<Prg> prg)
        {
            // Fields with no public property are copied first. The values kept in protected-set
            // auto-properties are assigned after them, and Build reads them back through those
            // same properties.
            _destinatario = destinatario;
            _aidf = aidf;
            _dataEntradaPrestacao = dataEntradaPrestacao;
            _remetentePrestador = remetentePrestador;
            _cfop = cfop;
            _valorTotal = valorTotal;
            _baseCalculoIcms = baseCalculoIcms;
            _aliquota = aliquota;
            _icms = icms;
            _isentas = isentas;
            _outras = outras;
            _ufColeta = ufColeta;
            _municipioColeta = municipioColeta;
            _ufEntrega = ufEntrega;
            _municipioEntrega = municipioEntrega;
            _distancia = distancia;
            _quantidadeMercadorias = quantidadeMercadorias;
            _unidadeMedida = unidadeMedida;
            _placaVeiculo = placaVeiculo;
            _ufPlacaVeiculo = ufPlacaVeiculo;
            _aidfRmd = aidfRmd;
            _serieRmd = serieRmd;
            _subserieRmd = subserieRmd;
            _numeroRmd = numeroRmd;
            _baseCalculoDiferencialAliquotasEntrada = baseCalculoDiferencialAliquotasEntrada;
            _aliquotaOrigemEntrada = aliquotaOrigemEntrada;
            _aliquotaInternaEntrada = aliquotaInternaEntrada;
            _receitaTributavelCofins = receitaTributavelCofins;
            _receitaTributavelPis = receitaTributavelPis;
            _receitaTributavelCsl1 = receitaTributavelCsl1;
            _receitaTributavelCsl2 = receitaTributavelCsl2;
            _receitaTributavelIrpj1 = receitaTributavelIrpj1;
            _receitaTributavelIrpj2 = receitaTributavelIrpj2;
            _receitaTributavelIrpj3 = receitaTributavelIrpj3;
            _receitaTributavelIrpj4 = receitaTributavelIrpj4;
            _cofinsRetidoFonte = cofinsRetidoFonte;
            _pisRetidoFonte = pisRetidoFonte;
            _cslRetidoFonte = cslRetidoFonte;
            _irpjRetidoFonte = irpjRetidoFonte;
            _observacao = observacao;
            _fatura = fatura;
            _simplesNacional = simplesNacional;
            _cstb = cstb;
            _chaveEletronica = chaveEletronica;
            _regimeTributario = regimeTributario;
            _cstPis = cstPis;
            _cstCofins = cstCofins;
            _cstCreditoCofinsPis = cstCreditoCofinsPis;
            _baseCalculoCofinsPisNaoCumulativos = baseCalculoCofinsPisNaoCumulativos;
            _naturezaReceitaCofins = naturezaReceitaCofins;
            _naturezaReceitaPis = naturezaReceitaPis;
            _consignatario = consignatario;
            _redespachante = redespachante;
            _csosn = csosn;
            _baseCalculoDiferencialAliquotasSaidas = baseCalculoDiferencialAliquotasSaidas;
            _aliquotaFecopDiferencialAliquotasSaidas = aliquotaFecopDiferencialAliquotasSaidas;
            _aliquotaOrigemDiferencialAliquotasSaidas = aliquotaOrigemDiferencialAliquotasSaidas;
            _aliquotaDestinoDiferencialAliquotasSaidas = aliquotaDestinoDiferencialAliquotasSaidas;
            _aliquotaCredito = aliquotaCredito;
            _modalidadeBaseCalculoSt = modalidadeBaseCalculoSt;
            _custoAquisicaoSubstituicaoTributaria = custoAquisicaoSubstituicaoTributaria;
            _percentualAgregacaoSubstituicao = percentualAgregacaoSubstituicao;
            _baseCalculoSubstituicaoTributaria = baseCalculoSubstituicaoTributaria;
            _aliquotaSubstituicaoTributaria = aliquotaSubstituicaoTributaria;
            _creditoOrigem = creditoOrigem;
            _substituicaoJaRecolhido = substituicaoJaRecolhido;
            _saida = saida;
            _modelo = modelo;
            _situacao = situacao;
            _modalidadeFrete = modalidadeFrete;

            // Estabelecimento, Serie, Subserie, Numero, Formulario and DataEmissao are written to
            // the line as given, with no direction or cancellation filter.
            Estabelecimento = estabelecimento;
            Serie = serie;
            Subserie = subserie;
            Numero = numero;
            Formulario = formulario;
            DataEmissao = dataEmissao;
            _codigoInformacaoComplementar = codigoInformacaoComplementar;
            CodigoContabil = codigoContabil;
            CodigoIndicadorContribuicaoPrevidenciaria = codigoIndicadorContribuicaoPrevidenciaria;
            InssRetidoFonte = inssRetidoFonte;
            BaseCalculoInss = baseCalculoInss;
            AliquotaInss = aliquotaInss;
            InssRetido = inssRetido;
            InssRetidoSubcontratados = inssRetidoSubcontratados;
            InssServicoPrestadoSeguradoEspecial15Anos = inssServicoPrestadoSeguradoEspecial15Anos;
            AliquotaServicoPrestadoSeguradoEspecial15Anos = aliquotaServicoPrestadoSeguradoEspecial15Anos;
            ValorAdicionalServicoPrestadoSeguradoEspecial15Anos = valorAdicionalServicoPrestadoSeguradoEspecial15Anos;
            InssServicoPrestadoSeguradoEspecial20Anos = inssServicoPrestadoSeguradoEspecial20Anos;
            AliquotaServicoPrestadoSeguradoEspecial20Anos = aliquotaServicoPrestadoSeguradoEspecial20Anos;
            ValorAdicionalServicoPrestadoSeguradoEspecial20Anos = valorAdicionalServicoPrestadoSeguradoEspecial20Anos;
            InssServicoPrestadoSeguradoEspecial25Anos = inssServicoPrestadoSeguradoEspecial25Anos;
            AliquotaServicoPrestadoSeguradoEspecial25Anos = aliquotaServicoPrestadoSeguradoEspecial25Anos;
            ValorAdicionalServicoPrestadoSeguradoEspecial25Anos = valorAdicionalServicoPrestadoSeguradoEspecial25Anos;
            ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorPrincipalNaoRetidoProcessoAdministrativoJudicial;
            ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valorAdicionalNaoRetidoProcessoAdministrativoJudicial;
            ClassificacaoServicoMedianteCessaoMaoObraEmpreitada = classificacaoServicoMedianteCessaoMaoObraEmpreitada;
            CodigoAjusteFiscal = codigoAjusteFiscal;
            // Stored as received. When the call comes from Build, the sequence has already passed
            // through the Nct getter and is empty for an entry.
            _nct = nct;
            // Ovt, Ftc and Prg are stored without any direction or cancellation filter, unlike
            // Nct.
            Ovt = ovt;
            Ftc = ftc;
            Prg = prg;
        }

        /// <summary>
        /// Fixed record identifier. ObterLinha writes it without a width call, so these three
        /// characters open every line.
        /// </summary>
        public string Tipo
        {
            get { return "CTC"; }
        }

        public string Estabelecimento { get; protected set; }

        public string Operacao
        {
            get { return _saida ? "S" : "E"; }
        }

        /// <summary>
        /// Derived from _modelo by HelperEspecies. SituacaoDocumento and ChaveEletronica both test
        /// its result, so ComModelo changes those two fields as well.
        /// </summary>
        public string Especie
        {
            get { return HelperEspecies.ObterEspecie(_modelo); }
        }

        /// <summary>
        /// The AIDF is sent only for exits; an entry always leaves it empty. It is not blanked when
        /// the document is cancelled.
        /// </summary>
        public string Aidf
        {
            get
            {
                return _saida
                    ? _aidf
                    : string.Empty;
            }
        }

        public string Serie { get; protected set; }

        public string Subserie { get; protected set; }

        public string Numero { get; protected set; }

        public string Formulario { get; protected set; }

        public DateTime DataEmissao { get; protected set; }

        /// <summary>
        /// Blank for an exit whose Especie matches CA, CTA, CTAC, CTFC or CTRC through
        /// HelperBool.In. In every other case, such as any entry or an exit of species CTE, the
        /// enum's integer value is written, cancelled or not.
        /// </summary>
        public string SituacaoDocumento
        {
            get
            {
                return HelperBool.In(Especie, "CA", "CTA", "CTAC", "CTFC", "CTRC") && _saida
                    ? string.Empty
                    : ((int)_situacao).ToString();
            }
        }

        public DateTime DataEntradaPrestacao
        {
            get { return _dataEntradaPrestacao; }
        }

        /// <summary>
        /// Blank when cancelled; otherwise the freight modality is mapped by
        /// HelperFrete.ObterFreteCtc.
        /// </summary>
        public string Frete
        {
            get { return !_cancelado ? HelperFrete.ObterFreteCtc(_modalidadeFrete) : string.Empty; }
        }

        /// <summary>
        /// Sent in both directions but blank when cancelled. A code of 0 is written as "0", not
        /// left blank.
        /// </summary>
        public string RemetentePrestador
        {
            get { return !_cancelado ? _remetentePrestador.ToString() : string.Empty; }
        }

        /// <summary>
        /// Exit only. Unlike most exit fields, it is not blanked when the document is cancelled.
        /// </summary>
        public string Destinatario
        {
            get { return _saida ? _destinatario.ToString() : string.Empty; }
        }

        /// <summary>
        /// Always written, whatever the direction or situation.
        /// </summary>
        public string Cfop
        {
            get { return _cfop.ToString(); }
        }

        /// <summary>
        /// This getter and the five ICMS amounts after it share one rule: two-decimal text unless
        /// cancelled, in which case the result is empty.
        /// </summary>
        public string ValorTotal
        {
            get { return !_cancelado ? Formatos.DecimalToString(_valorTotal, 2) : string.Empty; }
        }

        public string BaseCalculoIcms
        {
            get { return !_cancelado ? Formatos.DecimalToString(_baseCalculoIcms, 2) : string.Empty; }
        }

        public string Aliquota
        {
            get { return !_cancelado ? Formatos.DecimalToString(_aliquota, 2) : string.Empty; }
        }

        public string Icms
        {
            get { return !_cancelado ? Formatos.DecimalToString(_icms, 2) : string.Empty; }
        }

        public string Isentas
        {
            get { return !_cancelado ? Formatos.DecimalToString(_isentas, 2) : string.Empty; }
        }

        public string Outras
        {
            get { return !_cancelado ? Formatos.DecimalToString(_outras, 2) : string.Empty; }
        }

        /// <summary>
        /// Collection and delivery places are sent for both directions and blanked only when
        /// cancelled.
        /// </summary>
        public string UfColeta
        {
            get { return !_cancelado ? _ufColeta : string.Empty; }
        }

        public string MunicipioColeta
        {
            get { return !_cancelado ? _municipioColeta : string.Empty; }
        }

        public string UfEntrega
        {
            get { return !_cancelado ? _ufEntrega : string.Empty; }
        }

        public string MunicipioEntrega
        {
            get { return !_cancelado ? _municipioEntrega : string.Empty; }
        }

        /// <summary>
        /// This getter and every one down to NumeroRmd require an exit that is not cancelled. An
        /// entry or a cancelled exit leaves all of them empty.
        /// </summary>
        public string Distancia
        {
            get { return _saida && !_cancelado ? Formatos.DecimalToString(_distancia, 2) : string.Empty; }
        }

        public string QuantidadeMercadorias
        {
            get { return _saida && !_cancelado ? Formatos.DecimalToString(_quantidadeMercadorias, 2) : string.Empty; }
        }

        /// <summary>
        /// The stored unit is translated by HelperTiposUnidadeMedida.ObterUnidadeMedidaCtc rather
        /// than written as stored.
        /// </summary>
        public string UnidadeMedida
        {
            get { return _saida && !_cancelado ? HelperTiposUnidadeMedida.ObterUnidadeMedidaCtc(_unidadeMedida) : string.Empty; }
        }

        /// <summary>
        /// Constant "0" for live exits; no stored value feeds it.
        /// </summary>
        public string FreteCalculado
        {
            get { return _saida && !_cancelado ? "0" : string.Empty; }
        }

        public string PlacaVeiculo
        {
            get { return _saida && !_cancelado ? _placaVeiculo : string.Empty; }
        }

        public string UfPlacaVeiculo
        {
            get { return _saida && !_cancelado ? _ufPlacaVeiculo : string.Empty; }
        }

        public string AidfRmd
        {
            get { return _saida && !_cancelado ? _aidfRmd : string.Empty; }
        }

        public string SerieRmd
        {
            get { return _saida && !_cancelado ? _serieRmd : string.Empty; }
        }

        public string SubserieRmd
        {
            get { return _saida && !_cancelado ? _subserieRmd : string.Empty; }
        }

        public string NumeroRmd
        {
            get { return _saida && !_cancelado ? _numeroRmd : string.Empty; }
        }

        /// <summary>
        /// Entry only, and substitution takes priority. For example, ST rate 18 with differential
        /// base 500 yields "2", ST rate 0 with base 500 yields "1", and both zero yields "0". Zero
        /// or negative values count as absent because only &gt; 0 is tested. Cancellation is not
        /// checked.
        /// </summary>
        public string IcmsRecolher
        {
            get
            {
                if (!_saida)
                {
                    if (_aliquotaSubstituicaoTributaria > 0) return "2"; //Substituicao
                    if (_baseCalculoDiferencialAliquotasEntrada > 0) return "1"; //Diferencial de aliquota
                    return "0"; //Sem calculo do ICMS no frete
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Entry-only values from here through AliquotaInternaEntrada, together with the
        /// substitution block further down, ignore the cancelled state and are still written for a
        /// cancelled entry.
        /// </summary>
        public string BaseCalculoDiferencialAliquotasEntrada
        {
            get { return !_saida ? Formatos.DecimalToString(_baseCalculoDiferencialAliquotasEntrada, 2) : string.Empty; }
        }

        public string AliquotaOrigemEntrada
        {
            get { return !_saida ? Formatos.DecimalToString(_aliquotaOrigemEntrada, 2) : string.Empty; }
        }

        public string AliquotaInternaEntrada
        {
            get { return !_saida ? Formatos.DecimalToString(_aliquotaInternaEntrada, 2) : string.Empty; }
        }

        /// <summary>
        /// Revenue and withholding values from here to IrpjRetidoFonte follow the
        /// exit-and-not-cancelled rule, so an entry always leaves them blank.
        /// </summary>
        public string ReceitaTributavelCofins
        {
            get { return _saida && !_cancelado ? Formatos.DecimalToString(_receitaTributavelCofins, 2) : string.Empty; }
        }

        public string ReceitaTributavelPis
        {
            get { return _saida && !_cancelado ? Formatos.DecimalToString(_receitaTributavelPis, 2) : string.Empty; }
        }

        public string ReceitaTributavelCsl1
        {
            get { return _saida && !_cancelado ? Formatos.DecimalToString(_receitaTributavelCsl1, 2) : string.Empty; }
        }

        public string ReceitaTributavelCsl2
        {
            get { return _saida && !_cancelado ? Formatos.DecimalToString(_receitaTributavelCsl2, 2) : string.Empty; }
        }

        public string ReceitaTributavelIrpj1
        {
            get { return _saida && !_cancelado ? Formatos.DecimalToString(_receitaTributavelIrpj1, 2) : string.Empty; }
        }

        public string ReceitaTributavelIrpj2
        {
            get { return _saida && !_cancelado ? Formatos.DecimalToString(_receitaTributavelIrpj2, 2) : string.Empty; }
        }

        public string ReceitaTributavelIrpj3
        {
            get { return _saida && !_cancelado ? Formatos.DecimalToString(_receitaTributavelIrpj3, 2) : string.Empty; }
        }

        public string ReceitaTributavelIrpj4
        {
            get { return _saida && !_cancelado ? Formatos.DecimalToString(_receitaTributavelIrpj4, 2) : string.Empty; }
        }

        public string CofinsRetidoFonte
        {
            get { return _saida && !_cancelado ? Formatos.DecimalToString(_cofinsRetidoFonte, 2) : string.Empty; }
        }

        public string PisRetidoFonte
        {
            get { return _saida && !_cancelado ? Formatos.DecimalToString(_pisRetidoFonte, 2) : string.Empty; }
        }

        public string CslRetidoFonte
        {
            get { return _saida && !_cancelado ? Formatos.DecimalToString(_cslRetidoFonte, 2) : string.Empty; }
        }

        public string IrpjRetidoFonte
        {
            get { return _saida && !_cancelado ? Formatos.DecimalToString(_irpjRetidoFonte, 2) : string.Empty; }
        }

        /// <summary>
        /// Blank when cancelled. ObterLinha formats it with width 0, unlike every other text field.
        /// </summary>
        public string Observacao
        {
            get { return !_cancelado ? _observacao : string.Empty; }
        }

        public string Fatura
        {
            get { return !_cancelado ? _fatura.RetornarDescricao() : string.Empty; }
        }

        /// <summary>
        /// Written only when the document is not cancelled and not Simples Nacional, formatted with
        /// ToStringLeftZero(2). Csosn covers the Simples Nacional case, so a live document carries
        /// at most one of the two codes.
        /// </summary>
        public string Cstb
        {
            get { return !_cancelado && !_simplesNacional ? _cstb.ToStringLeftZero(2) : string.Empty; }
        }

        /// <summary>
        /// Sent only when Especie equals "CTE" under an ordinal, case-sensitive comparison. For any
        /// other species the key is dropped even if ComChaveEletronica supplied one.
        /// </summary>
        public string ChaveEletronica
        {
            get { return Especie.Equals("CTE") ? _chaveEletronica : string.Empty; }
        }

        /// <summary>
        /// A code of 0 leaves the field blank; any other value, negative included, is written as
        /// its number. Neither direction nor cancellation is checked.
        /// </summary>
        public string CodigoInformacaoComplementar
        {
            get { return _codigoInformacaoComplementar != 0 ? _codigoInformacaoComplementar.ToString() : string.Empty; }
        }

        /// <summary>
        /// Both PIS and COFINS CSTs depend on _gerarPisCofins, so the regime and the cancelled
        /// state decide whether they appear.
        /// </summary>
        public string CstPis
        {
            get { return !_gerarPisCofins ? string.Empty : _cstPis.ToStringLeftZero(2); }
        }

        public string CstCofins
        {
            get { return !_gerarPisCofins ? string.Empty : _cstCofins.ToStringLeftZero(2); }
        }

        /// <summary>
        /// Entry only, and only for a positive code. BaseCalculoCofinsPisNaoCumulativos uses the
        /// same test, so the credit CST and its base appear or vanish together. Neither checks
        /// cancellation.
        /// </summary>
        public string CstCreditoCofinsPis
        {
            get { return !_saida && _cstCreditoCofinsPis > 0 ? _cstCreditoCofinsPis.ToStringLeftZero(2) : string.Empty; }
        }

        /// <summary>
        /// Constant "9" for entries that are not cancelled; blank otherwise.
        /// </summary>
        public string NaturezaFrete
        {
            get { return !_saida && !_cancelado ? "9" : string.Empty; }
        }

        /// <summary>
        /// Constant "14" for every entry, including cancelled ones and entries whose credit CST is
        /// blank.
        /// </summary>
        public string NaturezaCredito
        {
            get { return !_saida ? "14" : string.Empty; }
        }

        public string BaseCalculoCofinsPisNaoCumulativos
        {
            get { return !_saida && _cstCreditoCofinsPis > 0 ? Formatos.DecimalToString(_baseCalculoCofinsPisNaoCumulativos, 2) : string.Empty; }
        }

        public string CodigoContabil { get; protected set; }

        /// <summary>
        /// Exit only. HelperNaturezaReceita resolves the code from both the nature number and the
        /// matching CST, so _cstCofins changes this output even when CstCofins itself is blanked by
        /// _gerarPisCofins.
        /// </summary>
        public string NaturezaReceitaCofins
        {
            get { return _saida ? HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaReceitaCofins, _cstCofins) : string.Empty; }
        }

        public string NaturezaReceitaPis
        {
            get { return _saida ? HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaReceitaPis, _cstPis) : string.Empty; }
        }

        /// <summary>
        /// Exit only, and 0 means no party; the same rule applies to Redespachante.
        /// </summary>
        public string Consignatario
        {
            get { return _saida && _consignatario != 0 ? _consignatario.ToString() : string.Empty; }
        }

        public string Redespachante
        {
            get { return _saida && _redespachante != 0 ? _redespachante.ToString() : string.Empty; }
        }

        /// <summary>
        /// Constant "0" on exits, blank on entries.
        /// </summary>
        public string IndicadorFreteOperacaoRedespacho
        {
            get { return _saida ? "0" : string.Empty; }
        }

        public string CodigoIndicadorContribuicaoPrevidenciaria { get; protected set; }

        /// <summary>
        /// Only for Simples Nacional, formatted with ToStringLeftZero(3). Unlike Cstb, it stays
        /// filled when the document is cancelled.
        /// </summary>
        public string Csosn
        {
            get { return !_simplesNacional ? string.Empty : _csosn.ToStringLeftZero(3); }
        }

        /// <summary>
        /// Does not look at direction. An entry with base 200 still yields "S", while a base of 0
        /// or below yields "N".
        /// </summary>
        public string InformaDiferencialAliquotasSaidas
        {
            get { return _baseCalculoDiferencialAliquotasSaidas <= 0 ? "N" : "S"; }
        }

        /// <summary>
        /// The four exit differential fields are written for every exit, cancelled or not, and
        /// blank for entries. An exit with a zero base still emits formatted zeros while the flag
        /// above reads "N".
        /// </summary>
        public string BaseCalculoDiferencialAliquotasSaidas
        {
            get { return !_saida ? string.Empty : Formatos.DecimalToString(_baseCalculoDiferencialAliquotasSaidas, 2); }
        }

        public string AliquotaFecopDiferencialAliquotasSaidas
        {
            get { return !_saida ? string.Empty : Formatos.DecimalToString(_aliquotaFecopDiferencialAliquotasSaidas, 2); }
        }

        public string AliquotaOrigemDiferencialAliquotasSaidas
        {
            get { return !_saida ? string.Empty : Formatos.DecimalToString(_aliquotaOrigemDiferencialAliquotasSaidas, 2); }
        }

        public string AliquotaDestinoDiferencialAliquotasSaidas
        {
            get { return !_saida ? string.Empty : Formatos.DecimalToString(_aliquotaDestinoDiferencialAliquotasSaidas, 2); }
        }

        /// <summary>
        /// Entry only, and written even when cancelled.
        /// </summary>
        public string AliquotaCredito
        {
            get { return !_saida ? Formatos.DecimalToString(_aliquotaCredito, 2) : string.Empty; }
        }

        /// <summary>
        /// -1 means no substitution type. Any other value, including the default 0, is handed to
        /// HelperTributacoes.ObterTipoSubstituicao.
        /// </summary>
        public string TipoSubstituicao
        {
            get { return _modalidadeBaseCalculoSt != -1 ? HelperTributacoes.ObterTipoSubstituicao(_modalidadeBaseCalculoSt) : string.Empty; }
        }

        /// <summary>
        /// This and the next five substitution values are entry only and ignore the cancelled
        /// state.
        /// </summary>
        public string CustoAquisicaoSubstituicaoTributaria
        {
            get { return !_saida ? Formatos.DecimalToString(_custoAquisicaoSubstituicaoTributaria, 2) : string.Empty; }
        }

        public string PercentualAgregacaoSubstituicao
        {
            get { return !_saida ? Formatos.DecimalToString(_percentualAgregacaoSubstituicao, 2) : string.Empty; }
        }

        public string BaseCalculoSubstituicaoTributaria
        {
            get { return !_saida ? Formatos.DecimalToString(_baseCalculoSubstituicaoTributaria, 2) : string.Empty; }
        }

        public string AliquotaSubstituicaoTributaria
        {
            get { return !_saida ? Formatos.DecimalToString(_aliquotaSubstituicaoTributaria, 2) : string.Empty; }
        }

        public string CreditoOrigem
        {
            get { return !_saida ? Formatos.DecimalToString(_creditoOrigem, 2) : string.Empty; }
        }

        public string SubstituicaoJaRecolhido
        {
            get { return !_saida ? Formatos.DecimalToString(_substituicaoJaRecolhido, 2) : string.Empty; }
        }

        /// <summary>
        /// INSS values stay decimal and are written with FormatarNumerico(2) for every document,
        /// with no direction or cancellation filter.
        /// </summary>
        public decimal InssRetidoFonte { get; protected set; }

        public decimal BaseCalculoInss { get; protected set; }

        public decimal AliquotaInss { get; protected set; }

        public decimal InssRetido { get; protected set; }

        public decimal InssRetidoSubcontratados { get; protected set; }

        public decimal InssServicoPrestadoSeguradoEspecial15Anos { get; protected set; }

        public decimal AliquotaServicoPrestadoSeguradoEspecial15Anos { get; protected set; }

        public decimal ValorAdicionalServicoPrestadoSeguradoEspecial15Anos { get; protected set; }

        public decimal InssServicoPrestadoSeguradoEspecial20Anos { get; protected set; }

        public decimal AliquotaServicoPrestadoSeguradoEspecial20Anos { get; protected set; }

        public decimal ValorAdicionalServicoPrestadoSeguradoEspecial20Anos { get; protected set; }

        public decimal InssServicoPrestadoSeguradoEspecial25Anos { get; protected set; }

        public decimal AliquotaServicoPrestadoSeguradoEspecial25Anos { get; protected set; }

        public decimal ValorAdicionalServicoPrestadoSeguradoEspecial25Anos { get; protected set; }

        /// <summary>
        /// Computed on each read and never stored, so Build does not pass it. For example, 12.50 +
        /// 3.00 + 0 gives 15.50.
        /// </summary>
        public decimal ValorAdicionalInss
        {
            get
            {
                return ValorAdicionalServicoPrestadoSeguradoEspecial15Anos +
                       ValorAdicionalServicoPrestadoSeguradoEspecial20Anos +
                       ValorAdicionalServicoPrestadoSeguradoEspecial25Anos;
            }
        }

        public decimal ValorPrincipalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }

        public decimal ValorAdicionalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }

        /// <summary>
        /// Always "0". Cno is always blank, which matches the layout rule that the CNO is informed
        /// only when this flag is 1.
        /// </summary>
        public string PrestadorServicosObraConstrucaoCivil
        {
            get
            {
                return "0";
            }
        }

        public string Cno
        {
            get { return string.Empty; }
        }

        public string ClassificacaoServicoMedianteCessaoMaoObraEmpreitada { get; protected set; }

        public string CodigoAjusteFiscal { get; protected set; }

        /// <summary>
        /// Blank outside Simples Nacional. Under it, "S" is written when the substitution rate is
        /// above zero and "N" otherwise, cancelled or not.
        /// </summary>
        public string SubstituicaoIcms
        {
            get { return _simplesNacional ? _aliquotaSubstituicaoTributaria > 0 ? "S" : "N" : string.Empty; }
        }

        /// <summary>
        /// An entry always exposes an empty sequence, whatever was stored.
        /// </summary>
        public IEnumerable<Nct> Nct
        {
            get { return _saida ? _nct : Enumerable.Empty<Nct>(); }
        }

        public IEnumerable<Ovt> Ovt { get; protected set; }

        public Ftc Ftc { get; protected set; }

        public IEnumerable<Prg> Prg { get; protected set; }

        /// <summary>
        /// Builds the whole record by concatenating the getters in a fixed order, each passed
        /// through a formatting extension with its field width. Every later field's position
        /// depends on the widths before it, so inserting, removing or resizing one field shifts the
        /// rest of the line.
        /// </summary>
        public string ObterLinha()
        {
            // Text fields use FormatarAlfanumerico with a width, the two dates use FormatarData,
            // and the INSS decimals use FormatarNumerico(2) on the raw values rather than on
            // getter text.
            return
                //TIPO
                Tipo +
                Estabelecimento.FormatarAlfanumerico(4) +
                Operacao.FormatarAlfanumerico(1) +
                Especie.FormatarAlfanumerico(5) +
                //AIDF
                Aidf.FormatarAlfanumerico(25) +
                //SERIE
                Serie.FormatarAlfanumerico(3) +
                //SUBSERIE
                Subserie.FormatarAlfanumerico(3) +
                //NUMERO
                Numero.FormatarAlfanumerico(9) +
                //FORMULARIO
                Formulario.FormatarAlfanumerico(6) +
                //DATA EMISSAO
                DataEmissao.FormatarData() +
                //CANCELADA
                SituacaoDocumento.FormatarAlfanumerico(1) +
                //DATA ENTRADA PRESTACAO
                DataEntradaPrestacao.FormatarData() +
                //FRETE
                Frete.FormatarAlfanumerico(1) +
                //REMETENTE PRESTADOR
                RemetentePrestador.FormatarAlfanumerico(9) +
                //DESTINATARIO
                Destinatario.FormatarAlfanumerico(9) +
                //CFOP
                Cfop.FormatarAlfanumerico(4) +
                //VALOR TOTAL
                ValorTotal.FormatarAlfanumerico(15) +
                //BASE DE CALCULO ICMS
                BaseCalculoIcms.FormatarAlfanumerico(15) +
                //ALIQUOTA
                Aliquota.FormatarAlfanumerico(5) +
                //ICMS
                Icms.FormatarAlfanumerico(15) +
                //ISENTAS
                Isentas.FormatarAlfanumerico(15) +
                //OUTRAS
                Outras.FormatarAlfanumerico(15) +
                //UF COLETA
                UfColeta.FormatarAlfanumerico(2) +
                //MUNICIPIO COLETA
                MunicipioColeta.FormatarAlfanumerico(5) +
                //UF ENTREGA
                UfEntrega.FormatarAlfanumerico(2) +
                //MUNICIPIO ENTREGA
                MunicipioEntrega.FormatarAlfanumerico(5) +
                //DISTANCIA
                Distancia.FormatarAlfanumerico(9) +
                //QUANTIDADE MERCADORIAS
                QuantidadeMercadorias.FormatarAlfanumerico(10) +
                //UNIDADE MEDIDA
                UnidadeMedida.FormatarAlfanumerico(1) +
                //FRETE CALCULADO
                FreteCalculado.FormatarAlfanumerico(1) +
                //PLACA VEICULO
                PlacaVeiculo.FormatarAlfanumerico(7) +
                //UF PLACA VEICULO
                UfPlacaVeiculo.FormatarAlfanumerico(2) +
                //AIDF RMD
                AidfRmd.FormatarAlfanumerico(25) +
                //SERIE RMD
                SerieRmd.FormatarAlfanumerico(3) +
                //SUBSERIE RMD
                SubserieRmd.FormatarAlfanumerico(3) +
                //NUMERO RMD
                NumeroRmd.FormatarAlfanumerico(6) +
                //ICMS A RECOLHER
                IcmsRecolher.FormatarAlfanumerico(1) +
                //BASE CALCULO DIFERENCIAL ALIQUOTAS DE ENTRADA
                BaseCalculoDiferencialAliquotasEntrada.FormatarAlfanumerico(15) +
                //ALIQUOTA ORIGEM ENTRADA
                AliquotaOrigemEntrada.FormatarAlfanumerico(5) +
                //ALIQUOTA INTERNA ENTRADA
                AliquotaInternaEntrada.FormatarAlfanumerico(5) +
                //RECEITA TRIBAVELCOFINS
                ReceitaTributavelCofins.FormatarAlfanumerico(15) +
                //RECEITA TRIBAVEL PIS
                ReceitaTributavelPis.FormatarAlfanumerico(15) +
                //RECEITA TRIBAVEL CSL1
                ReceitaTributavelCsl1.FormatarAlfanumerico(15) +
                //RECEITA TRIBAVEL CSL2
                ReceitaTributavelCsl2.FormatarAlfanumerico(15) +
                //RECEITA TRIBAVEL IRPJ1
                ReceitaTributavelIrpj1.FormatarAlfanumerico(15) +
                //RECEITA TRIBAVEL IRPJ2
                ReceitaTributavelIrpj2.FormatarAlfanumerico(15) +
                //RECEITA TRIBAVEL IRPJ3
                ReceitaTributavelIrpj3.FormatarAlfanumerico(15) +
                //RECEITA TRIBAVEL IRPJ4
                ReceitaTributavelIrpj4.FormatarAlfanumerico(15) +
                //CONFINS RETIDO FONTE
                CofinsRetidoFonte.FormatarAlfanumerico(15) +
                //PIS RETIDO FONTE
                PisRetidoFonte.FormatarAlfanumerico(15) +
                //CSL RETIDO FONTE
                CslRetidoFonte.FormatarAlfanumerico(15) +
                //IRPJ RETIDO FONTE
                IrpjRetidoFonte.FormatarAlfanumerico(15) +
                //OBSERVACAO
                Observacao.FormatarAlfanumerico(0) +
                //FATURA
                Fatura.FormatarAlfanumerico(1) +
                // CST-B, INFORMA-SE APENAS QUANDO A IDENTIFICAÇÃO DA EMPRESA FOR NÃO SIMPLIFICADO
                Cstb.FormatarAlfanumerico(2) +
                // CHAVE DA CTRC ELETRÔNICO (CTE)
                ChaveEletronica.FormatarAlfanumerico(44) +
                // CÓDIGO DA INFORMAÇÃO COMPLEMENTAR DE INTERESSE DA ANTT (CONFORME NORMATIVO ANTT 27/2008)
                CodigoInformacaoComplementar.FormatarAlfanumerico(6) +
                //CST PIS
                CstPis.FormatarAlfanumerico(2) +
                //CST COFINS
                CstCofins.FormatarAlfanumerico(2) +
                //CST CREDITO COFINS  PIS
                CstCreditoCofinsPis.FormatarAlfanumerico(2) +
                //NATUREZA FRETE
                NaturezaFrete.FormatarAlfanumerico(1) +
                // 102 - NATUREZA DO CRÉDITO, CASO CONTENHA VALOR NO ARQUIVO FORTES INFORMAR 14 (CUSTO DE AQUISIÇÃO DE INSTALAÇÕES E MÁQUINAS PARA ARRENDAMENTO MERCANTIL)
                NaturezaCredito.FormatarAlfanumerico(2) +
                //BASE DE CALCULO COFINS PIS NÃO CUMULATIVOS
                BaseCalculoCofinsPisNaoCumulativos.FormatarAlfanumerico(15) +
                //CODIGO CONTABIL
                CodigoContabil.FormatarAlfanumerico(15) +
                //NATUREZA RECEITA COFINS
                NaturezaReceitaCofins.FormatarAlfanumerico(3) +
                //NATUREZA RECEITA PIS
                NaturezaReceitaPis.FormatarAlfanumerico(3) +
                //CONSIGNATARIO
                Consignatario.FormatarAlfanumerico(9) +
                //REDESPACHANTE
                Redespachante.FormatarAlfanumerico(9) +
                //INDICADOR FRETE TRANSPORTADO A RESPONSABILIDADE POR CONTA DE NÃO CONTRIBUINTE
                IndicadorFreteOperacaoRedespacho.FormatarAlfanumerico(1) +
                //CODIGO INDICADOR DA CONTRIBUICAO PREVIDENCIARIA
                CodigoIndicadorContribuicaoPrevidenciaria.FormatarAlfanumerico(8) +
                // CSOSN-B, INFORMA-SE APENAS QUANDO A IDENTIFICAÇÃO DA EMPRESA FOR SIMPLIFICADO
                Csosn.FormatarAlfanumerico(3) +
                // ATRIBUIÇÃO PARA INFORMAR OU NÃO O DIFERENCIAL DE ALÍQUOTAS
                InformaDiferencialAliquotasSaidas.FormatarAlfanumerico(1) +
                //BASE DIFERENCIAL DE ALÍQUOTAS DE SAÍDA
                BaseCalculoDiferencialAliquotasSaidas.FormatarAlfanumerico(15) +
                //ALÍQUOTA FECOP DIFERENCIAL ALÍQUOTAS DE SAÍDA
                AliquotaFecopDiferencialAliquotasSaidas.FormatarAlfanumerico(5) +
                //ALÍQUOTA ORIGEM  DIFERENCIAL ALÍQUOTAS DE SAÍDA
                AliquotaOrigemDiferencialAliquotasSaidas.FormatarAlfanumerico(5) +
                //ALÍQUOTA DESTINO  DIFERENCIAL ALÍQUOTAS DE SAÍDA
                AliquotaDestinoDiferencialAliquotasSaidas.FormatarAlfanumerico(5) +
                //ALÍQUOTA CRÉDITO
                AliquotaCredito.FormatarAlfanumerico(5) +
                // 200 - TIPO DE SUBSTITUIÇÃO (SUBSTITUIÇÃO - 0 PÓS, 1 SIMPLES) - OPERAÇÕES INTERESTADUAIS
                TipoSubstituicao.FormatarAlfanumerico(1) +
                //201 - CUSTO DE AQUISIÇÃO INTEGRAL DOS PRODUTOS OU SERVIÇOS TRIBUTADOS POR SUBSTITUIÇÃO TRIBUTÁRIA
                CustoAquisicaoSubstituicaoTributaria.FormatarAlfanumerico(15) +
                //202 - PERCENTUAL DE AGREGAÇÃO
                PercentualAgregacaoSubstituicao.FormatarAlfanumerico(5) +
                //203 - MARGEM DE AGREGAÇÃO
                BaseCalculoSubstituicaoTributaria.FormatarAlfanumerico(15) +
                //204 - ALÍQUOTA DESTINATÁRIO
                AliquotaSubstituicaoTributaria.FormatarAlfanumerico(5) +
                //205 - CRÉDITO DE ORIGEM - OPERAÇÕES INTERESTADUAIS
                CreditoOrigem.FormatarAlfanumerico(15) +
                //206 - SUBSTITUIÇÃO JÁ RECOLHIDO - OPERAÇÕES INTERESTADUAIS
                SubstituicaoJaRecolhido.FormatarAlfanumerico(15) +
                //207 - INSS RETIDO DO CONTRIBUINTE INDIVIDUAL
                InssRetidoFonte.FormatarNumerico(2) +
                //208 - BASE DE CÁLCULO INSS RETIDO FONTE (PESSOA FÍSICA)
                BaseCalculoInss.FormatarNumerico(2) +
                //209 - ALÍQUOTA UTILIZADA (PESSOA FÍSICA)
                AliquotaInss.FormatarNumerico(2) +
                //210 - INSS RETIDO DO CONTRIBUINTE INDIVIDUAL
                InssRetido.FormatarNumerico(2) +
                //211 - INSS DESTACADO DE SUBCONTRATADOS DO PRESTADOR DE SERVIÇOS
                InssRetidoSubcontratados.FormatarNumerico(2) +
                //212 - INSS (SERVIÇO PRESTADO POR SEGURADO ESPECIAL (PESSOA FÍSICA) SEM DIREITO A RENÚNCIA FISCAL GOZADA POR ÓRGÃO PÚBLICO - SEGURADO ESPECIAL DE MENOR DE 15 ANOS)
                InssServicoPrestadoSeguradoEspecial15Anos.FormatarNumerico(2) +
                //213 - ALÍQUOTA DO INSS (SERVIÇO PRESTADO POR SEGURADO ESPECIAL (PESSOA FÍSICA) SEM DIREITO A RENÚNCIA FISCAL GOZADA POR ÓRGÃO PÚBLICO - SEGURADO ESPECIAL DE MENOR DE 15 ANOS)
                AliquotaServicoPrestadoSeguradoEspecial15Anos.FormatarNumerico(2) +
                //214 - ADICIONAL DE 26,8% (SEGURADO ESPECIAL)
                ValorAdicionalServicoPrestadoSeguradoEspecial15Anos.FormatarNumerico(2) +
                //215 - INSS (SERVIÇO PRESTADO POR SEGURADO ESPECIAL (PESSOA FÍSICA) SEM DIREITO A RENÚNCIA FISCAL GOZADA POR ÓRGÃO PÚBLICO - SEGURADO ESPECIAL DE MAIOR DE 16 ANOS E MENOR DE 19 ANOS)
                InssServicoPrestadoSeguradoEspecial20Anos.FormatarNumerico(2) +
                //216 - ALÍQUOTA DO INSS (SERVIÇO PRESTADO POR SEGURADO ESPECIAL (PESSOA FÍSICA) SEM DIREITO A RENÚNCIA FISCAL GOZADA POR ÓRGÃO PÚBLICO - SEGURADO ESPECIAL DE MAIOR DE 16 ANOS E MENOR DE 19 ANOS)
                AliquotaServicoPrestadoSeguradoEspecial20Anos.FormatarNumerico(2) +
                //217 - ADICIONAL DE 26,8% (SEGURADO ESPECIAL)
                ValorAdicionalServicoPrestadoSeguradoEspecial20Anos.FormatarNumerico(2) +
                //218 - INSS (SERVIÇO PRESTADO POR SEGURADO ESPECIAL (PESSOA FÍSICA) SEM DIREITO A RENÚNCIA FISCAL GOZADA POR ÓRGÃO PÚBLICO - SEGURADO ESPECIAL DE MAIOR DE 20 ANOS E MENOR DE 24 ANOS)
                InssServicoPrestadoSeguradoEspecial25Anos.FormatarNumerico(2) +
                //219 - ALÍQUOTA DO INSS (SERVIÇO PRESTADO POR SEGURADO ESPECIAL (PESSOA FÍSICA) SEM DIREITO A RENÚNCIA FISCAL GOZADA POR ÓRGÃO PÚBLICO - SEGURADO ESPECIAL DE MAIOR DE 20 ANOS E MENOR DE 24 ANOS)
                AliquotaServicoPrestadoSeguradoEspecial25Anos.FormatarNumerico(2) +
                //220 - ADICIONAL DE 26,8% (SEGURADO ESPECIAL)
                ValorAdicionalServicoPrestadoSeguradoEspecial25Anos.FormatarNumerico(2) +
                //221 - TOTAL DO ADICIONAL
                ValorAdicionalInss.FormatarNumerico(2) +
                //222 - VALOR PRINCIPAL NÃO RETIDO POR CONTA DE PROCESSO ADMINISTRATIVO/JUDICIAL
                ValorPrincipalNaoRetidoProcessoAdministrativoJudicial.FormatarNumerico(2) +
                //223 - VALOR ADICIONAL NÃO RETIDO POR CONTA DE PROCESSO ADMINISTRATIVO/JUDICIAL
                ValorAdicionalNaoRetidoProcessoAdministrativoJudicial.FormatarNumerico(2) +
                //224 - PRESTADOR DE SERVIÇOS OBRA CONSTRUÇÃO CIVIL (OUTROS VALORES - TAG OUTVALOR) = 0 (NÃO É OBRA), 1 (É OBRA)
                PrestadorServicosObraConstrucaoCivil.FormatarAlfanumerico(1) +
                //225 - CNO, INFORME APENAS SE O TAG PRESTOBRAEMP = 1
                Cno.FormatarAlfanumerico(20) +
                //226 - CLASSIFICAÇÃO DO SERVIÇO = '99999.00.00' (SEM CEI) NO CASO DE EMPRESA OU PESSOA FÍSICA; E 99999.11.11 (PESSOA FÍSICA)
                ClassificacaoServicoMedianteCessaoMaoObraEmpreitada.FormatarAlfanumerico(9) +
                //227 - CODIGO AJUSTE FISCAL
                CodigoAjusteFiscal.FormatarAlfanumerico(8) +
                //228 - // INDICADOR SE HÁ OU NÃO SUBSTITUIÇÃO TRIBUTÁRIA
                SubstituicaoIcms.FormatarAlfanumerico(1);

        }

        //Builder
        #region Build

        public Ctc Build()
        {
            // Copies the current state into a new instance, passing arguments in the constructor's
            // order. Nct is read through its getter, so the copy gets an empty sequence whenever
            // _saida is false, while this instance still holds _nct. ValorAdicionalInss is not
            // passed because it is recomputed.
            return new Ctc(_destinatario, _aidf, _dataEntradaPrestacao, _remetentePrestador, _cfop, _valorTotal, _baseCalculoIcms, _aliquota,
                 _icms, _isentas, _outras, _ufColeta, _municipioColeta, _ufEntrega, _municipioEntrega, _distancia, _quantidadeMercadorias, _unidadeMedida,
                 _placaVeiculo, _ufPlacaVeiculo, _aidfRmd, _serieRmd, _subserieRmd, _numeroRmd, _baseCalculoDiferencialAliquotasEntrada, _aliquotaOrigemEntrada, _aliquotaInternaEntrada,
                 _receitaTributavelCofins, _receitaTributavelPis, _receitaTributavelCsl1, _receitaTributavelCsl2, _receitaTributavelIrpj1, _receitaTributavelIrpj2,
                 _receitaTributavelIrpj3, _receitaTributavelIrpj4, _cofinsRetidoFonte, _pisRetidoFonte, _cslRetidoFonte, _irpjRetidoFonte, _observacao, _fatura, _simplesNacional, _cstb,
                 _chaveEletronica, _regimeTributario, _cstPis, _cstCofins, _cstCreditoCofinsPis, _baseCalculoCofinsPisNaoCumulativos, _naturezaReceitaCofins, _naturezaReceitaPis,
                 _consignatario, _redespachante, _csosn, _baseCalculoDiferencialAliquotasSaidas, _aliquotaFecopDiferencialAliquotasSaidas, _aliquotaOrigemDiferencialAliquotasSaidas,
                 _aliquotaDestinoDiferencialAliquotasSaidas, _aliquotaCredito, _modalidadeBaseCalculoSt, _custoAquisicaoSubstituicaoTributaria, _percentualAgregacaoSubstituicao,
                 _baseCalculoSubstituicaoTributaria, _aliquotaSubstituicaoTributaria, _creditoOrigem, _substituicaoJaRecolhido, _saida, _modelo, _situacao, _modalidadeFrete,
                 Estabelecimento, Serie, Subserie, Numero, Formulario, DataEmissao, _codigoInformacaoComplementar,
                 CodigoContabil, CodigoIndicadorContribuicaoPrevidenciaria, InssRetidoFonte, BaseCalculoInss, AliquotaInss, InssRetido, InssRetidoSubcontratados,
                 InssServicoPrestadoSeguradoEspecial15Anos, AliquotaServicoPrestadoSeguradoEspecial15Anos, ValorAdicionalServicoPrestadoSeguradoEspecial15Anos,
                 InssServicoPrestadoSeguradoEspecial20Anos, AliquotaServicoPrestadoSeguradoEspecial20Anos, ValorAdicionalServicoPrestadoSeguradoEspecial20Anos,
                 InssServicoPrestadoSeguradoEspecial25Anos, AliquotaServicoPrestadoSeguradoEspecial25Anos, ValorAdicionalServicoPrestadoSeguradoEspecial25Anos,
                 ValorPrincipalNaoRetidoProcessoAdministrativoJudicial, ValorAdicionalNaoRetidoProcessoAdministrativoJudicial,
                 ClassificacaoServicoMedianteCessaoMaoObraEmpreitada, CodigoAjusteFiscal, Nct, Ovt, Ftc, Prg);
        }

        /// <summary>
        /// Starting point for a chain. Every later Com* call returns a copy holding all values set
        /// so far, so the chain can simply continue on each result.
        /// </summary>
        public static Ctc Criar()
        {
            return new Ctc();
        }

        /// <summary>
        /// Like every Com* method, it changes this instance before building the copy, so both the
        /// receiver and the result see the new value. Reusing one receiver for a second document
        /// carries over everything set on the first.
        /// </summary>
        public Ctc ComEstabelecimento(string estabelecimento)
        {
            Estabelecimento = estabelecimento;

            return Build();
        }

        /// <summary>
        /// Must come before ComNct. The direction at Build time decides whether the Nct list
        /// reaches the copy, and a later ComSaida(false) hands back a copy without it. Direction
        /// also decides which fields ObterLinha fills.
        /// </summary>
        public Ctc ComSaida(bool saida)
        {
            _saida = saida;

            return Build();
        }

        /// <summary>
        /// The model feeds Especie, which in turn controls SituacaoDocumento for exits and whether
        /// ChaveEletronica is written.
        /// </summary>
        public Ctc ComModelo(string modelo)
        {
            _modelo = modelo;

            return Build();
        }

        /// <summary>
        /// Stored for both directions, but written only when the record is an exit.
        /// </summary>
        public Ctc ComAidf(string aidf)
        {
            _aidf = aidf;

            return Build();
        }

        public Ctc ComSerie(string serie)
        {
            Serie = serie;

            return Build();
        }

        public Ctc ComSubserie(string subserie)
        {
            Subserie = subserie;

            return Build();
        }

        public Ctc ComNumero(string numero)
        {
            Numero = numero;

            return Build();
        }

        public Ctc ComFormulario(string formulario)
        {
            Formulario = formulario;

            return Build();
        }

        /// <summary>
        /// The issue date is written for every document, cancelled or not.
        /// </summary>
        public Ctc ComDataEmissao(DateTime dataemissao)
        {
            DataEmissao = dataemissao;

            return Build();
        }

        /// <summary>
        /// Cancelado and CanceladoExtemporaneo switch on _cancelado, which blanks most amounts,
        /// places and exit transport details.
        /// </summary>
        public Ctc ComSituacaoDocumento(SituacaoDocumento situacao)
        {
            _situacao = situacao;

            return Build();
        }

        /// <summary>
        /// Written in both directions, even when cancelled.
        /// </summary>
        public Ctc ComDataEntradaPrestacao(DateTime dataentradaprestacao)
        {
            _dataEntradaPrestacao = dataentradaprestacao;

            return Build();
        }

        public Ctc ComModalidadeFrete(ModalidadeFrete modalidadeFrete)
        {
            _modalidadeFrete = modalidadeFrete;

            return Build();
        }

        /// <summary>
        /// Blank in the line when cancelled; 0 is written as "0".
        /// </summary>
        public Ctc ComRemetentePrestador(int remetenteprestador)
        {
            _remetentePrestador = remetenteprestador;

            return Build();
        }

        /// <summary>
        /// Only exits write the recipient, and they do so even when cancelled.
        /// </summary>
        public Ctc ComDestinatario(int destinatario)
        {
            _destinatario = destinatario;

            return Build();
        }

        /// <summary>
        /// The CFOP is always written as its plain number.
        /// </summary>
        public Ctc ComCfop(int cfop)
        {
            _cfop = cfop;

            return Build();
        }

        /// <summary>
        /// This and the ICMS amount setters below store values that disappear from the line when
        /// the document is cancelled.
        /// </summary>
        public Ctc ComValorTotal(decimal valortotal)
        {
            _valorTotal = valortotal;

            return Build();
        }

        public Ctc ComBaseCalculoIcms(decimal basecalculoicms)
        {
            _baseCalculoIcms = basecalculoicms;

            return Build();
        }

        public Ctc ComAliquota(decimal aliquota)
        {
            _aliquota = aliquota;

            return Build();
        }

        public Ctc ComIcms(decimal icms)
        {
            _icms = icms;

            return Build();
        }

        public Ctc ComIsentas(decimal isentas)
        {
            _isentas = isentas;

            return Build();
        }

        public Ctc ComOutras(decimal outras)
        {
            _outras = outras;

            return Build();
        }

        public Ctc ComUfColeta(string ufcoleta)
        {
            _ufColeta = ufcoleta;

            return Build();
        }

        /// <summary>
        /// The municipality arrives as an integer and is converted with ToString, then passed
        /// through HelperString.CopiarTexto with arguments 2, 5 and true. The resulting text is
        /// what the 5-character field receives.
        /// </summary>
        public Ctc ComMunicipioColeta(int municipio)
        {
            _municipioColeta = HelperString.CopiarTexto(municipio.ToString(), 2, 5, true);
            return Build();
        }

        public Ctc ComUfEntrega(string ufentrega)
        {
            _ufEntrega = ufentrega;

            return Build();
        }

        /// <summary>
        /// Converted the same way as the collection municipality, with the same CopiarTexto
        /// arguments.
        /// </summary>
        public Ctc ComMunicipioEntrega(int municipio)
        {
            _municipioEntrega = HelperString.CopiarTexto(municipio.ToString(), 2, 5, true);

            return Build();
        }

        /// <summary>
        /// Distance and the transport details set below are written only for live exits.
        /// </summary>
        public Ctc ComDistancia(decimal distancia)
        {
            _distancia = distancia;

            return Build();
        }

        public Ctc ComQuantidadeMercadorias(decimal quantidademercadorias)
        {
            _quantidadeMercadorias = quantidademercadorias;

            return Build();
        }

        /// <summary>
        /// Stored raw; the code written to the line is whatever HelperTiposUnidadeMedida maps it
        /// to.
        /// </summary>
        public Ctc ComUnidadeMedida(string unidademedida)
        {
            _unidadeMedida = unidademedida;

            return Build();
        }

        public Ctc ComPlacaVeiculo(string placaveiculo)
        {
            _placaVeiculo = placaveiculo;

            return Build();
        }

        public Ctc ComUfPlacaVeiculo(string ufplacaveiculo)
        {
            _ufPlacaVeiculo = ufplacaveiculo;

            return Build();
        }

        public Ctc ComAidfRmd(string aidfrmd)
        {
            _aidfRmd = aidfrmd;

            return Build();
        }

        public Ctc ComSerieRmd(string seriermd)
        {
            _serieRmd = seriermd;

            return Build();
        }

        public Ctc ComSubserieRmd(string subseriermd)
        {
            _subserieRmd = subseriermd;

            return Build();
        }

        public Ctc ComNumeroRmd(string numerormd)
        {
            _numeroRmd = numerormd;

            return Build();
        }

        /// <summary>
        /// Besides its own entry-only field, a positive base makes IcmsRecolher yield "1" when no
        /// substitution rate is set.
        /// </summary>
        public Ctc ComBaseCalculoDiferencialAliquotasEntrada(decimal basecalculodiferencialaliquotasentrada)
        {
            _baseCalculoDiferencialAliquotasEntrada = basecalculodiferencialaliquotasentrada;

            return Build();
        }

        public Ctc ComAliquotaOrigemEntrada(decimal aliquotaorigementrada)
        {
            _aliquotaOrigemEntrada = aliquotaorigementrada;

            return Build();
        }

        public Ctc ComAliquotaInternaEntrada(decimal aliquotainternaentrada)
        {
            _aliquotaInternaEntrada = aliquotainternaentrada;

            return Build();
        }

        /// <summary>
        /// The revenue and withholding setters from here to ComIrpjRetidoFonte store values that
        /// only exits that are not cancelled emit.
        /// </summary>
        public Ctc ComReceitaTributavelCofins(decimal receitatributavelcofins)
        {
            _receitaTributavelCofins = receitatributavelcofins;

            return Build();
        }

        public Ctc ComReceitaTributavelPis(decimal receitatributavelpis)
        {
            _receitaTributavelPis = receitatributavelpis;

            return Build();
        }

        public Ctc ComReceitaTributavelCsl1(decimal receitatributavelcsl1)
        {
            _receitaTributavelCsl1 = receitatributavelcsl1;

            return Build();
        }

        public Ctc ComReceitaTributavelCsl2(decimal receitatributavelcsl2)
        {
            _receitaTributavelCsl2 = receitatributavelcsl2;

            return Build();
        }

        public Ctc ComReceitaTributavelIrpj1(decimal receitatributavelirpj1)
        {
            _receitaTributavelIrpj1 = receitatributavelirpj1;

            return Build();
        }

        public Ctc ComReceitaTributavelIrpj2(decimal receitatributavelirpj2)
        {
            _receitaTributavelIrpj2 = receitatributavelirpj2;

            return Build();
        }

        public Ctc ComReceitaTributavelIrpj3(decimal receitatributavelirpj3)
        {
            _receitaTributavelIrpj3 = receitatributavelirpj3;

            return Build();
        }

        public Ctc ComReceitaTributavelIrpj4(decimal receitatributavelirpj4)
        {
            _receitaTributavelIrpj4 = receitatributavelirpj4;

            return Build();
        }

        public Ctc ComCofinsRetidoFonte(decimal cofinsretidofonte)
        {
            _cofinsRetidoFonte = cofinsretidofonte;

            return Build();
        }

        public Ctc ComPisRetidoFonte(decimal pisretidofonte)
        {
            _pisRetidoFonte = pisretidofonte;

            return Build();
        }

        public Ctc ComCslRetidoFonte(decimal cslretidofonte)
        {
            _cslRetidoFonte = cslretidofonte;

            return Build();
        }

        public Ctc ComIrpjRetidoFonte(decimal irpjretidofonte)
        {
            _irpjRetidoFonte = irpjretidofonte;

            return Build();
        }

        public Ctc ComObservacao(string observacao)
        {
            _observacao = observacao;

            return Build();
        }

        public Ctc ComFatura(TipoFatura fatura)
        {
            _fatura = fatura;

            return Build();
        }

        /// <summary>
        /// Used only when Simples Nacional is off; otherwise Csosn is written in its place.
        /// </summary>
        public Ctc ComCstb(int cstb)
        {
            _cstb = cstb;

            return Build();
        }

        /// <summary>
        /// Ignored in the output unless Especie resolves to "CTE".
        /// </summary>
        public Ctc ComChaveEletronica(string chaveeletronica)
        {
            _chaveEletronica = chaveeletronica;

            return Build();
        }

        /// <summary>
        /// Passing 0 leaves the complementary information field blank.
        /// </summary>
        public Ctc ComCodigoInformacaoComplementar(int codigoinformacaocomplementar)
        {
            _codigoInformacaoComplementar = codigoinformacaocomplementar;

            return Build();
        }

        /// <summary>
        /// The PIS CST also feeds NaturezaReceitaPis on exits, even when CstPis is blank.
        /// </summary>
        public Ctc ComCstPis(int cstpis)
        {
            _cstPis = cstpis;

            return Build();
        }

        /// <summary>
        /// The COFINS CST also feeds NaturezaReceitaCofins on exits, even when CstCofins is blank.
        /// </summary>
        public Ctc ComCstCofins(int cstcofins)
        {
            _cstCofins = cstcofins;

            return Build();
        }

        /// <summary>
        /// Only a positive value on an entry makes both this CST and the non-cumulative base
        /// appear.
        /// </summary>
        public Ctc ComCstCreditoCofinsPis(int cstcreditocofinspis)
        {
            _cstCreditoCofinsPis = cstcreditocofinspis;

            return Build();
        }

        public Ctc ComBaseCalculoCofinsPisNaoCumulativos(decimal basecalculocofinspisnaocumulativos)
        {
            _baseCalculoCofinsPisNaoCumulativos = basecalculocofinspisnaocumulativos;

            return Build();
        }

        /// <summary>
        /// Written for every document, with no direction or cancellation filter.
        /// </summary>
        public Ctc ComCodigoContabil(string codigocontabil)
        {
            CodigoContabil = codigocontabil;

            return Build();
        }

        public Ctc ComNaturezaReceitaCofins(int naturezareceitacofins)
        {
            _naturezaReceitaCofins = naturezareceitacofins;

            return Build();
        }

        public Ctc ComNaturezaReceitaPis(int naturezareceitapis)
        {
            _naturezaReceitaPis = naturezareceitapis;

            return Build();
        }

        /// <summary>
        /// Only exits write the consignee, and 0 leaves it blank; ComRedespachante follows the same
        /// rule.
        /// </summary>
        public Ctc ComConsignatario(int consignatario)
        {
            _consignatario = consignatario;

            return Build();
        }

        public Ctc ComRedespachante(int redespachante)
        {
            _redespachante = redespachante;

            return Build();
        }

        public Ctc ComCodigoIndicadorContribuicaoPrevidenciaria(string codigoindicadorcontribuicaoprevidenciaria)
        {
            CodigoIndicadorContribuicaoPrevidenciaria = codigoindicadorcontribuicaoprevidenciaria;
            return Build();
        }

        /// <summary>
        /// Written only under Simples Nacional, with three digits.
        /// </summary>
        public Ctc ComCsosn(int csosn)
        {
            _csosn = csosn;

            return Build();
        }

        /// <summary>
        /// A positive base turns InformaDiferencialAliquotasSaidas to "S" in either direction,
        /// while the base itself is written only for exits.
        /// </summary>
        public Ctc ComBaseCalculoDiferencialAliquotasSaidas(decimal basecalculodiferencialaliquotassaidas)
        {
            _baseCalculoDiferencialAliquotasSaidas = basecalculodiferencialaliquotassaidas;

            return Build();
        }

        public Ctc ComAliquotaFecopDiferencialAliquotasSaidas(decimal aliquotafecopdiferencialaliquotassaidas)
        {
            _aliquotaFecopDiferencialAliquotasSaidas = aliquotafecopdiferencialaliquotassaidas;

            return Build();
        }

        public Ctc ComAliquotaOrigemDiferencialAliquotasSaidas(decimal aliquotaorigemdiferencialaliquotassaidas)
        {
            _aliquotaOrigemDiferencialAliquotasSaidas = aliquotaorigemdiferencialaliquotassaidas;

            return Build();
        }

        public Ctc ComAliquotaDestinoDiferencialAliquotasSaidas(decimal aliquotadestinodiferencialaliquotassaidas)
        {
            _aliquotaDestinoDiferencialAliquotasSaidas = aliquotadestinodiferencialaliquotassaidas;

            return Build();
        }

        public Ctc ComAliquotaCredito(decimal aliquotacredito)
        {
            _aliquotaCredito = aliquotacredito;

            return Build();
        }

        /// <summary>
        /// Pass -1 to leave TipoSubstituicao blank; any other value goes through HelperTributacoes.
        /// </summary>
        public Ctc ComModalidadeBaseCalculoSt(int codigoModalidadeBaseCalculoSt)
        {
            _modalidadeBaseCalculoSt = codigoModalidadeBaseCalculoSt;

            return Build();
        }

        /// <summary>
        /// The substitution values set here through ComSubstituicaoJaRecolhido are written only for
        /// entries.
        /// </summary>
        public Ctc ComCustoAquisicaoSubstituicaoTributaria(decimal custoaquisicaosubstituicaotributaria)
        {
            _custoAquisicaoSubstituicaoTributaria = custoaquisicaosubstituicaotributaria;

            return Build();
        }

        public Ctc ComPercentualAgregacaoSubstituicao(decimal percentualagregacaosubstituicao)
        {
            _percentualAgregacaoSubstituicao = percentualagregacaosubstituicao;

            return Build();
        }

        public Ctc ComBaseCalculoSubstituicaoTributaria(decimal basecalculosubstituicaotributaria)
        {
            _baseCalculoSubstituicaoTributaria = basecalculosubstituicaotributaria;

            return Build();
        }

        /// <summary>
        /// This rate also steers IcmsRecolher on entries, where any positive rate yields "2", and
        /// SubstituicaoIcms under Simples Nacional. Setting it therefore changes those codes as
        /// well as the rate field.
        /// </summary>
        public Ctc ComAliquotaSubstituicaoTributaria(decimal aliquotasubstituicaotributaria)
        {
            _aliquotaSubstituicaoTributaria = aliquotasubstituicaotributaria;

            return Build();
        }

        public Ctc ComCreditoOrigem(decimal creditoorigem)
        {
            _creditoOrigem = creditoorigem;

            return Build();
        }

        public Ctc ComSubstituicaoJaRecolhido(decimal substituicaojarecolhido)
        {
            _substituicaoJaRecolhido = substituicaojarecolhido;

            return Build();
        }

        /// <summary>
        /// INSS values set here and below are written for every document as formatted decimals.
        /// </summary>
        public Ctc ComInssRetidoFonte(decimal inssretidofonte)
        {
            InssRetidoFonte = inssretidofonte;

            return Build();
        }

        public Ctc ComBaseCalculoInss(decimal basecalculoinss)
        {
            BaseCalculoInss = basecalculoinss;

            return Build();
        }

        public Ctc ComAliquotaInss(decimal aliquotainss)
        {
            AliquotaInss = aliquotainss;

            return Build();
        }

        public Ctc ComInssRetido(decimal inssretido)
        {
            InssRetido = inssretido;

            return Build();
        }

        public Ctc ComInssRetidoSubcontratados(decimal inssretidosubcontratados)
        {
            InssRetidoSubcontratados = inssretidosubcontratados;

            return Build();
        }

        public Ctc ComInssServicoPrestadoSeguradoEspecial15Anos(decimal inssservicoprestadoseguradoespecial15anos)
        {
            InssServicoPrestadoSeguradoEspecial15Anos = inssservicoprestadoseguradoespecial15anos;

            return Build();
        }

        public Ctc ComAliquotaServicoPrestadoSeguradoEspecial15Anos(decimal aliquotaservicoprestadoseguradoespecial15anos)
        {
            AliquotaServicoPrestadoSeguradoEspecial15Anos = aliquotaservicoprestadoseguradoespecial15anos;

            return Build();
        }

        /// <summary>
        /// The three additional values set by this and the matching 20 and 25 setters are summed
        /// into ValorAdicionalInss at output time.
        /// </summary>
        public Ctc ComValorAdicionalServicoPrestadoSeguradoEspecial15Anos(decimal valoradicionalservicoprestadoseguradoespecial15anos)
        {
            ValorAdicionalServicoPrestadoSeguradoEspecial15Anos = valoradicionalservicoprestadoseguradoespecial15anos;

            return Build();
        }

        public Ctc ComInssServicoPrestadoSeguradoEspecial20Anos(decimal inssservicoprestadoseguradoespecial20anos)
        {
            InssServicoPrestadoSeguradoEspecial20Anos = inssservicoprestadoseguradoespecial20anos;

            return Build();
        }

        public Ctc ComAliquotaServicoPrestadoSeguradoEspecial20Anos(decimal aliquotaservicoprestadoseguradoespecial20anos)
        {
            AliquotaServicoPrestadoSeguradoEspecial20Anos = aliquotaservicoprestadoseguradoespecial20anos;

            return Build();
        }

        public Ctc ComValorAdicionalServicoPrestadoSeguradoEspecial20Anos(decimal valoradicionalservicoprestadoseguradoespecial20anos)
        {
            ValorAdicionalServicoPrestadoSeguradoEspecial20Anos = valoradicionalservicoprestadoseguradoespecial20anos;

            return Build();
        }

        public Ctc ComInssServicoPrestadoSeguradoEspecial25Anos(decimal inssservicoprestadoseguradoespecial25anos)
        {
            InssServicoPrestadoSeguradoEspecial25Anos = inssservicoprestadoseguradoespecial25anos;

            return Build();
        }

        public Ctc ComAliquotaServicoPrestadoSeguradoEspecial25Anos(decimal aliquotaservicoprestadoseguradoespecial25anos)
        {
            AliquotaServicoPrestadoSeguradoEspecial25Anos = aliquotaservicoprestadoseguradoespecial25anos;

            return Build();
        }

        public Ctc ComValorAdicionalServicoPrestadoSeguradoEspecial25Anos(decimal valoradicionalservicoprestadoseguradoespecial25anos)
        {
            ValorAdicionalServicoPrestadoSeguradoEspecial25Anos = valoradicionalservicoprestadoseguradoespecial25anos;

            return Build();
        }

        public Ctc ComValorPrincipalNaoRetidoProcessoAdministrativoJudicial(decimal valorprincipalnaoretidoprocessoadministrativojudicial)
        {
            ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorprincipalnaoretidoprocessoadministrativojudicial;

            return Build();
        }

        public Ctc ComValorAdicionalNaoRetidoProcessoAdministrativoJudicial(decimal valoradicionalnaoretidoprocessoadministrativojudicial)
        {
            ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;

            return Build();
        }

        /// <summary>
        /// Written as given into a 9-character field.
        /// </summary>
        public Ctc ComClassificacaoServicoMedianteCessaoMaoObraEmpreitada(string classificacaoservicomediantecessaomaoobraempreitada)
        {
            ClassificacaoServicoMedianteCessaoMaoObraEmpreitada = classificacaoservicomediantecessaomaoobraempreitada;

            return Build();
        }

        public Ctc ComCodigoAjusteFiscal(string codigoajustefiscal)
        {
            CodigoAjusteFiscal = codigoajustefiscal;

            return Build();
        }

        /// <summary>
        /// Call only after ComSaida(true). If _saida is still false, the returned copy exposes an
        /// empty sequence even though this instance keeps the list.
        /// </summary>
        public Ctc ComNct(IEnumerable<Nct> nct)
        {
            _nct = nct;

            return Build();
        }

        /// <summary>
        /// Ovt, Ftc and Prg are carried into every copy as given, for both directions.
        /// </summary>
        public Ctc ComOvt(IEnumerable<Ovt> ovt)
        {
            Ovt = ovt;

            return Build();
        }

        public Ctc ComFtc(Ftc ftc)
        {
            Ftc = ftc;

            return Build();
        }

        public Ctc ComPrg(IEnumerable<Prg> prg)
        {
            Prg = prg;

            return Build();
        }

        /// <summary>
        /// Switches the ICMS code between Cstb and Csosn and turns SubstituicaoIcms on or off.
        /// </summary>
        public Ctc ComSimplesNacional(bool simplesNacional)
        {
            _simplesNacional = simplesNacional;

            return Build();
        }

        /// <summary>
        /// Only MedioDetalhado and MedioSimplificado let CstPis and CstCofins appear, and only for
        /// documents that are not cancelled.
        /// </summary>
        public Ctc ComRegimeTributario(RegimeTributacaoArquivoFortesFiscal regimeTributario)
        {
            _regimeTributario = regimeTributario;

            return Build();
        }

        #endregion
    }
}
