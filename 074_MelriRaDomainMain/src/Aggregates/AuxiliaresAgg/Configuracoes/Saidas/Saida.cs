/*
 * Declares the private storage for the Saida configuration group, a partial class deriving from
 * GrupoConfiguracao. Each setting gets one field, and each field has its own dedicated type rather
 * than a primitive such as bool or int. Nothing here assigns, reads or exposes these fields.
 * Because the class is partial, every other declaration of Saida shares these same fields, and any
 * initialization or access has to happen there. No field has an initializer, so each one holds its
 * type's default value until code elsewhere in Saida assigns it.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas {
    using MelriRa.Infrastructure.Crosscutting.Criptografia;
    using MelriRa.Infrastructure.Crosscutting.Utils;

    public partial class Saida : GrupoConfiguracao {
        #region Declaracao dos Bindings privados
        /// <summary>
        /// Every field is private, so only code inside Saida's own partial declarations can reach
        /// it; GrupoConfiguracao and any subclass of Saida cannot. Most names are an underscore
        /// plus the type name in camel case, so searching for the type usually finds the field.
        /// Where a name departs from that pattern, a comment below points it out.
        /// </summary>
        private SolicitarGarcomAoAbrirMesaConta _solicitarGarcomAoAbrirMesaConta;
        private SolicitarPessoaAoAbrirMesaConta _solicitarPessoaAoAbrirMesaConta;
        private SolicitarNumeroMesaAoAbrirConta _solicitarNumeroMesaAoAbrirConta;
        /// <summary>
        /// The field name drops the Conferencia part of its type
        /// AgruparItensConferenciaMesaContaCliente. A search built from the type name will not
        /// match this field, so search by the type itself.
        /// </summary>
        private AgruparItensConferenciaMesaContaCliente _agruparItensMesaContaCliente;
        private AgruparItensImportacaoPontoDeVendas _agruparItensImportacaoPontoDeVendas;
        /// <summary>
        /// Each sequence field from here to the MDFe one has a distinct type per document kind
        /// (DAV, manual note, delivery control, NFe, NFCe, NFCe contingency, CTe, MDFe), so each is
        /// stored in its own field.
        /// </summary>
        private SequenciaMovimentacaoDav _sequenciaMovimentacaoDav;
        /// <summary>
        /// The field name leaves out the Manual suffix of its type SequenciaMovimentacaoNotaManual.
        /// </summary>
        private SequenciaMovimentacaoNotaManual _sequenciaMovimentacaoNota;
        private SequenciaControleEntrega _sequenciaControleEntrega;
        private SequenciaMovimentacaoNFe _sequenciaMovimentacaoNFe;
        private SequenciaMovimentacaoNFCe _sequenciaMovimentacaoNFCe;
        private SequenciaMovimentacaoNFCeContingencia _sequenciaMovimentacaoNFCeContingencia;
        private SequenciaMovimentacaoCTe _sequenciaMovimentacaoCTe;
        private SequenciaMovimentacaoMDFe _sequenciaMovimentacaoMDFe;
        private ImprimirDetalheDaVendaNfce _imprimirDetalheDaVendaNfce;
        private ImprimirViaUnicaDanfeNfceContingencia _imprimirViaUnicaDanfeNfceContingencia;
        private ImprimirPedidoNoAmbienteDeProducao _imprimirPedidoNoAmbienteDeProducao;
        private ImprimirDanfeNfceResumido _imprimirDanfeNfceResumido;
        private ImprimirItemResumidoDanfeNfce _imprimirItemResumidoDanfeNfce;
        /// <summary>
        /// The field name leaves out the trailing Nfe of its type ImprimirItemResumidoDanfeNfe. It
        /// sits next to the NFCe variant on the line above, which keeps its full name, so check the
        /// type when choosing between them.
        /// </summary>
        private ImprimirItemResumidoDanfeNfe _imprimirItemResumidoDanfe;
        private ExibirAssinaturaDataRecebimentoTodasPaginas _exibirAssinaturaDataRecebimentoTodasPaginas;
        private ImprimirDadosDoEncerranteItemDanfeNfce _imprimirDadosDoEncerranteItemDanfeNfce;
        private UsarImpresso40ColunasDelivery _usarImpresso40ColunasDelivery;
        private SolicitarReplicacaoUltimoDelivey _solicitarReplicacaoUltimoDelivey;
        private UsarImpresso40ColunasComprovanteEntrega _usarImpresso40ColunasComprovanteEntrega;
        /// <summary>
        /// The ModeloEmail fields from here through the manifest one have a counterpart set of
        /// ModeloMensagem types declared further down. The email and message templates for the same
        /// document kind are separate fields of separate types, so changing one does not touch the
        /// other.
        /// </summary>
        private ModeloEmailDav _modeloEmailDav;
        private ModeloEmailDavOs _modeloEmailDavOs;
        private ModeloEmailOrcamento _modeloEmailOrcamento;
        private ModeloEmailNotaFiscalEletronica _modeloEmailNotaFiscalEletronica;
        private ModeloEmailCupomFiscalEletronico _modeloEmailCupomFiscalEletronico;
        private ModeloEmailCartaCorrecao _modeloEmailCartaCorrecao;
        private ModeloEmailNotaFiscalEletronicaCancelada _modeloEmailNotaFiscalEletronicaCancelada;
        private ModeloEmailCupomFiscalEletronicoCancelado _modeloEmailCupomFiscalEletronicoCancelado;
        private ModeloEmailConhecimentoTransporteEletronico _modeloEmailConhecimentoTransporteEletronico;
        private ModeloEmailConhecimentoTransporteEletronicoCancelado _modeloEmailConhecimentoTransporteEletronicoCancelado;
        private ModeloEmailManifestoEletronicoDocumentoFiscal _modeloEmailManifestoEletronicoDocumentoFiscal;
        private PermitirEstoqueNegativo _permitirEstoqueNegativo;
        private PermitirEstoqueNegativoDocumentoAuxiliarVenda _permitirEstoqueNegativoDocumentoAuxiliarVenda;
        private AlertarQuantidadeMinimaMaximaAtingida _alertarQuantidadeMinimaMaximaAtingida;
        private AlertarClienteInadimplente _alertarClienteInadimplente;
        private AlertarItemDuplicado _alertarItemDuplicado;
        private EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco _emitirNotaFiscalEletronicaComDataHoraSaidaEmBranco;
        private TempoCancelamentoReserva _tempoCancelamentoReserva;
        private TempoIntervaloReserva _tempoIntervaloReserva;
        private TempoNaoConsumo _tempoNaoConsumo;
        private OrientacaoDanfeSaida _orientacaoDanfeSaida;
        private SolicitarVendedorAoLancarMovimentacaoSaida _solicitarVendedorAoLancarMovimentacaoSaida;
        private SolicitarClienteAcimaValorEstipuladoDocumentoFiscal _solicitarClienteAcimaValorEstipuladoDocumentoFiscal;
        private ValorEstipuladoSolicitarClienteDocumentoFiscal _valorEstipuladoSolicitarClienteDocumentoFiscal;
        private SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal _solicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal;
        private ValorEstipuladoSolicitarCashbackDocumentoFiscal _valorEstipuladoSolicitarCashbackDocumentoFiscal;
        private AlertarUsuarioAcimaQuantidadeEstipulada _alertarUsuarioAcimaQuantidadeEstipulada;
        private QuantidadeEstipuladaAlertar _quantidadeEstipuladaAlertar;
        private InformacaoCodigoBarras _informacaoCodigoBarras;
        private DigitosCodigoInformacaoCodigoBarras _digitosCodigoInformacaoCodigoBarras;
        private SolicitarClienteAberturaDocumentoFiscal _solicitarClienteAberturaDocumentoFiscal;
        private SolicitarVendedorAberturaDocumentoFiscal _solicitarVendedorAberturaDocumentoFiscal;
        private ImagemPontoDeVenda _imagemPontoDeVenda;
        private ImprimirDuplicataUnica _imprimirDuplicataUnica;
        /// <summary>
        /// The field name leaves out the Saida suffix of its type ImprimirDadosFatorConversaoSaida.
        /// </summary>
        private ImprimirDadosFatorConversaoSaida _imprimirDadosFatorConversao;
        private ImprimirCanhotoDestacavelDav _imprimirCanhotoDestacavelDav;
        private ImprimirCanhotoDestacavelDavOs _imprimirCanhotoDestacavelDavOs;
        private TabelaPrecoPadrao _tabelaPrecoPadrao;
        private MensagemPromocionalTextoLivreLinha1 _mensagemPromocionalTextoLivreLinha1;
        private MensagemPromocionalTextoLivreLinha2 _mensagemPromocionalTextoLivreLinha2;
        private ObservacaoPadrao _observacaoPadrao;
        private ObservacaoPadraoNFSe _observacaoPadraoNFSe;
        /// <summary>
        /// NumeroMinimoSenha, the counterpart of this maximum, is declared much further down. The
        /// two are independent fields, and no ordering between them is checked in these
        /// declarations.
        /// </summary>
        private NumeroMaximoSenha _numeroMaximoSenha;
        private NumeroMesas _numeroMesas;
        private NumeroMaximoMesasContasCliente _numeroMaximoMesasContasCliente;
        private EnviarEmailPDV _enviarEmailPDV;
        private GoogleMapsApiKey _googleMapsApiKey;
        private VerificarInternetNFCe _verificarInternetNFCe;
        private NumeroViasSuprimentoSangria _numeroViasSuprimentoSangria;
        private NumeroViasRecibo _numeroViasRecibo;
        private ImprimirCarneVendaPrazo _imprimirCarneVendaPrazo;
        /// <summary>
        /// The field is named _cfopPadraoVenda, but its type is CfopPadraoSaidaAjusteMercadoria. Go
        /// by the type when deciding which setting this field holds.
        /// </summary>
        private CfopPadraoSaidaAjusteMercadoria _cfopPadraoVenda;
        private OrdemServicoCampoDestaque _ordemServicoCampoDestaque;
        private EmitirDocumentoFiscalConjugado _emitirDocumentoFiscalConjugado;
        private TransmitirNotaFiscalServico _transmitirNotaFiscalServico;
        private SequenciaMovimentacaoLoteNFSe _sequenciaMovimentacaoLoteNFSe;
        private AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida _adicionarObservacaoProdutoServicoNaObservacaoDoItemSaida;
        private SolicitarVendedorOuTecnicoAoLancarItem _solicitarVendedorOuTecnicoAoLancarItem;
        private SolicitarOndeFaturarServicosDavOs _solicitarOndeFaturarServicosDavOs;
        private SequenciaMovimentacaoNFSe _sequenciaMovimentacaoNFSe;
        /// <summary>
        /// The field name shortens the type's Eletronica to Eletro, so a search for the full type
        /// name in camel case misses it.
        /// </summary>
        private ModeloEmailNotaFiscalServicoEletronica _modeloEmailNotaFiscalServicoEletro;
        /// <summary>
        /// The field name abbreviates the type ModeloEmailNotaFiscalServicoEletronicaCancelada to
        /// NFSe. This breaks the pattern followed by the matching ModeloMensagem field declared
        /// lower down.
        /// </summary>
        private ModeloEmailNotaFiscalServicoEletronicaCancelada _modeloEmailNFSeCancelada;
        private EnviarBoletoNFeNFCe _enviarBoletoNFeNFCe;
        /// <summary>
        /// This is the only field that starts with an uppercase letter after the underscore. A
        /// case-sensitive search for _enviarBoletoNFSe will not find it. It is also distinct from
        /// the EnviarBoletoNFSeNoMesmoEmail field declared later.
        /// </summary>
        private EnviarBoletoNFSe _EnviarBoletoNFSe;
        private MensagemRodapeDav _mensagemRodapeDav;
        private MensagemRodapeDavOs _mensagemRodapeDavOs;
        private MensagemCanhotoDavOs _mensagemCanhotoDavOs;
        private MensagemCanhotoDav _mensagemCanhotoDav;
        private MensagemRodapeOrcamento _mensagemRodapeOrcamento;
        private MontarComposicaoAutomaticamente _montarComposicaoAutomaticamente;
        private CfopPadraoCteOperacaoInterna _cfopPadraoCteOperacaoInterna;
        private NaturezaOperacaoPadraoCteOperacaoInterna _naturezaOperacaoPadraoCteOperacaoInterna;
        private CfopPadraoCteOperacaoInterestadual _cfopPadraoCteOperacaoInterestadual;
        private NaturezaOperacaoPadraoCteOperacaoInterestadual _naturezaOperacaoPadraoCteOperacaoInterestadual;
        /// <summary>
        /// NaturezaOperacaoPadrao is also the type of _naturezaOperacaoPadrao_2 further down. The
        /// two are independent fields, so reassigning one leaves the other as it was.
        /// </summary>
        private NaturezaOperacaoPadrao _naturezaOperacaoPadrao;
        /// <summary>
        /// ModalidadeFretePadrao is declared again as _modalidadeFretePadrao_2 near the end of the
        /// class. Each field is stored separately.
        /// </summary>
        private ModalidadeFretePadrao _modalidadeFretePadrao;
        /// <summary>
        /// TransportadoraPadrao likewise has a second field, _transportadoraPadrao_2, declared near
        /// the end. The two are assigned independently.
        /// </summary>
        private TransportadoraPadrao _transportadoraPadrao;
        private NumeroViasPreVenda _numeroViasPreVenda;
        private NumeroViasRegistroVenda _numeroViasRegistroVenda;
        private ContaPadrao _contaPadrao;
        private EspeciePagamentoPadrao _especiePagamentoPadrao;
        private AdicionarTotaisPisCofinsObservacaoNFe _adicionarTotaisPisCofinsObservacaoNFe;
        private IniciarDavComClienteConsumidor _iniciarDavComClienteConsumidor;
        private IniciarDavOsComClienteConsumidor _iniciarDavOsComClienteConsumidor;
        private IniciarOrcamentoComClienteConsumidor _iniciarOrcamentoComClienteConsumidor;
        private UtilizarPainelMenuRapidoComoPadrao _utilizarPainelMenuRapidoComoPadrao;
        private SolicitarImpressao _solicitarImpressao;
        private ImprimirNotaPromissoria40Colunas _imprimirNotaPromissoria40Colunas;
        private ImprimirItemResumidoEm40Colunas _imprimirItemResumidoEm40Colunas;
        private SequenciaDeliveryRestaurante _sequenciaDeliveryRestaurante;
        private MensagemRodapeTicketTroca _mensagemRodapeTicketTroca;
        private ExibirImagemProduto _exibirImagemProduto;
        private DescontarValorIcmsDesonerado _descontarValorIcmsDesonerado;
        private AlertarUsuarioTrocoAcimaEstipulado _alertarUsuarioTrocoAcimaEstipulado;
        private TrocoEstipuladoAlertar _trocoEstipuladoAlertar;
        private UtilizarPainelPedidos _utilizarPainelPedidos;
        private MensagemRodapeConferenciaMesaConta _mensagemRodapeConferenciaMesaConta;
        private AbrirPreVendaAutomaticamenteAoInformarCodigoBarras _abrirPreVendaAutomaticamenteAoInformarCodigoBarras;
        private AbrirNotaManualAutomaticamenteAoLancarItem _abrirNotaManualAutomaticamenteAoLancarItem;
        private ExigirConferenciaPagamentoNotaManual _exigirConferenciaPagamentoNotaManual;
        private SequenciaRpsNFSe _sequenciaRpsNFSe;
        /// <summary>
        /// This field has the same type as _naturezaOperacaoPadrao above, and only the _2 suffix
        /// tells them apart. Make sure edits in other parts of Saida touch the intended one.
        /// </summary>
        private NaturezaOperacaoPadrao _naturezaOperacaoPadrao_2;
        private CfopPadraoNfeMobileDentroEstado _cfopPadraoNfeMobileDentroEstado;
        private CfopPadraoNfeMobileForaEstado _cfopPadraoNfeMobileForaEstado;
        private MunicipioCarregamentoPadraoMdfe _municipioCarregamentoPadraoMdfe;
        private CalcularPesoPrecoAutomaticoMdfe _calcularPesoPrecoAutomaticoMdfe;
        private ValidarEstoqueAoFaturar _validarEstoqueAoFaturar;
        private QuantidadeLinhasAvancarEntreViasDoTef _quantidadeLinhasAvancarEntreViasDoTef;
        private TermoAutorizacaoFretamentoPadraoCte _termoAutorizacaoFretamentoPadraoCte;
        private NumeroRegistroEstadualPadraoCte _numeroRegistroEstadualPadraoCte;
        /// <summary>
        /// This NFe cashback pair is a different pair of types from the
        /// SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal and
        /// ValorEstipuladoSolicitarCashbackDocumentoFiscal fields declared earlier, so the two
        /// pairs are stored separately.
        /// </summary>
        private SolicitarUtilizarCashbackAcimaValorEstipuladoNfe _solicitarUtilizarCashbackAcimaValorEstipuladoNfe;
        private ValorEstipuladoSolicitarCashbackNfe _valorEstipuladoSolicitarCashbackNfe;
        private ModeloEmailComprovanteEntrega _modeloEmailComprovanteEntrega;
        private ContaPadraoConhecimentoTransporte _contaPadraoConhecimentoTransporte;
        private EspeciePagamentoPadraoConhecimentoTransporte _especiePagamentoPadraoConhecimentoTransporte;
        private ImprimirItensVendidosFechamentoTurno _imprimirItensVendidosFechamentoTurno;
        /// <summary>
        /// The type is written as Ifood.Ifood, a type named Ifood reached through a qualifier also
        /// named Ifood. C# resolves that qualifier by name lookup from this namespace outward. The
        /// single name cannot be used here without the qualifier being resolved the same way.
        /// </summary>
        private Ifood.Ifood _ifood;
        private ImprimirEtiquetaVolumeEmPapelContinuo _imprimirEtiquetaVolumeEmPapelContinuo;
        private UsarImpresso40ColunasControleEntrega _usarImpresso40ColunasControleEntrega;
        private ImprimirViaEstabelecimentoCarneVendaPrazo _imprimirViaEstabelecimentoCarneVendaPrazo;
        private ImprimirEtiquetaObjetoEmPapelContinuo _imprimirEtiquetaObjetoEmPapelContinuo;
        private CriarAgendamentoParaPrevisaoEntregaDavOs _criarAgendamentoParaPrevisaoEntregaDavOs;
        private NumeroViasDelivery _numeroViasDelivery;
        private SolicitarImpressaoTicketTroca _solicitarImpressaoTicketTroca;
        private ImprimirValorCreditoTicketTroca _imprimirValorCreditoTicketTroca;
        /// <summary>
        /// The NoMesmoEmail boleto settings here and on the next line are separate types from
        /// EnviarBoletoNFSe and EnviarBoletoNFeNFCe declared earlier. Each has its own field.
        /// </summary>
        private EnviarBoletoNFSeNoMesmoEmail _enviarBoletoNFSeNoMesmoEmail;
        private EnviarBoletoNFeNFCeNoMesmoEmail _enviarBoletoNFeNFCeNoMesmoEmail;
        private ValidadePadraoOrcamento _validadePadraoOrcamento;
        private DiasPrazoPadraoDavDavOs _diasPrazoPadraoDavDavOs;
        private DeveQuebrarLinhaDiscriminacaoServico _deveQuebrarLinhaDiscriminacaoServico;
        private PontoDeSangria _pontoDeSangria;
        private ValorEstipuladoPontoDeSangria _valorEstipuladoPontoDeSangria;
        private MensagemRodapePreVenda _mensagemRodapePreVenda;
        private ImprimirDadosPagamentoNaDiscriminacaoServico _imprimirDadosPagamentoNaDiscriminacaoServico;
        private AdicionarDadosObjetoNaObservacaoDoServicoAoFaturar _adicionarDadosObjetoNaObservacaoDoServicoAoFaturar;
        private AgruparServicosAoFaturarDavOs _agruparServicosAoFaturarDavOs;
        private UtilizarPainelPedidosPontoDeVenda _utilizarPainelPedidosPontoDeVenda;
        private UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao _utilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao;
        private UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao _utilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao;
        private EmailSngpcAnvisa _emailSngpcAnvisa;
        private SenhaSngpcAnvisa _senhaSngpcAnvisa;
        private SequenciaTotemAutoatendimento _sequenciaTotemAutoatendimento;
        /// <summary>
        /// This is the lower bound paired with NumeroMaximoSenha, which is declared near the top.
        /// The declarations impose no relation between the two.
        /// </summary>
        private NumeroMinimoSenha _numeroMinimoSenha;
        private NumeroViasComprovanteCarteiraDigital _numeroViasComprovanteCarteiraDigital;
        private CarregarQuantidadeRegistrosBuscaMovimentacao _carregarQuantidadeRegistrosBuscaMovimentacao;
        private QuantidadeRegistrosCarregarBuscaMovimentacoes _quantidadeRegistrosCarregarBuscaMovimentacoes;
        private ObjetoPadrao _objetoPadrao;
        private ImprimirDanfeNfceEmFolhaA4 _imprimirDanfeNfceEmFolhaA4;
        private NumeroViasComprovantePbm _numeroViasComprovantePbm;
        private ObservacaoContratoLocacaoPadrao _observacaoContratoLocacaoPadrao;
        private MostrarOpcaoImportarTodasPendentes _mostrarOpcaoImportarTodasPendentes;
        private PermitirPreVendaComClienteConsumidor _permitirPreVendaComClienteConsumidor;
        private ImprimirSaldoDevedorAposVenda _imprimirSaldoDevedorAposVenda;
        private ImprimirCashbackDisponivelAposVenda _imprimirCashbackDisponivelAposVenda;
        private ImprimirCodigoItemImpressoAmbienteDeProducao _imprimirCodigoItemImpressoAmbienteDeProducao;
        private ImprimirDescricaoAmbienteImpressoAmbienteDeProducao _imprimirDescricaoAmbienteImpressoAmbienteDeProducao;
        private MensagemViaEstabelecimento _mensagemViaEstabelecimento;
        /// <summary>
        /// The cashback limit settings are spread out: this flag, the percentage on the next line,
        /// and TiposLimiteValorCashback in the group further down. Each is a separate field.
        /// </summary>
        private LimitarUtilizacaoValorCashback _limitarUtilizacaoValorCashback;
        private PercentualLimiteValorUtilizacaoCashBack _percentualLimiteValorUtilizacaoCashBack;
        private ImprimirImagemProdutoOrcamento _imprimirImagemProdutoOrcamento;
        private SolicitarImpressaoImagensItensMovimentacao _solicitarImpressaoImagensItensMovimentacao;
        private SolicitarImpressaoImagensAnexasDavOs _solicitarImpressaoImagensAnexasDavOs;
        private ImprimirDadosDeTributacaoNoItem _imprimirDadosDeTributacaoNoItem;
        private SuprimirTotalNotaDanfeSimplificadoEtiqueta _suprimirTotalNotaDanfeSimplificadoEtiqueta;
        private SuprimirTotaisReformaTributariaDanfeNfe _suprimirTotaisReformaTributariaDanfeNfe;

        /// <summary>
        /// This group holds the ModeloMensagem types that parallel the ModeloEmail fields above,
        /// one per document kind, plus a ComprovanteEntrega entry. A PreVenda message template is
        /// declared separately further down and has no email counterpart among these fields.
        /// </summary>
        private ModeloMensagemDav _modeloMensagemDav;
        private ModeloMensagemDavOs _modeloMensagemDavOs;
        private ModeloMensagemOrcamento _modeloMensagemOrcamento;
        private ModeloMensagemNotaFiscalEletronica _modeloMensagemNotaFiscalEletronica;
        private ModeloMensagemCupomFiscalEletronico _modeloMensagemCupomFiscalEletronico;
        private ModeloMensagemNotaFiscalEletronicaCancelada _modeloMensagemNotaFiscalEletronicaCancelada;
        private ModeloMensagemCupomFiscalEletronicoCancelado _modeloMensagemCupomFiscalEletronicoCancelado;
        private ModeloMensagemConhecimentoTransporteEletronico _modeloMensagemConhecimentoTransporteEletronico;
        private ModeloMensagemManifestoEletronicoDocumentoFiscal _modeloMensagemManifestoEletronicoDocumentoFiscal;
        private ModeloMensagemNotaFiscalServicoEletronica _modeloMensagemNotaFiscalServicoEletronica;
        private ModeloMensagemNotaFiscalServicoEletronicaCancelada _modeloMensagemNotaFiscalServicoEletronicaCancelada;
        private ModeloMensagemComprovanteEntrega _modeloMensagemComprovanteEntrega;

        /// <summary>
        /// From here to the end, the fields continue the same pattern without further grouping. The
        /// blank lines separate the runs of declarations but have no effect on the class.
        /// </summary>
        private FormulaDifal _formulaDifal;
        private FormulaCreditoPresumido _formulaCreditoPresumido;
        private SequenciaPedirMenu _sequenciaPedirMenu;
        private ListaEspeciePagamentoVisivel _listaEspeciePagamentoVisivel;
        private EnviarBoletoCTeNoMesmoEmail _enviarBoletoCTeNoMesmoEmail;
        /// <summary>
        /// This type joins the cashback limit flag and percentage declared above.
        /// </summary>
        private TiposLimiteValorCashback _tiposLimiteValorCashback;
        private ListaPessoasAutorizadasAcessarXml _listaPessoasAutorizadasAcessarXml;
        private UtilizarPagamentoNaPreVenda _utilizarPagamentoNaPreVenda;
        private TipoTomadorPadraoCte _tipoTomadorPadraoCte;
        private ImprimirCodigoBarrasItemDanfeNfe _imprimirCodigoBarrasItemDanfeNfe;
        private ImprimirStItemDanfeNfe _imprimirStItemDanfeNfe;
        private ImprimirFcpItemDanfeNfe _imprimirFcpItemDanfeNfe;
        private ImprimirUnidadeQuantidadeTributariaItemDanfeNfe _imprimirUnidadeQuantidadeTributariaItemDanfeNfe;
        private ImprimirNumeroEItemPedidoCompraItemDanfeNfe _imprimirNumeroEItemPedidoCompraItemDanfeNfe;
        private DescricaoItemAgrupadoAoFaturarDavOs _descricaoItemAgrupadoAoFaturarDavOs;
        private ImprimirValoresDescritivoConcatenado _imprimirValoresDescritivoConcatenado;
        private QuantidadePaineisSenha _quantidadePaineisSenha;
        private RegistrosPorPaginaOrdemServico _registrosPorPaginaOrdemServico;
        private UtilizarValidacaoTicketConsumo _utilizarValidacaoTicketConsumo;
        private DiasValidadeTicketConsumo _diasValidadeTicketConsumo;
        /// <summary>
        /// The type is qualified with Gerais, unlike the fields around it. It is found through a
        /// scope named Gerais that C# name lookup reaches from this namespace, not through an
        /// unqualified lookup.
        /// </summary>
        private Gerais.HoraFinalValidadeTicketConsumo _horaFinalValidadeTicketConsumo;
        private ManterItemRemovidoDav _manterItemRemovidoDav;
        private MostrarSomenteLotesValidos _mostrarSomenteLotesValidos;
        /// <summary>
        /// The PreVenda message template lives here rather than in the ModeloMensagem group above.
        /// Look here as well when handling message templates per document kind.
        /// </summary>
        private ModeloMensagemPreVenda _modeloMensagemPreVenda;
        private ImprimirLocalizacao _imprimirLocalizacao;
        private OrdenarLocalizacao _ordenarLocalizacao;
        private ImprimirNcm _imprimirNcm;
        private SolicitarEmissaoNfePessoaJuridica _solicitarEmissaoNfePessoaJuridica;
        private ProdutoServicoConsumacaoMinima _produtoServicoConsumacaoMinima;
        private DeliveryEntregaGratis _deliveryEntregaGratis;
        private ValorMinimoDeliveryEntregaGratis _valorMinimoDeliveryEntregaGratis;
        private ImprimirPreVendaEmFolhaA4 _imprimirPreVendaEmFolhaA4;
        private OrientacaoDanfeNfePdv _orientacaoDanfeNfePdv;
        private CouvertArtistico _couvertArtistico;
        private ImprimirParcelamentoDavDavOs _imprimirParcelamentoDavDavOs;
        private ImprimirMarca _imprimirMarca;
        /// <summary>
        /// This is the second field of type ModalidadeFretePadrao, and it is independent of
        /// _modalidadeFretePadrao.
        /// </summary>
        private ModalidadeFretePadrao _modalidadeFretePadrao_2;
        /// <summary>
        /// This is the second field of type TransportadoraPadrao, and it is independent of
        /// _transportadoraPadrao.
        /// </summary>
        private TransportadoraPadrao _transportadoraPadrao_2;
        private MostrarSomenteItensComQuantidadeSaldoPositiva _mostrarSomenteItensComQuantidadeSaldoPositiva;
        private ImprimirPreferencialmenteNomeFantasia _imprimirPreferencialmenteNomeFantasia;
        /// <summary>
        /// Another ModeloEmail type, declared apart from the email template group near the top. The
        /// transport-company variant of the NFe template is held separately from
        /// ModeloEmailNotaFiscalEletronica.
        /// </summary>
        private ModeloEmailNotaFiscalEletronicaTransportadora _modeloEmailNotaFiscalEletronicaTransportadora;
        private ExibirTotalBrutoNosImpressos _exibirTotalBrutoNosImpressos;
        private SolicitarCompartilhamentoWhatsApp _solicitarCompartilhamentoWhatsApp;
        /// <summary>
        /// This is the last field of the region. New settings added after it follow the same
        /// private, uninitialized declaration pattern unless code in another part of Saida sets
        /// them.
        /// </summary>
        private UtilizarFuncionalidadeSegmentacaoItensOrcamento _utilizarFuncionalidadeSegmentacaoItensOrcamento;
        #endregion
    }
}
