/*
 * Collects the fields of one service receipt through chained Com methods and turns them into a
 * list of Name=value text lines. Criar returns an empty instance. Each Com method stores or
 * normalizes one value and returns the same instance, so calls can be chained in any order, but
 * ComLote must run before Obter because reading the provider CPF/CNPJ depends on it. The public
 * properties expose the stored values as strings or numeric codes. Obter walks those properties by
 * reflection, filters and formats each one by its attributes, appends the lines of any items, and
 * frames everything between INCLUIRDPS and SALVARDPS.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Reflection;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{
    /// <summary>
    /// A mutable builder. The private constructor means instances come only from Criar, and every
    /// Com method changes this same object. An instance reused for a second receipt keeps every
    /// value that is not overwritten.
    /// </summary>
    public class ReciboProvisorioServicoNacional
    {
        /// <summary>
        /// Backing fields for values that the public properties format on read: decimals become
        /// invariant-culture strings, dates become yyyy-MM-dd text, and enums are mapped to codes.
        /// _lote has to be set by ComLote before Obter, because CpfCnpjPrestador and
        /// InscricaoMunicipalPrestador read it without a null check.
        /// </summary>
        private LoteNacional _lote;
        private DateTime _dataEmissaoDps;
        private long _sequencia;
        private DateTime _dataCompetencia;
        /// <summary>
        /// Holds 1, 2 or 3, as set by ComOptanteSimplesNacional. It stays 0 if that method is never
        /// called, and the 0 is still written by Obter because the property has no zero attribute.
        /// </summary>
        private int _optanteSimplesNacional;
        private decimal _valorServicos;
        private decimal _descontoIncondicionado;
        private decimal _descontoCondicionado;
        private decimal _valorDeducoes;
        /// <summary>
        /// Holds 1, 2 or 4 from ComTipoTributacao. 3 is never produced, and 0 remains only when
        /// that method was not called.
        /// </summary>
        private int _tipoTributacao;
        private decimal _aliquotaIss;
        private int _issRetido;
        private decimal _valorCpp;
        private decimal _valorBCPisCofins;
        private decimal _valorPis;
        private decimal _valorCofins;
        private decimal _aliquotaPis;
        private decimal _aliquotaCofins;
        private decimal _valorIrrf;
        private decimal _valorCsll;
        private RegimeEspecialTributacao _regimeEspecialTributacao;
        /// <summary>
        /// Null until AdicionarItens receives a non-empty list. Obter and ObterValorServicos both
        /// treat null as having no items.
        /// </summary>
        private List<Item> _itens;
        private decimal _valorTotalTributacaoFederal;
        private decimal _valorTotalTributacaoEstadual;
        private decimal _valorTotalTributacaoMunicipal;
        private decimal _percentualTotalTributacaoFederal;
        private decimal _percentualTotalTributacaoEstadual;
        private decimal _percentualTotalTributacaoMunicipal;
        private decimal _percentualSimplesNacional;
        private List<DocumentosFiscaisReferenciados> _DocumentosFiscaisReferenciados;
        private TipoImunidade _tipoImunidade;
        private IndicadorExigibilidade _indicadorExigibilidade;

        /// <summary>
        /// Starts as an empty string, so Obter leaves this field out until ComCpfCnpjTomador
        /// supplies a non-empty value.
        /// </summary>
        public string CpfCnpjTomador { get; protected set; } = string.Empty;


        /// <summary>
        /// Private, so callers must go through Criar. Every field starts at its default, which
        /// means unset decimals are output as 0 and unset strings are omitted.
        /// </summary>
        private ReciboProvisorioServicoNacional()
        {
            
        }

        /// <summary>
        /// Required before Obter: the provider CPF/CNPJ and municipal registration properties read
        /// straight from this lote each time they are accessed.
        /// </summary>
        public ReciboProvisorioServicoNacional ComLote(LoteNacional lote)
        {
            _DocumentosFiscaisReferenciados = new List<DocumentosFiscaisReferenciados>();
            _lote = lote;
            return this;
        }

        /// <summary>
        /// Only the date part reaches the output. DataEmissaoDps formats it as yyyy-MM-dd, so any
        /// time of day is dropped.
        /// </summary>
        public ReciboProvisorioServicoNacional ComDataEmissaoDps(DateTime dataEmissaoDps)
        {
            _dataEmissaoDps = dataEmissaoDps;
            return this;
        }

        /// <summary>
        /// SerieDps stays null until this method runs, and Obter omits a null series.
        /// </summary>
        public ReciboProvisorioServicoNacional ComSerieDps(string serieDps)
        {
            SerieDps = serieDps;
            return this;
        }

        /// <summary>
        /// Exposed unchanged as NumeroDps, a long, so Obter writes it as plain digits, including 0
        /// when it was never set.
        /// </summary>
        public ReciboProvisorioServicoNacional ComSequencia(long sequencia)
        {
            _sequencia = sequencia;
            return this;
        }
        /// <summary>
        /// Read back through Competencia in the same yyyy-MM-dd form as the emission date. If it is
        /// never set, the default DateTime is formatted and still written.
        /// </summary>
        public ReciboProvisorioServicoNacional ComDataCompetencia(DateTime dataCompetencia)
        {
            _dataCompetencia = dataCompetencia;
            return this;
        }

        /// <summary>
        /// Kept as an int with no zero attribute, so an unset value is written as
        /// CodigoCidadeEmitente=0.
        /// </summary>
        public ReciboProvisorioServicoNacional ComCodigoCidadeEmitente(int codigoCidadeEmitente)
        {
            CodigoCidadeEmitente = codigoCidadeEmitente;
            return this;
        }

        public ReciboProvisorioServicoNacional ComCodigoCidadePrestador(string codigoCidadePrestador)
        {
            CodigoCidadePrestador = codigoCidadePrestador;
            return this;
        }

        public ReciboProvisorioServicoNacional ComCepPrestador(string cepPrestador)
        {
            CepPrestador = cepPrestador;
            return this;
        }

        public ReciboProvisorioServicoNacional ComPaisPrestador(string paisPrestador)
        {
            PaisPrestador = paisPrestador;
            return this;
        }

        public ReciboProvisorioServicoNacional ComDescricaoCidadePrestador(string descricaoCidadePrestador)
        {
            DescricaoCidadePrestador = descricaoCidadePrestador;
            return this;
        }

        public ReciboProvisorioServicoNacional ComEnderecoPrestador(string enderecoPrestador)
        {
            EnderecoPrestador = enderecoPrestador;
            return this;
        }

        public ReciboProvisorioServicoNacional ComNumeroPrestador(string numeroPrestador)
        {
            NumeroPrestador = numeroPrestador;
            return this;
        }

        public ReciboProvisorioServicoNacional ComComplementoPrestador(string complementoPrestador)
        {
            ComplementoPrestador = complementoPrestador;
            return this;
        }

        public ReciboProvisorioServicoNacional ComBairroPrestador(string bairroPrestador)
        {
            BairroPrestador = bairroPrestador;
            return this;
        }

        public ReciboProvisorioServicoNacional ComTelefonePrestador(string telefoneprestador)
        {
            TelefonePrestador = telefoneprestador;
            return this;
        }

        public ReciboProvisorioServicoNacional ComEmailPrestador(string emailPrestador)
        {
            EmailPrestador = emailPrestador;
            return this;
        }

        /// <summary>
        /// Maps the regime object to a numeric code using HelperObject.Is checks: RegimeNormal
        /// gives 1 and SimplesNacionalMe gives 3. Any regime that matches neither check falls to 2.
        /// The checks run in this order, so the first match decides.
        /// </summary>
        public ReciboProvisorioServicoNacional ComOptanteSimplesNacional(RegimeTributario regimeTributario)
        {
            if (HelperObject.Is<RegimeNormal>(regimeTributario))
            {
                _optanteSimplesNacional = 1;
            }
            else if (HelperObject.Is<SimplesNacionalMe>(regimeTributario))
            {
                _optanteSimplesNacional = 3;
            }
            else
            {
                _optanteSimplesNacional = 2;
            }

            return this;
        }

        /// <summary>
        /// Zero becomes an empty string, which makes Obter skip the field. Any other value is
        /// stored as its digits, so 2 becomes "2".
        /// </summary>
        public ReciboProvisorioServicoNacional ComRegimeApuracaoTributaria(int regimeApuracaoTributaria)
        {
            RegimeApuracaoTributaria = regimeApuracaoTributaria.Equals(0) ? string.Empty : regimeApuracaoTributaria.ToString();
            return this;
        }

        /// <summary>
        /// When the provider is a Simples Nacional optant, the given regime is discarded and the
        /// enum's default value is kept instead. The code read from RegimeEspecialTributacao is
        /// then whatever RetornarRegimeEspecialTributacao maps that default to.
        /// </summary>
        public ReciboProvisorioServicoNacional ComRegimeEspecialTributacao(RegimeEspecialTributacao regimeEspecialTributacao, bool optanteSimplesNacional)
        {
            _regimeEspecialTributacao = optanteSimplesNacional ? default(Enum.RegimeEspecialTributacao) : regimeEspecialTributacao;
            return this;
        }

        public ReciboProvisorioServicoNacional ComCpfCnpjTomador(string cpfcnpjtomador)
        {
            CpfCnpjTomador = cpfcnpjtomador;
            return this;
        }

        public ReciboProvisorioServicoNacional ComInscricaoMunicipalTomador(string inscricaomunicipaltomador)
        {
            InscricaoMunicipalTomador = inscricaomunicipaltomador;
            return this;
        }

        /// <summary>
        /// The name is not stored as given. It passes through HelperString.CopiarTexto with 50 as
        /// the extra argument, and the property holds that result.
        /// </summary>
        public ReciboProvisorioServicoNacional ComRazaoSocialTomador(string razaosocialtomador)
        {
            RazaoSocialTomador = HelperString.CopiarTexto(razaosocialtomador, 50);
            return this;
        }

        public ReciboProvisorioServicoNacional ComDocTomadorEstrangeiro(string doctomadorestrangeiro)
        {
            DocTomadorEstrangeiro = doctomadorestrangeiro; 
            return this;
        }

        /// <summary>
        /// A zero code is ignored and leaves any earlier value in place. Together with the
        /// VerificarValorZero attribute on the property, this keeps an unset or zero city code out
        /// of the output.
        /// </summary>
        public ReciboProvisorioServicoNacional ComCodigoCidadeTomador(int codigocidadetomador)
        {
            if (codigocidadetomador == 0)
            {
                return this;
            }
            CodigoCidadeTomador = codigocidadetomador;
            return this;
        }

        public ReciboProvisorioServicoNacional ComCepTomador(string ceptomador)
        {
            CepTomador = ceptomador;
            return this;
        }

        /// <summary>
        /// Null or empty input is ignored and keeps the previous country. The property also carries
        /// VerificarValorZero, so a country of "0" or "0,00" is stored but then omitted by Obter.
        /// </summary>
        public ReciboProvisorioServicoNacional ComPaisTomador(string paistomador)
        {
            if (HelperString.IsNullOrEmpty(paistomador))
            {
                return this;
            }
            PaisTomador = paistomador;
            return this;
        }

        /// <summary>
        /// Null or empty input is ignored, so a later empty call cannot clear a region that was set
        /// earlier.
        /// </summary>
        public ReciboProvisorioServicoNacional ComRegiaoTomador(string regiaoTomador)
        {
            if (HelperString.IsNullOrEmpty(regiaoTomador))
            {
                return this;
            }
            RegiaoTomador = regiaoTomador;
            return this;
        }

        public ReciboProvisorioServicoNacional ComDescricaoCidadeTomador(string descricaocidadetomador)
        {
            DescricaoCidadeTomador = descricaocidadetomador;
            return this;
        }

        public ReciboProvisorioServicoNacional ComEnderecoTomador(string enderecotomador)
        {
            EnderecoTomador = enderecotomador;
            return this;
        }

        public ReciboProvisorioServicoNacional ComNumeroTomador(string numerotomador)
        {
            NumeroTomador = numerotomador;
            return this;
        }

        public ReciboProvisorioServicoNacional ComComplementoTomador(string complementotomador)
        {
            ComplementoTomador = complementotomador;
            return this;
        }

        public ReciboProvisorioServicoNacional ComBairroTomador(string bairrotomador)
        {
            BairroTomador = bairrotomador;
            return this;
        }

        /// <summary>
        /// Stored as the result of HelperString.CopiarTexto called with 0, 11 and true, not as the
        /// raw text passed in.
        /// </summary>
        public ReciboProvisorioServicoNacional ComTelefoneTomador(string telefonetomador)
        {
            TelefoneTomador = HelperString.CopiarTexto(telefonetomador, 0, 11, true);
            return this;
        }

        public ReciboProvisorioServicoNacional ComEmailTomador(string emailtomador)
        {
            EmailTomador = emailtomador;
            return this;
        }

        

        public ReciboProvisorioServicoNacional ComCodigoCidadePrestacao(string codigocidadeprestacao)
        {
            CodigoCidadePrestacao = codigocidadeprestacao;
            return this;
        }

        /// <summary>
        /// Two inputs leave the property untouched: null or empty text, and the exact string "BR".
        /// The comparison is ordinal and case-sensitive, so "br" or " BR" is stored. While the
        /// property stays null, Obter leaves CodigoPaisPrestacao out entirely.
        /// </summary>
        public ReciboProvisorioServicoNacional ComCodigoPaisPrestacao(string codigoPaisPrestacao)
        {
            if (HelperString.IsNullOrEmpty(codigoPaisPrestacao))
            {
                return this;
            }
            if (!codigoPaisPrestacao.Equals("BR"))
            {
                CodigoPaisPrestacao = codigoPaisPrestacao;
            }
            return this;
        }

        public ReciboProvisorioServicoNacional ComCodigoItemListaServico(string codigoItemListaServico)
        {
            CodigoItemListaServico = codigoItemListaServico;
            return this;
        }

        public ReciboProvisorioServicoNacional ComCodigoTributacaoMunicipio(string codigotributacaomunicipio)
        {
            CodigoTributacaoMunicipio = codigotributacaomunicipio;
            return this;
        }

        public ReciboProvisorioServicoNacional ComDiscriminacaoServico(string discriminacaoservico)
        {
            DiscriminacaoServico = discriminacaoservico;
            return this;
        }

        public ReciboProvisorioServicoNacional ComCodigoNbs(string codigoNbs)
        {
            CodigoNbs = codigoNbs;
            return this;
        }

        public ReciboProvisorioServicoNacional ComInformacoesComplementares(string informacoesComplementares)
        {
            InformacoesComplementares = informacoesComplementares;
            return this;
        }

        /// <summary>
        /// Sets the header amount only. ObterValorServicos adds the items' amounts on top of it,
        /// while the ValorServicos property outputs just this header value.
        /// </summary>
        public ReciboProvisorioServicoNacional ComValorServicos(decimal valorservicos)
        {
            _valorServicos = valorservicos;
            return this;
        }

        public ReciboProvisorioServicoNacional ComDescontoIncondicionado(decimal descontoincondicionado)
        {
            _descontoIncondicionado = descontoincondicionado;
            return this;
        }

        public ReciboProvisorioServicoNacional ComDescontoCondicionado(decimal descontocondicionado)
        {
            _descontoCondicionado = descontocondicionado;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorDeducoes(decimal valordeducoes)
        {
            _valorDeducoes = valordeducoes;
            return this;
        }

        /// <summary>
        /// Collapses the ISS taxation enum into three codes. The two outside-municipality cases and
        /// MicroServico give 2, NaoTributavel gives 4, and NaoIncidencia, Imune and every other
        /// member give 1. The explicit cases that give 1 behave the same as the default branch.
        /// </summary>
        public ReciboProvisorioServicoNacional ComTipoTributacao(TipoTributacaoIss tipoTributacao)
        {
            switch (tipoTributacao)
            {
                // Enum here resolves to the project's enum namespace. Qualifying the labels this
                // way keeps them apart from the int property TipoTributacaoIss declared on this
                // class.
                case Enum.TipoTributacaoIss.TributavelForaMunicipio:
                case Enum.TipoTributacaoIss.TributadaPrestadoFora:
                case Enum.TipoTributacaoIss.MicroServico:
                    _tipoTributacao = 2;
                    break;
                case Enum.TipoTributacaoIss.NaoTributavel:
                    _tipoTributacao = 4;
                    break;
                case Enum.TipoTributacaoIss.NaoIncidencia:
                case Enum.TipoTributacaoIss.Imune:
                    _tipoTributacao = 1;
                    break;
                default:
                    _tipoTributacao = 1;
                    break;
            }

            return this;
        }

        public ReciboProvisorioServicoNacional ComAliquotaIss(decimal aliquotaiss)
        {
            _aliquotaIss = aliquotaiss;
            return this;
        }

        /// <summary>
        /// No mapping is applied: the int is exposed unchanged as TipoRetIss and is written even
        /// when it is 0.
        /// </summary>
        public ReciboProvisorioServicoNacional ComIssRetido(int issRetido)
        {
            _issRetido = issRetido;
            return this;
        }

        /// <summary>
        /// Unlike most other amounts, this one stays a decimal on its property ValorCP, so Obter
        /// formats it with the current culture instead of the invariant culture.
        /// </summary>
        public ReciboProvisorioServicoNacional ComValorCpp(decimal valorCpp)
        {
            _valorCpp = valorCpp;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorBCPisCofins(decimal valorBCPisCofins)
        {
            _valorBCPisCofins = valorBCPisCofins;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorPis(decimal valorpis)
        {
            _valorPis = valorpis;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorCofins(decimal valorcofins)
        {
            _valorCofins = valorcofins;
            return this;
        }

        public ReciboProvisorioServicoNacional ComAliquotaPis(decimal aliquotapis)
        {
            _aliquotaPis = aliquotapis;
            return this;
        }

        public ReciboProvisorioServicoNacional ComAliquotaCofins(decimal aliquotacofins)
        {
            _aliquotaCofins = aliquotacofins;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorIrrf(decimal valorirrf)
        {
            _valorIrrf = valorirrf;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorCsll(decimal valorcsll)
        {
            _valorCsll = valorcsll;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorTotalTributacaoFederal(decimal valorTotalTributacaoFederal)
        {
            _valorTotalTributacaoFederal = valorTotalTributacaoFederal;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorTotalTributacaoEstadual(decimal valorTotalTributacaoEstadual)
        {
            _valorTotalTributacaoEstadual = valorTotalTributacaoEstadual;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorTotalTributacaoMunicipal(decimal valorTotalTributacaoMunicipal)
        {
            _valorTotalTributacaoMunicipal = valorTotalTributacaoMunicipal;
            return this;
        }

        public ReciboProvisorioServicoNacional ComPercentualTotalTributacaoFederal(decimal percentualTotalTributacaoFederal)
        {
            _percentualTotalTributacaoFederal = percentualTotalTributacaoFederal;
            return this;
        }

        public ReciboProvisorioServicoNacional ComPercentualTotalTributacaoEstadual(decimal percentualTotalTributacaoEstadual)
        {
            _percentualTotalTributacaoEstadual = percentualTotalTributacaoEstadual;
            return this;
        }

        public ReciboProvisorioServicoNacional ComPercentualTotalTributacaoMunicipal(decimal percentualTotalTributacaoMunicipal)
        {
            _percentualTotalTributacaoMunicipal  = percentualTotalTributacaoMunicipal;
            return this;
        }

        /// <summary>
        /// Output as ValorPercAliqSN in invariant form. It is written whether or not the provider
        /// is an optant, because nothing here ties it to OptanteSimplesNacional.
        /// </summary>
        public ReciboProvisorioServicoNacional ComPercentualSimplesNacional(decimal percentualSimplesNacional)
        {
            _percentualSimplesNacional = percentualSimplesNacional;
            return this;
        }

        /// <summary>
        /// Null is normalized to an empty string. Either way Obter leaves TipoCST out, because for
        /// this unattributed property it writes only non-empty values.
        /// </summary>
        public ReciboProvisorioServicoNacional ComTipoCstPisCofins(string tipoCstPisCofins)
        {
            TipoCST = HelperString.IsNullOrEmpty(tipoCstPisCofins) ? string.Empty : tipoCstPisCofins;
            return this;
        }

        public ReciboProvisorioServicoNacional ComTipoRetPisCofins(string tipoRetPisCofins)
        {
            TipoRetPisCofins = HelperString.IsNullOrEmpty(tipoRetPisCofins) ? string.Empty : tipoRetPisCofins;
            return this;
        }

        /// <summary>
        /// A null or empty list is ignored and keeps any items added before. A non-empty list
        /// replaces them with a new List holding the same Item references. Later changes to the
        /// caller's list do not affect this receipt, but changes to the items themselves do.
        /// </summary>
        public ReciboProvisorioServicoNacional AdicionarItens(IList<Item> itens)
        {
            if (HelperObject.IsNotNull(itens) && itens.Any())
            {
                _itens = new List<Item>();
                _itens.AddRange(itens);
            }
            return this;
        }

        /// <summary>
        /// The CodigoObra property has VerificarValorZeroGerarCampoVazio. A code of "0" is written
        /// as an empty CodigoObra= line, null or empty is omitted, and anything else is written as
        /// given.
        /// </summary>
        public ReciboProvisorioServicoNacional ComCodigoObra(string codigoobra)
        {
            CodigoObra = codigoobra;
            return this;
        }


        public ReciboProvisorioServicoNacional ComCepObra(string cepObra)
        {
            CepObra = cepObra;
            return this;
        }

        public ReciboProvisorioServicoNacional ComNomeCidadeObra(string nomeCidadeObra)
        {
            NomeCidadeObra = nomeCidadeObra;
            return this;
        }

        public ReciboProvisorioServicoNacional ComEnderecoObra(string enderecoObra)
        {
            EnderecoObra = enderecoObra;
            return this;
        }

        public ReciboProvisorioServicoNacional ComNumeroEndObra(string numeroEndObra)
        {
            NumeroEndObra = numeroEndObra;
            return this;
        }

        public ReciboProvisorioServicoNacional ComComplementoObra(string complementoObra)
        {
            ComplementoObra = complementoObra;
            return this;
        }

        public ReciboProvisorioServicoNacional ComBairroObra(string bairroObra)
        {
            BairroObra = bairroObra;
            return this;
        }

        /// <summary>
        /// Event fields are plain strings with no attributes, so each one is written only when it
        /// is non-empty.
        /// </summary>
        public ReciboProvisorioServicoNacional ComIdEvento(string idEvento)
        {
            IdEvento = idEvento;
            return this;
        }

        public ReciboProvisorioServicoNacional ComDescricaoEvento(string descricaoEvento)
        {
            DescricaoEvento = descricaoEvento;
            return this;
        }

        /// <summary>
        /// Event dates are stored as the caller's text. Unlike the emission and competence dates,
        /// nothing here formats them.
        /// </summary>
        public ReciboProvisorioServicoNacional ComDataInicialEvento(string dataInicial)
        {
            DataInicioEvento = dataInicial;
            return this;
        }

        public ReciboProvisorioServicoNacional ComDataFinalEvento(string dataFinal)
        {
            DataFimEvento = dataFinal;
            return this;
        }

        public ReciboProvisorioServicoNacional ComCodigoOperacao(string codigoOperacao)
        {
            CodigoOperacao = codigoOperacao;
            return this;
        }

        public ReciboProvisorioServicoNacional ComOperacaoPessoal(string operacaoPessoal)
        {
            OperacaoPessoal = operacaoPessoal;
            return this;
        }

        /// <summary>
        /// TipoOperacao carries VerificarValorZero, so its default of 0 is never written.
        /// </summary>
        public ReciboProvisorioServicoNacional ComTipoOperacao(int tipoOperacao)
        {
            TipoOperacao = tipoOperacao;
            return this;
        }

        /// <summary>
        /// Stored in TipoEnteGovernamental, which also carries VerificarValorZero, so passing 0 has
        /// the same effect as not calling this method.
        /// </summary>
        public ReciboProvisorioServicoNacional ComOrgaoGovernamental(int orgaoGovernamental)
        {
            TipoEnteGovernamental = orgaoGovernamental;
            return this;
        }

        /// <summary>
        /// One identifier fills two properties, so Obter writes it twice: once as NifDestinatario
        /// and once as NifTomador.
        /// </summary>
        public ReciboProvisorioServicoNacional ComIdDestinatario(string idDestinatario)
        {
            NifDestinatario = idDestinatario;
            NifTomador = idDestinatario;

            return this;
        }

        public ReciboProvisorioServicoNacional ComCodigoNifTomador(string codigoNifTomador)
        {
            CodigoNifTomador = codigoNifTomador;
            return this;
        }

        /// <summary>
        /// Decides whether TipoImunidade is written at all. Only the immunity-suspended value lets
        /// RetornarTipoImunidade produce a code.
        /// </summary>
        public ReciboProvisorioServicoNacional ComIndicadorExigibilidade(IndicadorExigibilidade indicadorExigibilidade)
        {
            _indicadorExigibilidade = indicadorExigibilidade;
            return this;
        }

        public ReciboProvisorioServicoNacional ComTipoImunidade(TipoImunidade tipoImunidade)
        {
            _tipoImunidade = tipoImunidade;
            return this;
        }

        public ReciboProvisorioServicoNacional ComFinalidadeNFSe(string finalidadeNFSe)
        {
            FinalidadeNFSe = finalidadeNFSe;
            return this;
        }

        public ReciboProvisorioServicoNacional ComIndicadorDestinatario(string indicadorDestinatario)
        {
            IndicadorDestinatario = indicadorDestinatario;
            return this;
        }

        /// <summary>
        /// Null leaves any earlier value in place, and a property that is still null is skipped by
        /// Obter. Any integer, 0 included, is written because this nullable property has no zero
        /// attribute.
        /// </summary>
        public ReciboProvisorioServicoNacional ComCodigoModoPrestacao(int? codigoModoPrestacao)
        {
            if (HelperObject.IsNull(codigoModoPrestacao))
            {
                return this;
            }

            CodigoModoPrestacao = codigoModoPrestacao;

            return this;
        }

        public ReciboProvisorioServicoNacional ComCodigoVinculoPrestacao(int? codigoVinculoPrestacao)
        {
            if (HelperObject.IsNull(codigoVinculoPrestacao))
            {
                return this;
            }

            CodigoVinculoPrestacao = codigoVinculoPrestacao;

            return this;
        }

        /// <summary>
        /// Only null is ignored. An empty string is stored, but Obter then leaves the field out
        /// just as if it were null.
        /// </summary>
        public ReciboProvisorioServicoNacional ComTipoMoedaEstrangeira(string tipoMoedaEstrangeira)
        {
            if (HelperObject.IsNull(tipoMoedaEstrangeira))
            {
                return this;
            }

            TipoMoedaEstrangeira = tipoMoedaEstrangeira;

            return this;
        }

        /// <summary>
        /// The nullable decimal keeps its type on the property, so Obter formats it with the
        /// current culture, not the invariant culture used for the header service amounts.
        /// </summary>
        public ReciboProvisorioServicoNacional ComValorServicosEstrangeiro(decimal? valorServicosEstrangeiro)
        {
            if (HelperObject.IsNull(valorServicosEstrangeiro))
            {
                return this;
            }

            ValorServicosEstrangeiro = valorServicosEstrangeiro;

            return this;
        }

        /// <summary>
        /// Null is ignored. A value is padded to at least two digits, so 3 becomes "03", 12 stays
        /// "12", and 123 keeps all three digits.
        /// </summary>
        public ReciboProvisorioServicoNacional ComTipoFomentoPrestador(int? tipoFomentoPrestador)
        {
            if (HelperObject.IsNull(tipoFomentoPrestador))
            {
                return this;
            }

            TipoFomentoPrestador = tipoFomentoPrestador.HasValue ? tipoFomentoPrestador.Value.ToString("00") : null;

            return this;
        }

        /// <summary>
        /// Uses the same padding as the provider code, so 7 is stored as "07".
        /// </summary>
        public ReciboProvisorioServicoNacional ComTipoFomentoTomador(int? tipoFomentoTomador)
        {
            if (HelperObject.IsNull(tipoFomentoTomador))
            {
                return this;
            }

            TipoFomentoTomador = tipoFomentoTomador.HasValue ? tipoFomentoTomador.Value.ToString("00") : null;

            return this;
        }

        public ReciboProvisorioServicoNacional ComTipoMovimentacaoBens(int? tipoMovimentacaoBens)
        {
            if (HelperObject.IsNull(tipoMovimentacaoBens))
            {
                return this;
            }

            TipoMovimentacaoBens = tipoMovimentacaoBens;

            return this;
        }

        public ReciboProvisorioServicoNacional ComTipoMDIC(int? tipoMDIC)
        {
            if (HelperObject.IsNull(tipoMDIC))
            {
                return this;
            }

            TipoMDIC = tipoMDIC;

            return this;
        }

        /// <summary>
        /// Pads to at least three digits, so 1 becomes "001" and 0 becomes "000". The padded zero
        /// is not the "0" that Obter's zero checks look for, and this property has no zero
        /// attribute anyway, so it is always written once this method has run.
        /// </summary>
        public ReciboProvisorioServicoNacional ComSituacaoTributariaIbsCbs(int situacaoTributariaIbsCbs)
        {
            SituacaoTributariaIbsCbs = situacaoTributariaIbsCbs.ToString("000");

            return this;
        }

        public ReciboProvisorioServicoNacional ComClassificacaoTributariaIbsCbs(string classificacaoTributariaIbsCbs)
        {
            ClassificacaoTributariaIbsCbs = classificacaoTributariaIbsCbs;

            return this;
        }

        /// <summary>
        /// This and the next two deferral percentages stay decimals. Obter writes them with
        /// current-culture formatting and writes 0 when they were never set.
        /// </summary>
        public ReciboProvisorioServicoNacional ComValorPercDiferimentoEstadual(decimal valorPercDiferimentoEstadual)
        {
            ValorPercDiferimentoEstadual = valorPercDiferimentoEstadual;

            return this;
        }

        public ReciboProvisorioServicoNacional ComValorPercDiferimentoMunicipal(decimal valorPercDiferimentoMunicipal)
        {
            ValorPercDiferimentoMunicipal = valorPercDiferimentoMunicipal;

            return this;
        }

        public ReciboProvisorioServicoNacional ComValorPercDiferimentoCbs(decimal valorPercDiferimentoCbs)
        {
            ValorPercDiferimentoCbs = valorPercDiferimentoCbs;

            return this;
        }

        /// <summary>
        /// Its property has no attribute, so, unlike the IBS/CBS fields set after it, it is left
        /// out while null or empty.
        /// </summary>
        public ReciboProvisorioServicoNacional ComCodigoCreditoPresumidoIbsCbs(string codigoCreditoPresumidoIbsCbs)
        {
            CodigoCreditoPresumidoIbsCbs = codigoCreditoPresumidoIbsCbs;

            return this;
        }

        /// <summary>
        /// Every setter from here to ComBairroImovel feeds a property marked
        /// GerarCampoMesmoSemInformacao. Obter writes such a property as Name= even when it was
        /// never set, so skipping a call does not remove the field from the output.
        /// </summary>
        public ReciboProvisorioServicoNacional ComSituacaoTributariaRegularIbsCbs(string situacaoTributariaRegularIbsCbs)
        {
            SituacaoTributariaRegularIbsCbs = situacaoTributariaRegularIbsCbs;

            return this;
        }

        public ReciboProvisorioServicoNacional ComClassifTributariaRegularIbsCbs(string classifTributariaRegularIbsCbs)
        {
            ClassifTributariaRegularIbsCbs = classifTributariaRegularIbsCbs;

            return this;
        }

        public ReciboProvisorioServicoNacional ComMunicipioIncidenciaIbsCbs(string municipioIncidenciaIbsCbs)
        {
            MunicipioIncidenciaIbsCbs = municipioIncidenciaIbsCbs;
            return this;
        }

        /// <summary>
        /// These IBS/CBS rates and amounts arrive as strings and are stored exactly as given. No
        /// culture formatting is applied, unlike the decimal fields above, so the caller's text
        /// reaches the output unchanged.
        /// </summary>
        public ReciboProvisorioServicoNacional ComPercReducaoIbsCbs(string percReducaoIbsCbs)
        {
            PercReducaoIbsCbs = percReducaoIbsCbs;
            return this;
        }

        public ReciboProvisorioServicoNacional ComBaseCalculoIbsCbs(string baseCalculoIbsCbs)
        {
            BaseCalculoIbsCbs = baseCalculoIbsCbs;
            return this;
        }

        public ReciboProvisorioServicoNacional ComAliquotaIbsEstadual(string aliquotaIbsEstadual)
        {
            AliquotaIbsEstadual = aliquotaIbsEstadual;
            return this;
        }

        public ReciboProvisorioServicoNacional ComPercReducaoIbsEstadual(string percReducaoIbsEstadual)
        {
            PercReducaoIbsEstadual = percReducaoIbsEstadual;
            return this;
        }

        public ReciboProvisorioServicoNacional ComAliquotaEfetivaIbsEstadual(string aliquotaEfetivaIbsEstadual)
        {
            AliquotaEfetivaIbsEstadual = aliquotaEfetivaIbsEstadual;
            return this;
        }

        public ReciboProvisorioServicoNacional ComAliquotaIbsMunicipal(string aliquotaIbsMunicipal)
        {
            AliquotaIbsMunicipal = aliquotaIbsMunicipal;
            return this;
        }

        public ReciboProvisorioServicoNacional ComPercReducaoIbsMunicipal(string percReducaoIbsMunicipal)
        {
            PercReducaoIbsMunicipal = percReducaoIbsMunicipal;
            return this;
        }

        public ReciboProvisorioServicoNacional ComAliquotaEfetivaIbsMunicipal(string aliquotaEfetivaIbsMunicipal)
        {
            AliquotaEfetivaIbsMunicipal = aliquotaEfetivaIbsMunicipal;
            return this;
        }

        public ReciboProvisorioServicoNacional ComAliquotaCbs(string aliquotaCbs)
        {
            AliquotaCbs = aliquotaCbs;
            return this;
        }

        public ReciboProvisorioServicoNacional ComPercReducaoCbs(string percReducaoCbs)
        {
            PercReducaoCbs = percReducaoCbs;
            return this;
        }

        public ReciboProvisorioServicoNacional ComAliquotaEfetivaCbs(string aliquotaEfetivaCbs)
        {
            AliquotaEfetivaCbs = aliquotaEfetivaCbs;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorTotalNfIbsCbs(string valorTotalNfIbsCbs)
        {
            ValorTotalNfIbsCbs = valorTotalNfIbsCbs;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorIbsTotal(string valorIbsTotal)
        {
            ValorIbsTotal = valorIbsTotal;
            return this;
        }

        public ReciboProvisorioServicoNacional ComPercCredPresumidoIbs(string percCredPresumidoIbs)
        {
            PercCredPresumidoIbs = percCredPresumidoIbs;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorCredPresumidoIbs(string valorCredPresumidoIbs)
        {
            ValorCredPresumidoIbs = valorCredPresumidoIbs;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorDifIbsEstadual(string valorDifIbsEstadual)
        {
            ValorDifIbsEstadual = valorDifIbsEstadual;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorIbsEstadual(string valorIbsEstadual)
        {
            ValorIbsEstadual = valorIbsEstadual;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorDifIbsMunicipal(string valorDifIbsMunicipal)
        {
            ValorDifIbsMunicipal = valorDifIbsMunicipal;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorIbsMunicipal(string valorIbsMunicipal)
        {
            ValorIbsMunicipal = valorIbsMunicipal;
            return this;
        }

        public ReciboProvisorioServicoNacional ComPercCredPresumidoCbs(string percCredPresumidoCbs)
        {
            PercCredPresumidoCbs = percCredPresumidoCbs;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorCredPresumidoCbs(string valorCredPresumidoCbs)
        {
            ValorCredPresumidoCbs = valorCredPresumidoCbs;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorDifCbs(string valorDifCbs)
        {
            ValorDifCbs = valorDifCbs;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorCbs(string valorCbs)
        {
            ValorCbs = valorCbs;
            return this;
        }

        public ReciboProvisorioServicoNacional ComAliquotaEfetivaRegIbsEstadual(string aliquotaEfetivaRegIbsEstadual)
        {
            AliquotaEfetivaRegIbsEstadual = aliquotaEfetivaRegIbsEstadual;
            return this;
        }      

        public ReciboProvisorioServicoNacional ComValorTribRegIbsEstadual(string valorTribRegIbsEstadual)
        {
            ValorTribRegIbsEstadual = valorTribRegIbsEstadual;
            return this;
        }

        public ReciboProvisorioServicoNacional ComAliquotaEfetivaRegIbsMunicipal(string aliquotaEfetivaRegIbsMunicipal)
        {
            AliquotaEfetivaRegIbsMunicipal = aliquotaEfetivaRegIbsMunicipal;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorTribRegIbsMunicipal(string valorTribRegIbsMunicipal)
        {
            ValorTribRegIbsMunicipal = valorTribRegIbsMunicipal;
            return this;
        }

        public ReciboProvisorioServicoNacional ComAliquotaEfetivaRegCbs(string aliquotaEfetivaRegCbs)
        {
            AliquotaEfetivaRegCbs = aliquotaEfetivaRegCbs;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorTribRegCbs(string valorTribRegCbs)
        {
            ValorTribRegCbs = valorTribRegCbs;
            return this;
        }

        public ReciboProvisorioServicoNacional ComIbsEstadualCompraGov(string ibsEstadualCompraGov)
        {
            IbsEstadualCompraGov = ibsEstadualCompraGov;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorIbsEstadualCompraGov(string valorIbsEstadualCompraGov)
        {
            ValorIbsEstadualCompraGov = valorIbsEstadualCompraGov;
            return this;
        }

        public ReciboProvisorioServicoNacional ComIbsMunicipalCompraGov(string ibsMunicipalCompraGov)
        {
            IbsMunicipalCompraGov = ibsMunicipalCompraGov;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorIbsMunicipalCompraGov(string valorIbsMunicipalCompraGov)
        {
            ValorIbsMunicipalCompraGov = valorIbsMunicipalCompraGov;
            return this;
        }

        public ReciboProvisorioServicoNacional ComCbsCompraGov(string cbsCompraGov)
        {
            CbsCompraGov = cbsCompraGov;
            return this;
        }

        public ReciboProvisorioServicoNacional ComValorCbsCompraGov(string valorCbsCompraGov)
        {
            ValorCbsCompraGov = valorCbsCompraGov;
            return this;
        }

        /// <summary>
        /// Property data is written as a block. Each of these properties is always emitted, so an
        /// unset field still appears as an empty Name= line.
        /// </summary>
        public ReciboProvisorioServicoNacional ComInscricaoFiscalImovel(string inscricaoFiscalImovel)
        {
            InscricaoFiscalImovel = inscricaoFiscalImovel;
            return this;
        }

        public ReciboProvisorioServicoNacional ComCodigoCib(string codigoCib)
        {
            CodigoCib = codigoCib;
            return this;
        }

        public ReciboProvisorioServicoNacional ComEnderecoImovel(string enderecoImovel)
        {
            EnderecoImovel = enderecoImovel;
            return this;
        }

        public ReciboProvisorioServicoNacional ComCepImovel(string cepImovel)
        {
            CepImovel = cepImovel;
            return this;
        }

        public ReciboProvisorioServicoNacional ComCodigoPostalImovel(string codigoPostalImovel)
        {
            CodigoPostalImovel = codigoPostalImovel;
            return this;
        }

        public ReciboProvisorioServicoNacional ComDescricaoCidadeImovel(string descricaoCidadeImovel)
        {
            DescricaoCidadeImovel = descricaoCidadeImovel;
            return this;
        }

        public ReciboProvisorioServicoNacional ComUfImovel(string ufImovel)
        {
            UfImovel = ufImovel;
            return this;
        }

        public ReciboProvisorioServicoNacional ComNumeroImovel(string numeroImovel)
        {
            NumeroImovel = numeroImovel;
            return this;
        }

        public ReciboProvisorioServicoNacional ComComplementoImovel(string complementoImovel)
        {
            ComplementoImovel = complementoImovel;
            return this;
        }

        public ReciboProvisorioServicoNacional ComBairroImovel(string bairroImovel)
        {
            BairroImovel = bairroImovel;
            return this;
        }

        /// <summary>
        /// Formats only the date. An unset field formats DateTime's default value, and because the
        /// result is never empty it is still written.
        /// </summary>
        public string DataEmissaoDps 
        { 
            get 
            { 
                return _dataEmissaoDps.ToString("yyyy-MM-dd"); 
            } 
        }

        public string SerieDps
        {
            get;
            protected set;
        }

        public long NumeroDps
        {
            get
            {
                return _sequencia;
            }
        }

        public string Competencia
        {
            get
            {
                return _dataCompetencia.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Fixed to "1" for every receipt, so Obter always writes TipoEmitente=1.
        /// </summary>
        public string TipoEmitente
        {
            get
            {
                return "1"; //Prestador
            }
        }

        public int CodigoCidadeEmitente
        {
            get;
            protected set;
        }

        /// <summary>
        /// Read from the lote each time it is accessed. With no lote set, this getter throws, and
        /// the reflective read in Obter surfaces that as an exception.
        /// </summary>
        public string CpfCnpjPrestador
        {
            get
            {
                return _lote.CpfCnpjRemetente;
            }
        }

        public string InscricaoMunicipalPrestador
        {
            get
            {
                return _lote.InscricaoMunicipalRemetente;
            }
        }

        /// <summary>
        /// Always empty, so Obter never writes RazaoSocialPrestador.
        /// </summary>
        public string RazaoSocialPrestador
        {
            get
            {
                return string.Empty;
            }
        }

        public string CodigoCidadePrestador
        {
            get;
            protected set;
        }

        public string CepPrestador
        {
            get;
            protected set;
        }

        public string PaisPrestador
        {
            get;
            protected set;
        }

        public string DescricaoCidadePrestador
        {
            get;
            protected set;
        }

        public string EnderecoPrestador
        {
            get;
            protected set;
        }

        public string FinalidadeNFSe
        {
            get;
            protected set;
        }

        public string NumeroPrestador
        {
            get;
            protected set;
        }

        public string ComplementoPrestador
        {
            get;
            protected set;
        }

        public string BairroPrestador
        {
            get;
            protected set;
        }

        public string TelefonePrestador
        {
            get;
            protected set;
        }

        public string EmailPrestador
        {
            get;
            protected set;
        }

        public int OptanteSimplesNacional
        {
            get
            {
                return _optanteSimplesNacional;
            }
        }

        public string RegimeApuracaoTributaria
        {
            get;
            protected set;
        }

        public string TipoCST
        {
            get;
            protected set;
        }

        public string TipoRetPisCofins
        {
            get;
            protected set;
        }

        /// <summary>
        /// An int property that shares its name with the enum type, which is why the switch below
        /// qualifies the enum as Enum.RegimeEspecialTributacao. The code is recomputed on every
        /// read, and 0 is written like any other value.
        /// </summary>
        public int RegimeEspecialTributacao
        {
            get
            {
                return RetornarRegimeEspecialTributacao(_regimeEspecialTributacao);
            }
        }

        /// <summary>
        /// Maps the enum to a numeric code: SociedadeProfissionais gives 1, Cooperativa 2,
        /// Autonomos 3, MicroempresarioPequenoPorte and SimplifiedTaxationScheme 5,
        /// MicroempresarioPequenoPorteMEI 6, and anything else 0. No member yields 4.
        /// </summary>
        private int RetornarRegimeEspecialTributacao(RegimeEspecialTributacao regimeEspecialTributacao)
        {
            switch (regimeEspecialTributacao)
            {
                case Enum.RegimeEspecialTributacao.Autonomos:
                    return 3;
                case Enum.RegimeEspecialTributacao.Cooperativa:
                    return 2;
                case Enum.RegimeEspecialTributacao.MicroempresarioPequenoPorteMEI:
                    return 6;
                case Enum.RegimeEspecialTributacao.SociedadeProfissionais:
                    return 1;
                case Enum.RegimeEspecialTributacao.MicroempresarioPequenoPorte:
                case Enum.RegimeEspecialTributacao.SimplifiedTaxationScheme:
                    return 5;
                default:
                    return 0;
            }
        }

        public string TipoImunidade
        {
            get
            {
                return RetornarTipoImunidade();
            }
        }

        /// <summary>
        /// Returns null, which makes Obter omit the field, unless the exigibility is the
        /// immunity-suspended value. Only then is the immunity type mapped: NaoTemImunidade gives
        /// "0" and unlisted members fall to "5". The "0" is still written, because this property
        /// has no zero attribute.
        /// </summary>
        private string RetornarTipoImunidade()
        {
            if (_indicadorExigibilidade != Enum.IndicadorExigibilidade.ExigibilidadeSuspendedaporImunidade)
            {
                return null;
            }

            switch (_tipoImunidade)
            {
                case Enum.TipoImunidade.NaoTemImunidade:
                    return "0";
                case Enum.TipoImunidade.ImunidadeIPI:
                    return "1";
                case Enum.TipoImunidade.ImunidadeICMS:
                    return "2";
                case Enum.TipoImunidade.ImunidadeISS:
                    return "3";
                case Enum.TipoImunidade.ImunidadeRendasServicosFuncoesDelegadasSenacSescCOFINS:
                    return "4";
                default:
                    return "5";
            }
        }

        public string InscricaoMunicipalTomador
        {
            get;
            protected set;
        }

        public string RazaoSocialTomador
        {
            get;
            protected set;
        }

        public string DocTomadorEstrangeiro
        {
            get;
            protected set;
        }

        /// <summary>
        /// VerificarValorZero makes Obter drop this field when it prints as "0", which is also its
        /// value when no city was set.
        /// </summary>
        [VerificarValorZero]
        public int CodigoCidadeTomador
        {
            get;
            protected set;
        }

        public string CepTomador
        {
            get;
            protected set;
        }

        /// <summary>
        /// The same zero filter applied to a string: only the exact texts "0" and "0,00" are
        /// dropped, so "00" or "0.00" would still be written.
        /// </summary>
        [VerificarValorZero]
        public string PaisTomador
        {
            get;
            protected set;
        }

        public string RegiaoTomador
        {
            get;
            protected set;
        }

        public string DescricaoCidadeTomador
        {
            get;
            protected set;
        }

        public string EnderecoTomador
        {
            get;
            protected set;
        }

        public string NumeroTomador
        {
            get;
            protected set;
        }

        public string ComplementoTomador
        {
            get;
            protected set;
        }

        public string BairroTomador
        {
            get;
            protected set;
        }

        public string TelefoneTomador
        {
            get;
            protected set;
        }

        public string EmailTomador
        {
            get;
            protected set;
        }

        public string CodigoCidadePrestacao
        {
            get;
            protected set;
        }

        public string CodigoPaisPrestacao
        {
            get;
            protected set;
        }

        public string CodigoItemListaServico
        {
            get;
            protected set;
        }

        public string CodigoTributacaoMunicipio
        {
            get;
            protected set;
        }

        public string DiscriminacaoServico
        {
            get;
            protected set;
        }

        public string CodigoNbs
        {
            get;
            protected set;
        }

        public string InformacoesComplementares
        {
            get;
            protected set;
        }

        /// <summary>
        /// Invariant culture keeps a dot as the decimal separator and preserves the decimal's
        /// scale, so 1234.50m is written as 1234.50 whatever the machine culture is. Only the
        /// header amount appears here; item amounts are emitted by the items themselves.
        /// </summary>
        public string ValorServicos
        {
            get
            {
                return _valorServicos.ToString(CultureInfo.InvariantCulture);
            }
        }

        public string DescontoIncondicionado
        {
            get
            {
                return _descontoIncondicionado.ToString(CultureInfo.InvariantCulture);
            }
        }

        public string DescontoCondicionado
        {
            get
            {
                return _descontoCondicionado.ToString(CultureInfo.InvariantCulture);
            }
        }

        public string ValorDeducoes
        {
            get
            {
                return _valorDeducoes.ToString(CultureInfo.InvariantCulture);
            }
        }

        public int TipoTributacaoIss
        {
            get
            {
                return _tipoTributacao;
            }
        }

        public string AliquotaIss
        {
            get
            {
                return _aliquotaIss.ToString(CultureInfo.InvariantCulture);
            }
        }

        public int TipoRetIss
        {
            get
            {
                return _issRetido;
            }
        }

        /// <summary>
        /// Exposed as a decimal, so Obter calls ToString() without a culture. On a comma-decimal
        /// culture, 12.5m becomes "12,5", while the neighbouring string amounts use a dot.
        /// </summary>
        public decimal ValorCP
        {
            get
            {
                return _valorCpp;
            }
        }

        public string ValorBCPisCofins
        {
            get
            {
                return _valorBCPisCofins.ToString(CultureInfo.InvariantCulture);
            }
        }

        public string ValorPis
        {
            get
            {
                return _valorPis.ToString(CultureInfo.InvariantCulture);
            }
        }

        public string ValorCofins
        {
            get
            {
                return _valorCofins.ToString(CultureInfo.InvariantCulture);
            }
        }

        public string AliquotaPis
        {
            get
            {
                return _aliquotaPis.ToString(CultureInfo.InvariantCulture);
            }
        }

        public string AliquotaCofins
        {
            get
            {
                return _aliquotaCofins.ToString(CultureInfo.InvariantCulture);
            }
        }

        public string ValorIrrf
        {
            get
            {
                return _valorIrrf.ToString(CultureInfo.InvariantCulture);
            }
        }

        public string ValorCsll
        {
            get
            {
                return _valorCsll.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// These totals and percentages pass through unchanged apart from invariant formatting.
        /// Nothing here derives them from the service value or checks them against it.
        /// </summary>
        public string ValorTotalTribFed
        {
            get
            {
                return _valorTotalTributacaoFederal.ToString(CultureInfo.InvariantCulture);
            }
        }

        public string ValorTotalTribEst
        {
            get
            {
                return _valorTotalTributacaoEstadual.ToString(CultureInfo.InvariantCulture);
            }
        }

        public string ValorTotalTribMun
        {
            get
            {
                return _valorTotalTributacaoMunicipal.ToString(CultureInfo.InvariantCulture);
            }
        }

        public string ValorPercTotalTribFed
        {
            get
            {
                return _percentualTotalTributacaoFederal.ToString(CultureInfo.InvariantCulture);
            }
        }

        public string ValorPercTotalTribEst
        {
            get
            {
                return _percentualTotalTributacaoEstadual.ToString(CultureInfo.InvariantCulture);
            }
        }

        public string ValorPercTotalTribMun
        {
            get
            {
                return _percentualTotalTributacaoMunicipal.ToString(CultureInfo.InvariantCulture);
            }
        }

        public string ValorPercAliqSN
        {
            get
            {
                return _percentualSimplesNacional.ToString(CultureInfo.InvariantCulture);
            }
        }

        [VerificarValorZeroGerarCampoVazio]
        public string CodigoObra
        {
            get;
            protected set;
        }

        public string CepObra
        {
            get;
            protected set;
        }

        public string NomeCidadeObra
        {
            get;
            protected set;
        }

        public string EnderecoObra
        {
            get;
            protected set;
        }

        public string NumeroEndObra
        {
            get;
            protected set;
        }

        public string ComplementoObra
        {
            get;
            protected set;
        }

        public string BairroObra
        {
            get;
            protected set;
        }

        public string IdEvento
        {
            get;
            protected set;
        }

        public string DescricaoEvento
        {
            get;
            protected set;
        }

        public string DataInicioEvento
        {
            get;
            protected set;
        }

        public string DataFimEvento
        {
            get;
            protected set;
        }

        public string CodigoOperacao
        {
            get;
            protected set;
        }

        public string OperacaoPessoal
        {
            get;
            protected set;
        }

        [VerificarValorZero]
        public int TipoOperacao
        {
            get;
            protected set;
        }

        [VerificarValorZero]
        public int TipoEnteGovernamental
        {
            get;
            protected set;
        }

        public string NifDestinatario
        {
            get;
            protected set;
        }

        public string NifTomador
        {
            get; 
            protected set;
        }

        public string CodigoNifTomador
        {
            get;
            protected set;
        }

        /// <summary>
        /// Always "0", and VerificarValorZeroGerarCampoVazio turns that into an empty value. Every
        /// receipt therefore carries the line MotivoNaoNifDestinatario= with nothing after the
        /// equals sign.
        /// </summary>
        [VerificarValorZeroGerarCampoVazio]
        public string MotivoNaoNifDestinatario
        {
            get
            {
                return "0";
            }
        }

        public string IndicadorDestinatario
        {
            get;
            protected set;
        }

        public int? CodigoModoPrestacao
        {
            get;
            protected set;
        }

        public int? CodigoVinculoPrestacao
        {
            get;
            protected set;
        }

        public string TipoMoedaEstrangeira
        {
            get;
            protected set;
        }

        public decimal? ValorServicosEstrangeiro
        {
            get;
            protected set;
        }

        public string TipoFomentoPrestador
        {
            get;
            protected set;
        }

        public string TipoFomentoTomador
        {
            get;
            protected set;
        }

        /// <summary>
        /// Nullable ints: null is omitted, and any number, including 0, is written.
        /// </summary>
        public int? TipoMovimentacaoBens { get; protected set; }

        public int? TipoMDIC { get; protected set; }

        public string SituacaoTributariaIbsCbs
        {
            get;
            protected set;
        }

        public string ClassificacaoTributariaIbsCbs
        {
            get;
            protected set;
        }

        public string CodigoCreditoPresumidoIbsCbs
        {
            get;
            protected set;
        }

        /// <summary>
        /// GerarCampoMesmoSemInformacao forces output even when the value is null or empty, which
        /// gives SituacaoTributariaRegularIbsCbs= in that case.
        /// </summary>
        [GerarCampoMesmoSemInformacao]
        public string SituacaoTributariaRegularIbsCbs
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string ClassifTributariaRegularIbsCbs
        {
            get;
            protected set;
        }

        /// <summary>
        /// A decimal, not a string: written with the current culture and always present, as 0 when
        /// unset.
        /// </summary>
        public decimal ValorPercDiferimentoEstadual
        {
            get;
            protected set;
        }

        public decimal ValorPercDiferimentoMunicipal
        {
            get;
            protected set;
        }

        public decimal ValorPercDiferimentoCbs
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string MunicipioIncidenciaIbsCbs
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string PercReducaoIbsCbs
        {
            get;
            protected set;
        }

        /// <summary>
        /// No Com method in this class assigns it, so, because of its attribute, Obter writes it as
        /// ValorDeducoesIbsCbs= on every receipt.
        /// </summary>
        [GerarCampoMesmoSemInformacao]
        public string ValorDeducoesIbsCbs
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string BaseCalculoIbsCbs
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string AliquotaIbsEstadual
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string PercReducaoIbsEstadual
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string AliquotaEfetivaIbsEstadual
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string AliquotaIbsMunicipal
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string PercReducaoIbsMunicipal
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string AliquotaEfetivaIbsMunicipal
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string AliquotaCbs
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string PercReducaoCbs
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string AliquotaEfetivaCbs
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string ValorTotalNfIbsCbs
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string ValorIbsTotal
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string PercCredPresumidoIbs
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string ValorCredPresumidoIbs
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string ValorDifIbsEstadual
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string ValorIbsEstadual
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string ValorDifIbsMunicipal
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string ValorIbsMunicipal
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string PercCredPresumidoCbs
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string ValorCredPresumidoCbs
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string ValorDifCbs
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string ValorCbs
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string AliquotaEfetivaRegIbsEstadual
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string ValorTribRegIbsEstadual
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string AliquotaEfetivaRegIbsMunicipal
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string ValorTribRegIbsMunicipal
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string AliquotaEfetivaRegCbs
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string ValorTribRegCbs
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string IbsEstadualCompraGov
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string ValorIbsEstadualCompraGov
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string IbsMunicipalCompraGov
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string ValorIbsMunicipalCompraGov
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string CbsCompraGov
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string ValorCbsCompraGov
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string InscricaoFiscalImovel
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string CodigoCib
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string EnderecoImovel
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string NumeroImovel
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string ComplementoImovel
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string BairroImovel
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string CepImovel
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string CodigoPostalImovel
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string DescricaoCidadeImovel
        {
            get;
            protected set;
        }

        [GerarCampoMesmoSemInformacao]
        public string UfImovel
        {
            get;
            protected set;
        }

        /// <summary>
        /// The only way to obtain an instance. It returns an empty builder with no lote, so ComLote
        /// has to be called before Obter.
        /// </summary>
        public static ReciboProvisorioServicoNacional Criar()
        {
            return new ReciboProvisorioServicoNacional();
        }

        /// <summary>
        /// Produces the output lines: INCLUIRDPS, then one line per qualifying public property in
        /// whatever order reflection returns them, then each item's lines in list order, then
        /// SALVARDPS. Reading the properties does not change this instance.
        /// </summary>
        public IEnumerable<string> Obter()
        {
            var dps = new List<string> { "INCLUIRDPS" };

            // GetProperties returns every public property, including CpfCnpjTomador and the
            // computed ones. Adding a public property to this class therefore adds a line to the
            // output unless its value is null or empty.
            foreach (var property in this.GetType().GetProperties().ToList())
            {
                // Each value goes through its own ToString(): strings pass unchanged, ints print
                // as digits, and decimal and nullable properties use the current culture. A null
                // property value stays null and counts as empty.
                var value = property.GetValue(this)?.ToString();
                // Empty values are dropped unless the property carries
                // GerarCampoMesmoSemInformacao. For example, a null AliquotaCbs is still written,
                // as AliquotaCbs=.
                if (!string.IsNullOrEmpty(value) || property.GetCustomAttributes(typeof(GerarCampoMesmoSemInformacao), false).Any())
                {
                    // ForcarGeracaoTagXml takes precedence over the zero checks: the line is
                    // written with an @ before the name, as @Name=value, whatever the value is.
                    if (property.GetCustomAttributes(typeof(ForcarGeracaoTagXml), false).Any())
                    {
                        dps.Add(string.Format("@{0}={1}", property.Name, value));
                    }
                    else
                    {
                        // VerificarValorZero drops the line when the text is exactly "0" or
                        // "0,00". For example, TipoOperacao left at 0 is skipped, while
                        // TipoOperacao set to 2 gives TipoOperacao=2.
                        if (property.GetCustomAttributes(typeof(VerificarValorZero), false).Any())
                        {
                            if (!(value == "0" || value == "0,00"))
                            {
                                dps.Add(string.Format("{0}={1}", property.Name, value));
                            }
                        }
                        else
                        {
                            // VerificarValorZeroGerarCampoVazio keeps the line but blanks a zero
                            // value, so a CodigoObra of "0" becomes CodigoObra= and a CodigoObra
                            // of "15" stays CodigoObra=15.
                            if (property.GetCustomAttributes(typeof(VerificarValorZeroGerarCampoVazio), false).Any())
                            {
                                if (value == "0" || value == "0,00")
                                {
                                    dps.Add(string.Format("{0}=", property.Name));
                                }
                                else
                                {
                                    dps.Add(string.Format("{0}={1}", property.Name, value));
                                }
                            }
                            else
                            {
                                // All other properties are written as Name=value, including a
                                // GerarCampoMesmoSemInformacao property whose empty value then
                                // yields Name=.
                                dps.Add(string.Format("{0}={1}", property.Name, value));
                            }
                        }
                    }
                }
            }

            // Item lines follow all header lines. Each item contributes whatever its own Obter
            // returns, flattened in list order; with no items, nothing is added here.
            if (HelperObject.IsNotNull(_itens))
            {
                dps.AddRange(_itens.SelectMany(rps => rps.Obter()));
            }

            // SALVARDPS always closes the list, so even the shortest output has the two framing
            // lines around the header fields.
            dps.Add("SALVARDPS");

            return dps;
        }

        /// <summary>
        /// The total service value: the header amount plus each item's own ObterValorServicos, with
        /// no items counting as 0. For example, a header of 100 and two items of 30 and 20 give
        /// 150. The ValorServicos property, by contrast, outputs only the header amount.
        /// </summary>
        public decimal ObterValorServicos()
        {
            return _valorServicos + (_itens?.Sum(x => x.ObterValorServicos()) ?? 0);
        }

        /// <summary>
        /// Returns only the header deductions as a raw decimal. Unlike ObterValorServicos, it adds
        /// nothing from the items.
        /// </summary>
        public decimal ObterValorDeducoes()
        {
            return _valorDeducoes;
        }
    }
}
