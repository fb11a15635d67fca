/*
 * Holds one provisional service receipt and turns it into a flat list of text commands. Obter
 * starts with INCLUIRRPS, adds a name=value entry for each public property whose text is
 * non-empty, appends each item's entries and ends with SALVARRPS. Values sit in private fields and
 * are formatted by getters on every read, many of them depending on PadraoNfse, so the output
 * reflects the state when Obter runs. Marker attributes on properties decide whether a zero is
 * dropped, whether the name gets an @ prefix, or whether an empty value is written.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{
    public partial class ReciboProvisorioServico
    {
        /// <summary>
        /// Private, so Criar is the only way to obtain an instance.
        /// </summary>
        private ReciboProvisorioServico()
        {
        }

        /// <summary>
        /// Supplies the three prestador identity getters; nothing else in the class reads it.
        /// </summary>
        private Lote _lote;
        private long _sequencia;
        private DateTime _dataEmissao;
        private bool _optanteSimplesNacional;
        private bool _incentivadorCultural;
        private bool _incentivoFiscal;
        private TipoTributacaoIss _tipoTributacao;
        private NaturezaTributacaoIss _naturezaTributacao;
        private RegimeEspecialTributacao _regimeEspecialTributacao;
        private bool _cancelada;
        private DateTime _dataCompetencia;
        /// <summary>
        /// Kept as text because MunicipioIncidencia returns it directly or replaces it with "0".
        /// </summary>
        private string _municipioIncidencia;
        private decimal _valorServicos;
        private decimal _valorDeducoes;
        private decimal _valorPis;
        private decimal _valorCofins;
        private decimal _valorInss;
        private decimal _valorIr;
        private decimal _valorCsll;
        private decimal _valorPisCofinsCsll;
        private decimal _valorIss;
        private decimal _valorIssRetido;
        private decimal _outrasRetencoes;
        private decimal _baseCalculo;
        private decimal _descontoIncondicionado;
        private decimal _descontoCondicionado;
        private decimal _valorUnitarioServico;
        private decimal _valorIssServico;
        private decimal _aliquotaIss;
        private decimal _aliquotaPis;
        private decimal _aliquotaCofins;
        private decimal _aliquotaInss;
        private decimal _aliquotaIr;
        private decimal _aliquotaCsll;
        private DateTime _dataEmissaoNfseSubstituida;
        private decimal _percentualDeduzir;
        private decimal _valorTotalReferencia;
        private DateTime _dataEmissaoNfse;
        private decimal _valorLiquidoNfse;
        private decimal _quantidadeServicos;
        private int _codigoClassificacao;
        /// <summary>
        /// Null until AdicionarItens receives a non-empty list. Obter and ObterBaseCalculo both
        /// treat null as no items.
        /// </summary>
        private List<Item> _itens;
        private string _tipoRps;
        private decimal _outrosDescontos;
        private decimal _totalRetencoes;
        private int _issRetido;
        /// <summary>
        /// Left at default(PadraoNfse) unless ComPadraoNfse is called. Every pattern switch then
        /// falls into whichever case that value matches.
        /// </summary>
        private PadraoNfse _padraoNfse;
        private decimal _descontoIncondicionadoServico;
        private decimal _aliquotaIbsEstadual;
        private decimal _aliquotaIbsMunicipal;
        private decimal _aliquotaCbs;
        private decimal _valorBCPisCofins;
        private TipoImunidade _tipoImunidade;
        private DateTime _dataInicioObra;
        private decimal _aliquotaPisProprio;
        private decimal _aliquotaCofinsProprio;
        private decimal _valorPisProprio;
        private decimal _valorCofinsProprio;
        private decimal _percentualSimplesNacional;

        /// <summary>
        /// Starts as an empty string rather than null. With no tomador set, TipoDocumentoTomador
        /// therefore returns "2" and DescricaoDocumentoTomador "CNPJ" in their default branches;
        /// only an explicit null makes them empty.
        /// </summary>
        public string CpfCnpjTomador { get; protected set; } = string.Empty;

        public long NumeroRps => _sequencia;

        public string SerieRps { get; protected set; }

        public string TipoRps => _tipoRps;

        /// <summary>
        /// RioBranco, CriciumaIss, CabedeloIssBarueri, IA and Pereira get the date only.
        /// CampinasIssDSF gets yyyy-MM-dd HH:mm:ss, and every other pattern gets dd/MM/yyyy
        /// HH:mm:ss.
        /// </summary>
        public string DataEmissao
        {
            get
            {
                switch (_padraoNfse)
                {
                    case PadraoNfse.RioBranco:
                    case PadraoNfse.CriciumaIss:
                    case PadraoNfse.CabedeloIssBarueri:
                    case PadraoNfse.IA:
                    case PadraoNfse.Pereira:
                        return _dataEmissao.ToString("dd/MM/yyyy");
                    case PadraoNfse.CampinasIssDSF:
                        return _dataEmissao.ToString("yyyy-MM-dd HH:mm:ss");
                    default:
                        return _dataEmissao.ToString("dd/MM/yyyy HH:mm:ss");
                }
            }
        }

        /// <summary>
        /// Derived from the emission date, not from a separate due date: yyyy-MM-dd for
        /// CampinasIssDSF and dd/MM/yyyy otherwise.
        /// </summary>
        public string DataVencimento
        {
            get
            {
                switch (_padraoNfse)
                {
                    case PadraoNfse.CampinasIssDSF:
                        return _dataEmissao.ToString("yyyy-MM-dd");
                    default:
                        return _dataEmissao.ToString("dd/MM/yyyy");
                }
            }
        }

        /// <summary>
        /// These 1/2 mappings never produce 0 or empty text, so the three flags are always emitted.
        /// </summary>
        public int OptanteSimplesNacional => _optanteSimplesNacional ? 1 : 2;

        public int IncentivadorCultural => _incentivadorCultural ? 1 : 2;

        public int IncentivoFiscal => _incentivoFiscal ? 1 : 2;

        public int TipoTributacao => (int)_tipoTributacao;

        public int NaturezaTributacao => (int)_naturezaTributacao;

        public int RegimeEspecialTributacao => (int)_regimeEspecialTributacao;

        public int SituacaoNota => _cancelada ? 2 : 1;

        public string MotCancelamento { get; protected set; }

        public string NumeroRpsSubstituido { get; protected set; }
        public string SerieRpsSubstituido => string.IsNullOrEmpty(NumeroRpsSubstituido) ? string.Empty : "NF";
        public string TipoRpsSubstituido => string.IsNullOrEmpty(NumeroRpsSubstituido) ? string.Empty : "RPS";
        public string UnidadeServico { get; protected set; }

        /// <summary>
        /// QuantidadeServicos has no zero check, so an unset quantity is emitted as "0".
        /// </summary>
        public string QuantidadeServicos => FormatarValor(_quantidadeServicos);

        public int IssRetido => _issRetido;

        /// <summary>
        /// VerificarValorZero makes Obter drop the property when its text is "0" or "0,00". An int
        /// property left unset reads 0 and is therefore omitted.
        /// </summary>
        [VerificarValorZero]
        public int TipoRetIss { get; protected set; }

        public string CodigoItemListaServico { get; protected set; }

        [VerificarValorZero]
        public string CodigoServicoNacional { get; protected set; }

        [VerificarValorZero]
        public string CodigoContribuinte { get; protected set; }

        public string CodigoSubItemListaServico { get; protected set; }

        public string CodigoCnae { get; protected set; }
        public string CodigoNbs { get; protected set; }
        /// <summary>
        /// FinalidadeNFSe, PercentualCargaTributMunicipal and IndicadorDestinatario are constant 0
        /// with no zero check, so Obter always emits them as =0.
        /// </summary>
        public int FinalidadeNFSe => 0;

        public string CodigoTributacaoMunicipio { get; protected set; }

        [VerificarValorZeroAoForcarGeracaoTagXml]
        public string NaturezaOperacao { get; protected set; }

        public string DiscriminacaoServico { get; protected set; }

        public string RegimeApuracaoTributaria { get; protected set; }

        public int PercentualCargaTributMunicipal => 0;

        public int IndicadorDestinatario => 0;

        public string DescricaoRPS { get; protected set; }

        public string CodigoCidadePrestacao { get; protected set; }

        public string DescricaoCidadePrestacao { get; protected set; }

        public int ExigibilidadeISS { get; protected set; }

        /// <summary>
        /// FormatarValor turns any zero decimal into "0", which the zero check then drops.
        /// </summary>
        [VerificarValorZero]
        public string ValorBCPisCofins => FormatarValor(_valorBCPisCofins);

        [VerificarValorZero]
        public int AnexoSimplesNacional { get; protected set; }

        /// <summary>
        /// With ForcarGeracaoTagXml, any non-empty value is written with an @ prefix and no zero
        /// test. Values outside exigibility 6 or 7 were already turned into null by the setter.
        /// </summary>
        [ForcarGeracaoTagXml]
        public string NumeroProcesso { get; protected set; }

        [VerificarValorZero]
        public string MunicipioIncidencia => ExigibilidadeISS.Equals(2) ? "0" : _municipioIncidencia;

        /// <summary>
        /// RioBranco and CriciumaIss take the emission date, not the competence date, with
        /// date-only format. CampinasIssDSF and the default keep the time.
        /// </summary>
        public string Competencia
        {
            get
            {
                switch (_padraoNfse)
                {
                    case PadraoNfse.RioBranco:
                    case PadraoNfse.CriciumaIss:
                        return _dataEmissao.ToString("dd/MM/yyyy");
                    case PadraoNfse.CampinasIssDSF:
                        return _dataCompetencia.ToString("yyyy-MM-dd HH:mm:ss");
                    default:
                        return _dataCompetencia.ToString("dd/MM/yyyy HH:mm:ss");
                }
            }
        }
        /// <summary>
        /// Null unless the taxation type is RetidoFontePagador; Obter omits a null value. Otherwise
        /// the result is 1 when there is no intermediary and 2 when CpfCnpjIntermediario is
        /// non-blank.
        /// </summary>
        public int? ResponsavelRetencao
        {
            get
            {
                if (_tipoTributacao != TipoTributacaoIss.RetidoFontePagador)
                    return null;

                return string.IsNullOrWhiteSpace(CpfCnpjIntermediario) ? 1 : 2;
            }
        }

        /// <summary>
        /// Both branches test the same two taxable types and differ only in the code style:
        /// Criciuma uses "1"/"2", every other pattern uses "S"/"N".
        /// </summary>
        public string Tributavel
        {
            get
            {
                switch (_padraoNfse)
                {
                    case PadraoNfse.Criciuma:
                        return _tipoTributacao == TipoTributacaoIss.TributavelDentroMunicipio ||
                               _tipoTributacao == TipoTributacaoIss.TributavelForaMunicipio
                            ? "1"
                            : "2";

                    default:
                        return _tipoTributacao == TipoTributacaoIss.TributavelDentroMunicipio ||
                               _tipoTributacao == TipoTributacaoIss.TributavelForaMunicipio
                            ? "S"
                            : "N";
                }
            }
        }

        public string CodigoPais { get; protected set; }

        /// <summary>
        /// Any intermediary gives J. Without one, IsencaoIss or Imune give C, then deductions above
        /// 0 give B, and otherwise A. Example: no intermediary, taxable type, deductions 10 gives
        /// B.
        /// </summary>
        public string Operacao
        {
            get
            {
                if (string.IsNullOrWhiteSpace(CpfCnpjIntermediario))
                {
                    if (_tipoTributacao == TipoTributacaoIss.IsencaoIss ||
                        _tipoTributacao == TipoTributacaoIss.Imune)
                        return "C";

                    return _valorDeducoes > 0 ? "B" : "A";
                }

                return "J";
            }
        }

        public string ValorServicos => FormatarValor(_valorServicos);

        public string ValorDeducoes => FormatarValor(_valorDeducoes);

        public string ValorPis => FormatarValor(_valorPis);

        public string ValorCofins => FormatarValor(_valorCofins);

        public string ValorInss => FormatarValor(_valorInss);

        public string ValorIr => FormatarValor(_valorIr);

        public string ValorCsll => FormatarValor(_valorCsll);

        public string ValorPisCofinsCsll => FormatarValor(_valorPisCofinsCsll);

        public string AliquotaPisProprio => FormatarValor(_aliquotaPisProprio);

        public string AliquotaCofinsProprio => FormatarValor(_aliquotaCofinsProprio);

        public string ValorPisProprio => FormatarValor(_valorPisProprio);

        public string ValorCofinsProprio => FormatarValor(_valorCofinsProprio);

        public string ValorIss => FormatarValor(_valorIss);

        public string ValorIssRetido => FormatarValor(_valorIssRetido);

        /// <summary>
        /// Formatted by HelperDecimal.FormatarCampoValor with quantidadeDecimais 2 and
        /// arredondarValor false instead of FormatarValor. The result is emitted with an @ prefix
        /// unless it is "0" or "0,00".
        /// </summary>
        [VerificarValorZeroAoForcarGeracaoTagXml]
        public string TotalRetencoes => HelperDecimal.FormatarCampoValor(_totalRetencoes, quantidadeDecimais: 2, arredondarValor: false);

        public string OutrasRetencoes => FormatarValor(_outrasRetencoes);

        public string DescontoIncondicionado => FormatarValor(_descontoIncondicionado);

        /// <summary>
        /// Obter has no branch for VerificarValorZeroAoGerarTagXml, so this property is emitted
        /// like an unmarked one, including a value of "0".
        /// </summary>
        [VerificarValorZeroAoGerarTagXml]
        public string DescontoIncondicionadoServico => FormatarValor(_descontoIncondicionadoServico);

        [VerificarValorZeroAoForcarGeracaoTagXml]
        public string OutrosDescontos => FormatarValor(_outrosDescontos);

        public string DescontoCondicionado => FormatarValor(_descontoCondicionado);

        public string ValorLiquidoNfse => FormatarValor(_valorLiquidoNfse);

        public string ValorUnitarioServico => FormatarValor(_valorUnitarioServico);

        public string ValorIssServico => FormatarValor(_valorIssServico);

        /// <summary>
        /// For PadraoNfse Cabedelo or ItatibaIssDSF, a zero rate becomes "AliquotaIss=" with no
        /// value. Other patterns emit "AliquotaIss=0", and non-zero rates are emitted as usual.
        /// </summary>
        [VerificarValorZeroGerarCampoVazio]
        public string AliquotaIss => FormatarValor(_aliquotaIss);

        public string AliquotaPis => FormatarValor(_aliquotaPis);

        public string AliquotaCofins => FormatarValor(_aliquotaCofins);

        public string AliquotaInss => FormatarValor(_aliquotaInss);

        public string AliquotaIr => FormatarValor(_aliquotaIr);

        public string AliquotaCsll => FormatarValor(_aliquotaCsll);

        public string AliquotaIbsEstadual => FormatarValor(_aliquotaIbsEstadual);

        public string AliquotaIbsMunicipal => FormatarValor(_aliquotaIbsMunicipal);

        public string AliquotaCbs => FormatarValor(_aliquotaCbs);

        public string BaseCalculoIbsCbs { get; protected set; }

        public string AliquotaEfetivaIbsEstadual { get; protected set; }

        public string AliquotaEfetivaCbs { get; protected set; }

        public string ValorIbsEstadual { get; protected set; }

        public string ValorIbsMunicipal { get; protected set; }

        public string ValorIbsTotal { get; protected set; }

        public string ValorCbs { get; protected set; }

        public string ValorPercDiferimentoEstadual { get; protected set; }

        public string ValorPercDiferimentoMunicipal { get; protected set; }

        public string ValorPercDiferimentoCbs { get; protected set; }

        public string CodigoCreditoPresumidoIbsCbs { get; protected set; }

        public string MunicipioIncidenciaIbsCbs { get; protected set; }

        /// <summary>
        /// These three read the lot on every call, so ComLote must have been called before Obter
        /// collects them.
        /// </summary>
        public string CpfCnpjPrestador => _lote.CpfCnpjRemetente;

        public string InscricaoMunicipalPrestador => _lote.InscricaoMunicipalRemetente;

        public string RazaoSocialPrestador => _lote.RazaoSocialRemetente;

        /// <summary>
        /// DDDPrestador and TipoBairroTomador always return empty text and are therefore never
        /// emitted.
        /// </summary>
        public string DDDPrestador => string.Empty;

        public string TelefonePrestador { get; protected set; }

        public string EnderecoPrestador { get; protected set; }

        public string NumeroPrestador { get; protected set; }

        public string ComplementoPrestador { get; protected set; }

        public string BairroPrestador { get; protected set; }

        public int CodigoCidadePrestador { get; protected set; }

        public string DescricaoCidadePrestador { get; protected set; }

        public string EmailPrestador { get; protected set; }

        public string InscricaoEstadualPrestador { get; protected set; }

        public string CepPrestador { get; protected set; }

        /// <summary>
        /// A fixed 99 that is emitted on every RPS.
        /// </summary>
        public int SeriePrestacao => 99;

        public string RazaoSocialTomador { get; protected set; }

        public string InscricaoMunicipalTomador { get; protected set; }

        public string InscricaoEstadualTomador { get; protected set; }

        public string DocTomadorEstrangeiro { get; protected set; }

        public string TipoLogradouroTomador { get; protected set; }

        public string EnderecoTomador { get; protected set; }

        public string NumeroTomador { get; protected set; }

        public string ComplementoTomador { get; protected set; }

        public string TipoBairroTomador => string.Empty;

        public string BairroTomador { get; protected set; }

        [VerificarValorZero]
        public int CodigoCidadeTomador { get; protected set; }

        public string DescricaoCidadeTomador { get; protected set; }

        public string UfTomador { get; protected set; }

        public string CepTomador { get; protected set; }

        [VerificarValorZero]
        public int TipoTelefoneTomador { get; protected set; }

        public string DDDTomador { get; protected set; }

        public string TelefoneTomador { get; protected set; }

        public string EmailTomador { get; protected set; }

        public string TipoDocumentoTomador
        {
            get
            {
                switch (_padraoNfse)
                {
                    case PadraoNfse.RioBranco:
                        // RioBranco treats the all-zeros CPF text, or any foreign document, as
                        // code "3". Any other value is "1" when it has 11 characters and "2"
                        // otherwise, including a null CpfCnpjTomador.
                        if (CpfCnpjTomador != "00000000000" && string.IsNullOrWhiteSpace(DocTomadorEstrangeiro))
                        {
                            return CpfCnpjTomador?.Length == 11 ? "1" : "2";
                        }
                        else
                        {
                            return "3";
                        }
                    default:
                        // Outside RioBranco, a blank foreign document leads to the CPF/CNPJ length
                        // test, or to empty text when CpfCnpjTomador is null. Any foreign document
                        // gives "3".
                        if (string.IsNullOrWhiteSpace(DocTomadorEstrangeiro))
                        {
                            if (CpfCnpjTomador != null)
                            {
                                return CpfCnpjTomador?.Length == 11 ? "1" : "2";
                            }
                            return string.Empty;
                        }
                        else
                        {
                            return "3";
                        }
                }
            }
        }

        public string DescricaoDocumentoTomador
        {
            get
            {
                switch (_padraoNfse)
                {
                    // Maringa always gets an empty description, so the field is omitted for that
                    // pattern.
                    case PadraoNfse.Maringa:
                        return string.Empty;
                    default:
                        // Precedence is foreign document ("Estrangeiro"), then classification 4
                        // ("OP"), then the length test (11 characters gives "CPF", otherwise
                        // "CNPJ").
                        if (string.IsNullOrWhiteSpace(DocTomadorEstrangeiro))
                        {
                            if (_codigoClassificacao != 4)
                            {
                                if (CpfCnpjTomador != null)
                                {
                                    return CpfCnpjTomador?.Length == 11 ? "CPF" : "CNPJ";
                                }
                                return string.Empty;
                            }
                            else
                            {
                                return "OP";
                            }
                        }
                        else
                        {
                            return "Estrangeiro";
                        }
                }


            }
        }

        public string CidadeEstrangeiraTomador { get; protected set; }

        [VerificarValorZero]
        public string PaisTomador { get; protected set; }

        public string CpfCnpjIntermediario { get; protected set; }

        public string InscricaoMunicipalIntermediario { get; protected set; }

        public string RazaoSocialIntermediario { get; protected set; }

        public string NumeroNfseSubstituida { get; protected set; }

        /// <summary>
        /// DateTime.MinValue means not set and yields empty text, so the field is omitted; any
        /// other date is written as dd/MM/yyyy.
        /// </summary>
        public string DataEmissaoNfseSubstituida => _dataEmissaoNfseSubstituida != DateTime.MinValue ? _dataEmissaoNfseSubstituida.ToString("dd/MM/yyyy") : string.Empty;

        public string CodigoObra { get; protected set; }

        public string Art { get; protected set; }

        public string NomeObra { get; protected set; }

        public string EnderecoObra { get; protected set; }

        public string NumeroObra { get; protected set; }

        public string BairroObra { get; protected set; }

        public string ComplementoObra { get; protected set; }

        public string CodigoCidadeObra { get; protected set; }

        public string DescricaoCidadeObra { get; protected set; }

        public string UfObra { get; protected set; }

        public string PaisObra { get; protected set; }

        public string CepObra { get; protected set; }

        public string DataVigencia
        {
            get
            {
                switch (_padraoNfse)
                {
                    case PadraoNfse.CampinasIssDSF:
                        // Both branches treat DateTime.MinValue as not set and return empty text.
                        // Only the date format differs between CampinasIssDSF and the other
                        // patterns.
                        return _dataInicioObra != DateTime.MinValue ? _dataInicioObra.ToString("yyyy-MM-dd") : string.Empty;
                    default:
                        return _dataInicioObra != DateTime.MinValue ? _dataInicioObra.ToString("dd/MM/yyyy") : string.Empty;
                }
            }
        }

        /// <summary>
        /// DeducaoPor is always "Percentual" and TipoDeducao is always empty, so only the former
        /// appears in the output.
        /// </summary>
        public string DeducaoPor => "Percentual";

        public string TipoDeducao => string.Empty;

        public string PercentualDeduzir => FormatarValor(_percentualDeduzir);

        public string CPFCNPJReferencia { get; protected set; }

        public string ValorTotalReferencia => FormatarValor(_valorTotalReferencia);

        public string JustificativaDeducao { get; protected set; }

        public string IdentificadorSistemaLegado { get; protected set; }

        public string Assinatura { get; protected set; }

        public long NumEmissorRps { get; protected set; }

        public long NumeroNfse { get; protected set; }

        public string SerieNfse { get; protected set; }

        public string OutrasInformacoes { get; protected set; }

        public string InformacoesComplementares { get; protected set; }

        public string DataEmissaoNfse
        {
            get
            {
                // No MinValue check here, so an unset date is emitted as DateTime.MinValue in the
                // pattern's format.
                switch (_padraoNfse)
                {
                    case PadraoNfse.CampinasIssDSF:
                        return _dataEmissaoNfse.ToString("yyyy-MM-dd");
                    default:
                        return _dataEmissaoNfse.ToString("dd/MM/yyyy");
                }
            }
        }

        public string CodigoOperacao { get; protected set; }

        public string OperacaoPessoal { get; protected set; }

        [VerificarValorZero]
        public int TipoOperacao { get; protected set; }

        [VerificarValorZero]
        public int TipoEnteGovernamental { get; protected set; }

        public string ClassifTributariaRegularIbsCbs { get; protected set; }

        public string ClassificacaoTributariaIbsCbs { get; protected set; }

        public string SituacaoTributariaIbsCbs { get; protected set; }

        public string BaseCalculo => FormatarValor(_baseCalculo);

        [VerificarValorZeroAoForcarGeracaoTagXml]
        public int Particular { get; protected set; }

        [VerificarValorZeroAoForcarGeracaoTagXml]
        public int Obrigacao { get; protected set; }

        [VerificarValorZero]
        public string TipoCST { get; protected set; }

        public int TipoRetPisCofins { get; protected set; }

        /// <summary>
        /// The only entry point. The returned instance has default values until the Com... setters
        /// fill it.
        /// </summary>
        public static ReciboProvisorioServico Criar()
        {
            return new ReciboProvisorioServico();
        }

        public string TipoImunidade => RetornarTipoImunidade();

        private string RetornarTipoImunidade()
        {
            // Only exigibility 5 produces a code; any other exigibility returns null, which Obter
            // omits.
            if (!ExigibilidadeISS.Equals(5))
            {
                return null;
            }

            // Each known immunity maps to a fixed digit from "0" to "4", and any other enum value
            // falls to "5".
            switch (_tipoImunidade)
            {
                case Crosscutting.Enum.TipoImunidade.NaoTemImunidade:
                    return "0";
                case Crosscutting.Enum.TipoImunidade.ImunidadeIPI:
                    return "1";
                case Crosscutting.Enum.TipoImunidade.ImunidadeICMS:
                    return "2";
                case Crosscutting.Enum.TipoImunidade.ImunidadeISS:
                    return "3";
                case Crosscutting.Enum.TipoImunidade.ImunidadeRendasServicosFuncoesDelegadasSenacSescCOFINS:
                    return "4";
                default:
                    return "5";
            }
        }

        public string ValorPercAliqSN => FormatarValor(_percentualSimplesNacional);

        public int? CodigoModoPrestacao { get; protected set; }
        public int? CodigoVinculoPrestacao { get; protected set; }
        public string TipoMoedaEstrangeira { get; protected set; }
        public decimal? ValorServicosEstrangeiro { get; protected set; }
        public string TipoFomentoPrestador { get; protected set; }
        public string TipoFomentoTomador { get; protected set; }
        public int? TipoMovimentacaoBens { get; protected set; }
        public int? TipoMDIC { get; protected set; }
        public string InscricaoFiscalImovel { get; protected set; }
        public string CodigoCib { get; protected set; }
        public string EnderecoImovel { get; protected set; }
        public string NumeroImovel { get; protected set; }
        public string ComplementoImovel { get; protected set; }
        public string BairroImovel { get; protected set; }
        public string CepImovel { get; protected set; }
        public string CodigoPostalImovel { get; protected set; }
        public string CodigoCidadeImovel { get; protected set; }
        public string DescricaoCidadeImovel { get; protected set; }
        public string UfImovel { get; protected set; }
        
        public IEnumerable<string> Obter()
        {
            // INCLUIRRPS opens the command list and SALVARRPS closes it, with the property and
            // item entries placed between the two.
            var parametros = new List<string> { "INCLUIRRPS" };
            // Reads every public property through reflection, including computed getters, in the
            // order reflection returns them.
            foreach (var property in GetType().GetProperties().ToList())
            {
                // A null value and empty text are both skipped. Ints and decimals always give some
                // text, so zero values reach the attribute checks below.
                var valor = property.GetValue(this)?.ToString();
                if (!string.IsNullOrEmpty(valor))
                {
                    // The attribute checks are tested in this order and the first match wins. The
                    // @ prefix appears only for ForcarGeracaoTagXml and
                    // VerificarValorZeroAoForcarGeracaoTagXml.
                    if (property.GetCustomAttributes(typeof(ForcarGeracaoTagXml), false).Any())
                    {
                        parametros.Add(string.Format("@{0}={1}", property.Name, valor));
                    }
                    else if (property.GetCustomAttributes(typeof(VerificarValorZeroAoForcarGeracaoTagXml), false).Any())
                    {
                        // Only the exact texts "0" and "0,00" count as zero. A value such as
                        // "0.00" would pass and be emitted.
                        if (valor != "0" && valor != "0,00")
                        {
                            parametros.Add(string.Format("@{0}={1}", property.Name, valor));
                        }
                    }
                    else if (property.GetCustomAttributes(typeof(VerificarValorZero), false).Any())
                    {
                        if (valor != "0" && valor != "0,00")
                        {
                            parametros.Add(string.Format("{0}={1}", property.Name, valor));
                        }
                    }
                    else if (property.GetCustomAttributes(typeof(VerificarValorZeroGerarCampoVazio), false).Any())
                    {
                        // Applies to properties marked VerificarValorZeroGerarCampoVazio. A zero
                        // becomes "Name=" only for Cabedelo and ItatibaIssDSF; every other case,
                        // including non-zero values, is written in full.
                        if ((valor == "0" || valor == "0,00") && (_padraoNfse == PadraoNfse.Cabedelo || _padraoNfse == PadraoNfse.ItatibaIssDSF))
                        {
                            parametros.Add(string.Format("{0}=", property.Name));
                        }
                        else
                        {
                            parametros.Add(string.Format("{0}={1}", property.Name, valor));
                        }
                    }
                    else
                    {
                        parametros.Add(string.Format("{0}={1}", property.Name, valor));
                    }
                }
            }

            // Item entries follow all header properties. Each item contributes whatever its own
            // Obter returns, in list order.
            if (HelperObject.IsNotNull(_itens))
            {
                parametros.AddRange(_itens.SelectMany(rps => rps.Obter()));
            }

            parametros.Add("SALVARRPS");
            return parametros;
        }

        private static string FormatarValor(decimal valor)
        {
            // Every zero decimal, whatever its scale (0m or 0.00m), becomes "0" so the zero checks
            // in Obter match it. Other values keep their scale in invariant culture, e.g. 12.50m
            // becomes "12.50".
            return valor != 0 ? valor.ToString(CultureInfo.InvariantCulture) : "0";
        }

        public decimal ObterValorServicos()
        {
            // Returns the raw decimal, not the formatted text that ValorServicos emits.
            return _valorServicos;
        }

        public decimal ObterValorDeducoes()
        {
            return _valorDeducoes;
        }

        public decimal ObterBaseCalculo()
        {
            // Adds each item's ObterBaseCalculo to the header base and treats null items as 0.
            // Example: header 100 with items of 30 and 20 gives 150.
            return _baseCalculo + (_itens?.Sum(x => x.ObterBaseCalculo()) ?? 0);
        }
    }
}
