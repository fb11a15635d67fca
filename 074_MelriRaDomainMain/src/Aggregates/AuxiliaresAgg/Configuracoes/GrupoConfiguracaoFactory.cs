/*
 * Holds one private field for each of many configuration types, drawn from the Configuracoes
 * namespace and the ten sub-namespaces imported above, such as Gerais, Entradas, Saidas,
 * Financeiros and Automacoes. No field has an initializer, and this declaration has no constructor
 * or method. Each field therefore starts at its type's default value until a member of
 * GrupoConfiguracaoFactory assigns it. The class is partial and the fields are private. Any
 * partial declaration of the same class can read and write them, but code outside the class
 * cannot. Several types are used for more than one field, and each of those fields is an
 * independent slot. Two types share their name with their namespace, so they are written
 * qualified.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Industrias;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Dominio;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Automacoes;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public partial class GrupoConfiguracaoFactory
    {
        /// <summary>
        /// Termo de autorização CT-e de Fretamento (Portaria CAT 03/2025) que será adicionado nas observações do CT-e padrão caso a finalidade do serviço for fretamento
        /// </summary>
        private TermoAutorizacaoFretamentoPadraoCte termoAutorizacaoFretamentoPadraoCte;
        /// <summary>
        /// Número de registro estadual que será adicionado no CT-e padrão caso o checkbox 'Utilizar este número nos CT-es' estiver marcado
        /// </summary>
        private NumeroRegistroEstadualPadraoCte numeroRegistroEstadualPadraoCte;
        /// <summary>
        /// Número de casas decimais que serão utilizadas na quantidade dos itens na tela de cadastro da movimentação de entrada
        /// </summary>
        private CasasDecimaisQuantidade casasDecimaisQuantidade;
        /// <summary>
        /// Número de casas decimais que serão utilizadas no valor unitário dos itens na tela de cadastro da movimentação de entrada
        /// </summary>
        private CasasDecimaisValorUnitario casasDecimaisValorUnitario;
        /// <summary>
        /// None of the fields in this class is marked readonly. Any member of the class can
        /// reassign this field or any other at any time, not only during construction.
        /// </summary>
        private TipoLivroMovimentacaoCombustivel tipoLivroMovimentacaoCombustivel;
        /// <summary>
        /// These are instance fields, not static ones. Each GrupoConfiguracaoFactory object carries
        /// its own set of values, and assigning a field on one instance does not affect another.
        /// </summary>
        private CentroCustoEntradaPadrao centroCustoEntradaPadrao;
        private DiasCarenciaJuroMulta diasCarenciaJuroMulta;
        private EnviarCopiaRemetente enviarCopiaRemetente;
        /// <summary>
        /// Configuração que define se deverá imprimir os detalhes da venda na NFCe.
        /// </summary>
        private ImprimirDetalheDaVendaNfce imprimirDetalheDaVendaNfce;
        /// <summary>
        /// Configuração que define se deverá imprimir a DANFE da NFCe em folha A4.
        /// </summary>
        private ImprimirDanfeNfceEmFolhaA4 imprimirDanfeNfceEmFolhaA4;
        /// <summary>
        /// Configuração que define se deverá imprimir o pedido no ambiente de produção.
        /// </summary>
        private ImprimirPedidoNoAmbienteDeProducao imprimirPedidoNoAmbienteDeProducao;
        /// <summary>
        /// Configuração que define se para imprimir a DANFE da NFCe no modo Contingência deverá imprimir apenas uma via ou duas.
        /// </summary>
        private ImprimirViaUnicaDanfeNfceContingencia imprimirViaUnicaDanfeNfceContingencia;
        /// <summary>
        /// Configuração que define se deverá imprimir a DANFE da NFCe no modo resumido.
        /// </summary>
        private ImprimirDanfeNfceResumido imprimirDanfeNfceResumido;
        /// <summary>
        /// Configuração que define se deverá imprimir os dados resumidos dos itens da DANFE da NFCe.
        /// </summary>
        private ImprimirItemResumidoDanfeNfce imprimirItemResumidoDanfeNfce;
        /// <summary>
        /// Configuração que define se deverá imprimir os dados dos encerrantes utilizados nos itens da DANFE da NFCe.
        /// </summary>
        private ImprimirDadosDoEncerranteItemDanfeNfce imprimirDadosDoEncerranteItemDanfeNfce;
        /// <summary>
        /// Each email template field has its own type. The compiler rejects storing a value of one
        /// template type in another template's field, unless the types are related by inheritance
        /// or a declared conversion.
        /// </summary>
        private ModeloEmailBoleto modeloEmailBoleto;
        private ModeloEmailRecibo modeloEmailRecibo;
        private PercentualJuro percentualJuro;
        private PercentualMulta percentualMulta;
        private PlanoContaEntradaPadrao planoContaEntradaPadrao;
        /// <summary>
        /// Porta do servidor SMTP utilizada para enviar os e-mails.
        /// </summary>
        private PortaEmail portaEmail;
        /// <summary>
        /// Senha da conta de e-mail utilizada para logar no servidor SMTP e enviar os e-mails.
        /// </summary>
        private SenhaEmail senhaEmail;
        /// <summary>
        /// Nome da informação que será utilizada para controlar a sequência das movimentações de Contrato da empresa.
        /// </summary>
        private SequenciaContrato sequenciaContrato;
        /// <summary>
        /// Nome da informação que será utilizada para controlar a sequência das movimentações de Hospedagem da empresa.
        /// </summary>
        private SequenciaHospedagem sequenciaHospedagem;
        /// <summary>
        /// Nome da informação que será utilizada para controlar a sequência das movimentações de DAV da empresa.
        /// </summary>
        private SequenciaMovimentacaoDav sequenciaMovimentacaoDav;
        /// <summary>
        /// Nome da informação que será utilizada para controlar a sequência das movimentações de NFC-e da empresa.
        /// </summary>
        private SequenciaMovimentacaoNFCe sequenciaMovimentacaoNFCe;
        /// <summary>
        /// Nome da informação que será utilizada para controlar a sequência das movimentações de NFC-e da empresa.
        /// </summary>
        private SequenciaMovimentacaoNFCeContingencia sequenciaMovimentacaoNFCeContingencia;
        /// <summary>
        /// Nome da informação que será utilizada para controlar a sequência das movimentações de NFe da empresa.
        /// </summary>
        private SequenciaMovimentacaoNFe sequenciaMovimentacaoNFe;
        /// <summary>
        /// Nome da informação que será utilizada para controlar a sequência das movimentações de NFe da empresa.
        /// </summary>
        private SequenciaMovimentacaoNFe sequenciaMovimentacaoNFe2;
        /// <summary>
        /// Nome da informação que será utilizada para controlar a sequência das movimentações de Pedido de Compra da empresa.
        /// </summary>
        private SequenciaMovimentacaoPedidoCompra sequenciaMovimentacaoPedidoCompra;
        /// <summary>
        /// Nome da informação que será utilizada para controlar a sequência das movimentações de CT-e da empresa.
        /// </summary>
        private SequenciaMovimentacaoCTe sequenciaMovimentacaoCTe;
        /// <summary>
        /// Configuração que armazena o servidor SMTP utilizado para enviar os e-mails para os clientes.
        /// </summary>
        private ServidorSmtp servidorSmtp;
        /// <summary>
        /// Configuração que define o tipo de calculo de juros utilizado caso a empresa não tenha a configuração TipoCalculoJuro.
        /// </summary>
        private TipoCalculoJuro tipoCalculoJuro;
        /// <summary>
        /// Informação que define se deve ser utilizado o aplicativo UsarSsl para enviar os e-mails
        /// </summary>
        private UsaSsl usaSsl;
        /// <summary>
        /// Conta de e-mail utilizada para logar no servidor SMTP e enviar os e-mails.
        /// </summary>
        private UsuarioEmail usuarioEmail;
        /// <summary>
        /// These seven template fields are separate variables of separate types. The ModeloMensagem
        /// fields declared further down are also distinct fields, so assigning one of these never
        /// changes any of those.
        /// </summary>
        private ModeloEmailDav modeloEmailDav;
        private ModeloEmailDavOs modeloEmailDavOs;
        private ModeloEmailOrcamento modeloEmailOrcamento;
        private ModeloEmailNotaFiscalEletronica modeloEmailNotaFiscalEletronica;
        private ModeloEmailCartaCorrecao modeloEmailCartaCorrecao;
        private ModeloEmailPedidoCompra modeloEmailPedidoCompra;
        private ModeloMensagemPedidoCompra modeloMensagemPedidoCompra;
        /// <summary>
        /// Configuração que define se ao lançar uma nota de saída deverá ser validado o estoque ou não
        /// </summary>
        private PermitirEstoqueNegativo permitirEstoqueNegativo;
        /// <summary>
        /// Configuração que define se ao faturar um DAV ou OS deverá ser validado o estoque ou não
        /// </summary>
        private PermitirEstoqueNegativoDocumentoAuxiliarVenda permitirEstoqueNegativoDocumentoAuxiliarVenda;
        /// <summary>
        /// Define se deve alertar quando a quantidade mínima ou a quantidade máxima for atingida no movimento
        /// </summary>
        private AlertarQuantidadeMinimaMaximaAtingida alertarQuantidadeMinimaMaximaAtingida;
        /// <summary>
        /// Define se deve alertar quando o cliente estiver inadimplente na movimentação fiscal
        /// </summary>
        private AlertarClienteInadimplente alertarClienteInadimplente;
        /// <summary>
        /// Configuração usada para verificar se deverá alertar quando adicionar um item já existente na movimentação
        /// </summary>
        private AlertarItemDuplicado alertarItemDuplicado;
        private EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco emitirNotaFiscalEletronicaComDataHoraSaidaEmBranco;
        private UsarImpresso40ColunasDelivery usarImpresso40ColunasDelivery;
        private SolicitarReplicacaoUltimoDelivey solicitarReplicacaoUltimoDelivey;
        private UsarImpresso40ColunasComprovanteEntrega usarImpresso40ColunasComprovanteEntrega;
        private TempoCancelamentoReserva tempoCancelamentoReserva;
        private TempoIntervaloReserva tempoIntervaloReserva;
        private TempoNaoConsumo tempoNaoConsumo;
        private PlanoContaSaidaPadrao planoContaSaidaPadrao;
        private CentroCustoSaidaPadrao centroCustoSaidaPadrao;
        private OrientacaoDanfeEntrada orientacaoDanfeEntrada;
        private OrientacaoDanfeSaida orientacaoDanfeSaida;
        private InformacaoCodigoBarras informacaoCodigoBarras;
        private DigitosCodigoInformacaoCodigoBarras digitosCodigoInformacaoCodigoBarras;
        /// <summary>
        /// Configuração que define se o vendedor será obrigatório ao lançar movimentações de saída.
        /// </summary>
        private SolicitarVendedorAoLancarMovimentacaoSaida solicitarVendedorAoLancarMovimentacaoSaida;
        private SolicitarClienteAcimaValorEstipuladoDocumentoFiscal solicitarClienteAcimaValorEstipuladoDocumentoFiscal;
        private ValorEstipuladoSolicitarClienteDocumentoFiscal valorEstipuladoSolicitarClienteDocumentoFiscal;
        private SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal solicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal;
        private ValorEstipuladoSolicitarCashbackDocumentoFiscal valorEstipuladoSolicitarCashbackDocumentoFiscal;
        private SolicitarUtilizarCashbackAcimaValorEstipuladoNfe solicitarUtilizarCashbackAcimaValorEstipuladoNfe;
        private ValorEstipuladoSolicitarCashbackNfe valorEstipuladoSolicitarCashbackNfe;
        private AlertarUsuarioAcimaQuantidadeEstipulada alertarUsuarioAcimaQuantidadeEstipulada;
        private QuantidadeEstipuladaAlertar quantidadeEstipuladaAlertar;
        /// <summary>
        /// Configuração que define se o campo responsável será obrigatório ao abrir uma mesa/conta.
        /// </summary>
        private SolicitarGarcomAoAbrirMesaConta solicitarGarcomAoAbrirMesaConta;
        private AgruparItensConferenciaMesaContaCliente agruparItensConferenciaMesaContaCliente;
        private AgruparItensImportacaoPontoDeVendas agruparItensImportacaoPontoDeVendas;
        /// <summary>
        /// Configuração que define se o sistema permitirá acessar as telas de Movimentação Financeira somente com o turno aberto.
        /// </summary>
        private PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto permitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto;
        /// <summary>
        /// Configuração que define se o cliente será obrigatório ao abrir um DAV/OS.
        /// </summary>
        private SolicitarClienteAberturaDocumentoFiscal solicitarClienteAberturaDocumentoFiscal;
        /// <summary>
        /// Configuração que define se o vendedor será obrigatório ao abrir um DAV/OS.
        /// </summary>
        private SolicitarVendedorAberturaDocumentoFiscal solicitarVendedorAberturaDocumentoFiscal;
        private ImagemPontoDeVenda imagemPontoDeVenda;
        private ModeloEmailCobrancaInadimplente modeloEmailCobrancaInadimplente;
        private ModeloEmailCobrancaAdimplente modeloEmailCobrancaAdimplente;
        private ImprimirDuplicataUnica imprimirDuplicataUnica;
        private ImprimirDadosFatorConversaoSaida imprimirDadosFatorConversaoSaida;
        private ImprimirCanhotoDestacavelDav imprimirCanhotoDestacavelDav;
        private ImprimirCanhotoDestacavelDavOs imprimirCanhotoDestacavelDavOs;
        private ImprimirRecibo40Colunas imprimirRecibo40Colunas;
        private ImprimirCarne40Colunas imprimirCarne40Colunas;
        private ImprimirSaldoDevedorRecibo imprimirSaldoDevedorRecibo;
        private AnexarBoletoEmailAdimplenteInadimplente anexarBoletoEmailAdimplenteInadimplente;
        private SequenciaControleEntrega sequenciaControleEntrega;
        private TabelaPrecoPadrao tabelaPrecoPadrao;
        private MensagemPromocionalTextoLivreLinha1 mensagemPromocionalTextoLivreLinha1;
        private MensagemPromocionalTextoLivreLinha2 mensagemPromocionalTextoLivreLinha2;
        private ObservacaoPadrao observacaoPadrao;
        private ObservacaoPadraoNFSe observacaoPadraoNFSe;
        private ModeloEmailNotaFiscalEletronicaCancelada modeloEmailNotaFiscalEletronicaCancelada;
        private ModeloEmailCupomFiscalEletronicoCancelado modeloEmailCupomFiscalEletronicoCancelado;
        private NumeroMaximoSenha numeroMaximoSenha;
        private NumeroMesas numeroMesas;
        private NumeroMaximoMesasContasCliente numeroMaximoMesasContasCliente;
        private ModeloEmailCupomFiscalEletronico modeloEmailCupomFiscalEletronico;
        private EnviarEmailPDV enviarEmailPDV;
        private TipoAgendamento tipoAgendamento;
        private ModeloEmailConhecimentoTransporteEletronico modeloEmailConhecimentoTransporteEletronico;
        private ModeloEmailConhecimentoTransporteEletronicoCancelado modeloEmailConhecimentoTransporteEletronicoCancelado;
        private ModeloEmailManifestoEletronicoDocumentoFiscal modeloEmailManifestoEletronicoDocumentoFiscal;
        private GoogleMapsApiKey googleMapsApiKey;
        /// <summary>
        /// Nome da informação que será utilizada para controlar a sequência das movimentações de MDFe da empresa.
        /// </summary>
        private SequenciaMovimentacaoMDFe sequenciaMovimentacaoMDFe;
        private VerificarInternetNFCe verificarInternetNFCe;
        private NumeroViasSuprimentoSangria numeroViasSuprimentoSangria;
        private NumeroViasRecibo numeroViasRecibo;
        private ImprimirCarneVendaPrazo imprimirCarneVendaPrazo;
        private CfopPadraoSaidaAjusteMercadoria cfopPadraoSaidaAjusteMercadoria;
        private CfopPadraoEntradaAjusteMercadoria cfopPadraoEntradaAjusteMercadoria;
        private CfopPadraoEntrada cfopPadraoEntrada;
        private OrdemServicoCampoDestaque ordemServicoCampoDestaque;
        private EmitirDocumentoFiscalConjugado emitirDocumentoFiscalConjugado;
        private TransmitirNotaFiscalServico transmitirNotaFiscalServico;
        private SequenciaMovimentacaoLoteNFSe sequenciaMovimentacaoLoteNFSe;
        private AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida adicionarObservacaoProdutoServicoNaObservacaoDoItemSaida;
        private AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada adicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada;
        private SolicitarVendedorOuTecnicoAoLancarItem solicitarVendedorOuTecnicoAoLancarItem;
        private SolicitarOndeFaturarServicosDavOs solicitarOndeFaturarServicosDavOs;
        private ManterItemRemovidoDav manterItemRemovidoDav;
        /// <summary>
        /// Nome da informação que será utilizada para controlar a sequência das movimentações de Nota de Serviço Eletrônica da empresa.
        /// </summary>
        private SequenciaMovimentacaoNFSe sequenciaMovimentacaoNFSe;
        private ModeloEmailNotaFiscalServicoEletronica modeloEmailNotaFiscalServicoEletronica;
        private ModeloEmailNotaFiscalServicoEletronicaCancelada modeloEmailNotaFiscalServicoEletronicaCancelada;
        private EnviarBoletoNFeNFCe enviarBoletoNFeNFCe;
        private EnviarBoletoNFSe enviarBoletoNFSe;
        private MensagemRodapeDav mensagemRodapeDav;
        private MensagemRodapeDavOs mensagemRodapeDavOs;
        private MensagemRodapeOrcamento mensagemRodapeOrcamento;
        private MontarComposicaoAutomaticamente montarComposicaoAutomaticamente;
        private CfopPadraoCteOperacaoInterna cfopPadraoCteOperacaoInterna;
        private NaturezaOperacaoPadraoCteOperacaoInterna naturezaOperacaoPadraoCteOperacaoInterna;
        private CfopPadraoCteOperacaoInterestadual cfopPadraoCteOperacaoInterestadual;
        private NaturezaOperacaoPadraoCteOperacaoInterestadual naturezaOperacaoPadraoCteOperacaoInterestadual;
        private ContaPadrao contaPadrao;
        private ContaPadraoConhecimentoTransporte contaPadraoConhecimentoTransporte;
        private NaturezaOperacaoPadraoEntrada naturezaOperacaoPadraoEntrada;
        private NaturezaOperacaoPadraoCompra naturezaOperacaoPadraoCompra;
        private NaturezaOperacaoPadrao naturezaOperacaoPadrao;
        private ModalidadeFretePadrao modalidadeFretePadrao;
        /// <summary>
        /// This is the second field of type ModalidadeFretePadrao, after modalidadeFretePadrao; a
        /// third, modalidadeFretePadrao3, comes later. The three are independent variables, so an
        /// assignment to one leaves the others unchanged. Code must pick the field by its exact
        /// name and suffix.
        /// </summary>
        private ModalidadeFretePadrao modalidadeFretePadrao2;
        private PlanoContaOrigemTransferencia planoContaOrigemTransferencia;
        private CentroCustoOrigemTransferencia centroCustoOrigemTransferencia;
        private PlanoContaDestinoTransferencia planoContaDestinoTransferencia;
        private CentroCustoDestinoTransferencia centroCustoDestinoTransferencia;
        private MensagemCanhotoDavOs mensagemCanhotoDavOs;
        private MensagemCanhotoDav mensagemCanhotoDav;
        private EstoqueFisicoPadraoEntrada estoqueFisicoPadraoEntrada;
        private EstoqueFisicoPadraoSaida estoqueFisicoPadraoSaida;
        private PermitirProducaoSemMateriaPrima permitirProducaoSemMateriaPrima;
        private EstoqueFisicoPadraoProducao estoqueFisicoPadraoProducao;
        private TransportadoraPadrao transportadoraPadrao;
        private NumeroViasPreVenda numeroViasPreVenda;
        private NumeroViasRegistroVenda numeroViasRegistroVenda;
        private EspeciePagamentoPadrao especiePagamentoPadrao;
        private AdicionarTotaisPisCofinsObservacaoNFe adicionarTotaisPisCofinsObservacaoNFe;
        private IniciarDavComClienteConsumidor iniciarDavComClienteConsumidor;
        private IniciarDavOsComClienteConsumidor iniciarDavOsComClienteConsumidor;
        private IniciarOrcamentoComClienteConsumidor iniciarOrcamentoComClienteConsumidor;
        private AtualizarPrecoVendaTodasEmpresas atualizarPrecoVendaTodasEmpresas;
        private ImprimirFichaCadastral40Colunas imprimirFichaCadastral40Colunas;
        private SolicitarImpressao solicitarImpressao;
        private ImprimirNotaPromissoria40Colunas imprimirNotaPromissoria40Colunas;
        private ImprimirItemResumidoEm40Colunas imprimirItemResumidoEm40Colunas;
        private SolicitarPessoaAoAbrirMesaConta solicitarPessoaAoAbrirMesaConta;
        private SolicitarNumeroMesaAoAbrirConta solicitarNumeroMesaAoAbrirConta;
        private AtualizarNcmCestImportarXml atualizarNcmCestImportarXml;
        private ValidarDestinatarioImportarXml validarDestinatarioImportarXml;
        private AtualizarCodigoBarrasImportarXml atualizarCodigoBarrasImportarXml;
        private TipoAmbienteConsultaServicoCredito tipoAmbienteConsultaServicoCredito;
        private LoginConsultaServicoCredito loginConsultaServicoCredito;
        private SenhaConsultaServicoCredito senhaConsultaServicoCredito;
        private IdentificadorClienteConsultaServicoCredito identificadorClienteConsultaServicoCredito;
        private ImprimirItemResumidoDanfeNfe imprimirItemResumidoDanfeNfe;
        private ExibirAssinaturaDataRecebimentoTodasPaginas exibirAssinaturaDataRecebimentoTodasPaginas;
        private SequenciaDeliveryRestaurante sequenciaDeliveryRestaurante;
        private MensagemRodapeTicketTroca mensagemRodapeTicketTroca;
        private ExibirImagemProduto exibirImagemProduto;
        private RegistrosPorPaginaProdutoServico registrosPorPaginaProdutoServico;
        private RegistrosPorPaginaPessoa registrosPorPaginaPessoa;
        private DescontarValorIcmsDesonerado descontarValorIcmsDesonerado;
        private AlertarUsuarioTrocoAcimaEstipulado alertarUsuarioTrocoAcimaEstipulado;
        private TrocoEstipuladoAlertar trocoEstipuladoAlertar;
        private UtilizarPainelPedidos utilizarPainelPedidos;
        private MensagemRodapeConferenciaMesaConta mensagemRodapeConferenciaMesaConta;
        private NomeImagemTelaInicial nomeImagemTelaInicial;
        private ImagemTelaInicial imagemTelaInicial;
        private TextoTelaInicial textoTelaInicial;
        private TextoTelaInicialAutoatendimento textoTelaInicialAutoatendimento;
        private TipoFinalizacaoAutoatendimentoBalanca tipoFinalizacaoAutoatendimentoBalanca;
        private ListaProdutosImpressaoComanda listaProdutosImpressaoComanda;
        private ListaProdutos listaProdutos;
        private UsarCodigoFornecedorImportarXml usarCodigoFornecedorImportarXml;
        private AbrirPreVendaAutomaticamenteAoInformarCodigoBarras abrirPreVendaAutomaticamenteAoInformarCodigoBarras;
        private LicencaParametrizaSoft licencaParametrizaSoft;
        private TokenParametrizaSoft tokenParametrizaSoft;
        private SequenciaRpsNFSe sequenciaRpsNFSe;
        private TributacaoFederalPadrao tributacaoFederalPadrao;
        private TributacaoEstadualPadrao tributacaoEstadualPadrao;
        private TributacaoIbsCbsPadrao tributacaoIbsCbsPadrao;
        private UsarPrecoCustoComoPrecoVendaImportacaoXml usarPrecoCustoComoPrecoVendaImportacaoXml;
        private UtilizarRelacaoPisCofins utilizarRelacaoPisCofins;
        /// <summary>
        /// URL da API de integração com a Elo para venderem créditos
        /// </summary>
        private Url url;
        /// <summary>
        /// Token para a API de integração com a Elo para venderem créditos
        /// </summary>
        private Token token;
        private SincronizarQuantidadesAutomaticamente sincronizarQuantidadesAutomaticamente;
        private IntervaloSincronizarQuantidadesAutomaticamente intervaloSincronizarQuantidadesAutomaticamente;
        /// <summary>
        /// Nome da informação que será utilizada para controlar a sequência das notas manuais da empresa.
        /// </summary>
        private SequenciaMovimentacaoNotaManual sequenciaMovimentacaoNotaManual;
        private AbrirNotaManualAutomaticamenteAoLancarItem abrirNotaManualAutomaticamenteAoLancarItem;
        private ExigirConferenciaPagamentoNotaManual exigirConferenciaPagamentoNotaManual;
        private TempoMedioAtendimento tempoMedioAtendimento;
        /// <summary>
        /// This field has the same type, NaturezaOperacaoPadrao, as naturezaOperacaoPadrao declared
        /// earlier. The two fields do not share storage, so reading this one never reflects a value
        /// assigned to the other.
        /// </summary>
        private NaturezaOperacaoPadrao naturezaOperacaoPadrao2;
        private CfopPadraoNfeMobileDentroEstado cfopPadraoNfeMobileDentroEstado;
        private CfopPadraoNfeMobileForaEstado cfopPadraoNfeMobileForaEstado;
        private MunicipioCarregamentoPadraoMdfe municipioCarregamentoPadraoMdfe;
        private CalcularPesoPrecoAutomaticoMdfe calcularPesoPrecoAutomaticoMdfe;
        private ValidarEstoqueAoFaturar validarEstoqueAoFaturar;
        private NumeroRegistrosSaneamentoIMendes numeroRegistrosSaneamentoIMendes;
        private ImprimirNotificacoesAutoatendimentoMobile imprimirNotificacoesAutoatendimentoMobile;
        private NaoDescontarTaraProduto naoDescontarTaraProduto;
        private NaoImprimirCasoPesoMenorTara naoImprimirCasoPesoMenorTara;
        private SolicitarQuantidadeItemUnidade solicitarQuantidadeItemUnidade;
        private InterfaceAmpliadaAutoatendimento interfaceAmpliadaAutoatendimento;
        private AccessKeyShipay accessKeyShipay;
        private SecretKeyShipay secretKeyShipay;
        private PermitirAmbienteHomologacaoFNRH permitirAmbienteHomologacaoFNRH;
        private AccessKeyFNRH accessKeyFNRH;
        private SecretKeyFNRH secretKeyFNRH;
        private ResponsavelKeyFNRH responsavelKeyFNRH;
        private EmailDePagar emailDePagar;
        private SenhaDePagar senhaDePagar;
        private TokenDePagar tokenDePagar;
        private QuantidadeMinimaCreditoDePagar quantidadeMinimaCreditoDePagar;
        private PermitirEnvioDeArquivosFiscaisZenrizoContabil permitirEnvioDeArquivosFiscaisZenrizoContabil;
        private TokenZenrizoContabil tokenZenrizoContabil;
        private EmpresaRelacionadaZenrizoContabil empresaRelacionadaZenrizoContabil;
        private VisualizarQuantidadeSaldoNaListaDeProdutosServicos visualizarQuantidadeSaldoNaListaDeProdutosServicos;
        private QuantidadeLinhasAvancarEntreViasDoTef quantidadeLinhasAvancarEntreViasDoTef;
        private EspeciePagamentoPadraoConhecimentoTransporte especiePagamentoPadraoConhecimentoTransporte;
        private ModeloEmailComprovanteEntrega modeloEmailComprovanteEntrega;
        private EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento evitarVencimentosEmFinaisDeSemanaAoGerarParcelamento;
        /// <summary>
        /// This field is a second ObservacaoPadrao slot, separate from observacaoPadrao. Both can
        /// hold different instances at the same time, and code that reads one does not see what was
        /// written to the other.
        /// </summary>
        private ObservacaoPadrao observacaoPadrao2;
        private QuantidadeItensNotaAjusteMercadoria quantidadeItensNotaAjusteMercadoria;
        private ImprimirItensVendidosFechamentoTurno imprimirItensVendidosFechamentoTurno;
        private UtilizarDataEntradaSaidaDoXml utilizarDataEntradaSaidaDoXml;

        private EmailEmpresaZenrizoContabil emailEmpresaZenrizoContabil;

        private EmailContadorZenrizoContabil emailContadorZenrizoContabil;

        private EnviarEmailAutomaticamente enviarEmailAutomaticamente;

        private IgnorarCertificadoInvalido ignorarCertificadoInvalido;

        /// <summary>
        /// Inside namespace Configuracoes, the bare type name would first resolve to the
        /// sub-namespace of the same name. C# searches the members of the enclosing namespace
        /// before the using directives, so the type has to be written with its namespace prefix to
        /// compile as a type.
        /// </summary>
        private Ifood.Ifood ifood;

        private ImprimirEtiquetaVolumeEmPapelContinuo imprimirEtiquetaVolumeEmPapelContinuo;

        private UsarImpresso40ColunasControleEntrega usarImpresso40ColunasControleEntrega;

        private ImprimirViaEstabelecimentoCarneVendaPrazo imprimirViaEstabelecimentoCarneVendaPrazo;

        private MensagemWhatsApp mensagemWhatsApp;

        private ImprimirEtiquetaObjetoEmPapelContinuo imprimirEtiquetaObjetoEmPapelContinuo;

        private CriarAgendamentoParaPrevisaoEntregaDavOs criarAgendamentoParaPrevisaoEntregaDavOs;

        private NumeroViasDelivery numeroViasDelivery;

        private SincronizarPrecosAutomaticamente sincronizarPrecosAutomaticamente;

        private PermitirSincronizacaoDeDadosScanntech permitirSincronizacaoDeDadosScanntech;

        private UsuarioScanntech usuarioScanntech;

        private SenhaScanntech senhaScanntech;

        private CodigoEmpresaScanntech codigoEmpresaScanntech;

        private NumeroLojaScanntech numeroLojaScanntech;

        /// <summary>
        /// Url1, Url2 and Url3 are three distinct types, not one type reused with numbered field
        /// names like contaPadrao2. Together with the url field of type Url, they form four
        /// unrelated slots, and each accepts only its own type.
        /// </summary>
        private Url1 url1;

        private Url2 url2;

        private Url3 url3;

        private QuantidadeQuartosExibirMapaQuartos quantidadeQuartosExibirMapaQuartos;

        private QuantidadeDiasExibirMapaQuartos quantidadeDiasExibirMapaQuartos;

        private HorarioPadraoCheckOut horarioPadraoCheckOut;

        private HorarioPadraoCheckInHunit horarioPadraoCheckInHunit;

        private SolicitarImpressaoTicketTroca solicitarImpressaoTicketTroca;

        private ImprimirValorCreditoTicketTroca imprimirValorCreditoTicketTroca;

        private EnviarBoletoNFSeNoMesmoEmail enviarBoletoNFSeNoMesmoEmail;

        private EnviarBoletoNFeNFCeNoMesmoEmail enviarBoletoNFeNFCeNoMesmoEmail;

        private ValidadePadraoOrcamento validadePadraoOrcamento;

        private DiasPrazoPadraoDavDavOs diasPrazoPadraoDavDavOs;

        private CasasDecimaisEnviarConcentrador casasDecimaisEnviarConcentrador;

        private DeveQuebrarLinhaDiscriminacaoServico deveQuebrarLinhaDiscriminacaoServico;

        private PontoDeSangria pontoDeSangria;

        private ValorEstipuladoPontoDeSangria valorEstipuladoPontoDeSangria;

        private OpcaoSituacaoPadrao opcaoSituacaoPadrao;

        private MensagemRodapePreVenda mensagemRodapePreVenda;

        private UtilizarDataQuitacaoAoEstornar utilizarDataQuitacaoAoEstornar;

        private ImprimirDadosPagamentoNaDiscriminacaoServico imprimirDadosPagamentoNaDiscriminacaoServico;

        private AdicionarDadosObjetoNaObservacaoDoServicoAoFaturar adicionarDadosObjetoNaObservacaoDoServicoAoFaturar;

        private AgruparServicosAoFaturarDavOs agruparServicosAoFaturarDavOs;

        private UtilizarPainelPedidosPontoDeVenda utilizarPainelPedidosPontoDeVenda;

        private UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao utilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao;

        private UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao utilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao;

        private EmailSngpcAnvisa emailSngpcAnvisa;

        private SenhaSngpcAnvisa senhaSngpcAnvisa;

        private SomAlertaNotificacao somAlertaNotificacao;

        private ServicoPadraoHospedagem servicoPadraoHospedagem;

        private ServicoPadraoLocacao servicoPadraoLocacao;

        private LoginHunit loginHunit;

        private SenhaHunit senhaHunit;

        private CodigoHotelHunit codigoHotelHunit;

        private SenhaControleFechaduras senhaControleFechaduras;

        private SituacaoPadraoMapaQuartos situacaoPadraoMapaQuartos;

        private SequenciaTotemAutoatendimento sequenciaTotemAutoatendimento;

        /// <summary>
        /// Field order in this class has no runtime meaning because no field has an initializer.
        /// This field can sit far from numeroMaximoSenha, and declarations can be reordered without
        /// changing behaviour.
        /// </summary>
        private NumeroMinimoSenha numeroMinimoSenha;

        private MostrarDiasAtrasadosGerenciamentoDiario mostrarDiasAtrasadosGerenciamentoDiario;

        private DiasAtrasoGerenciamentoDiario diasAtrasoGerenciamentoDiario;

        private MostrarDiasFuturosGerenciamentoDiario mostrarDiasFuturosGerenciamentoDiario;

        private DiasFuturoGerenciamentoDiario diasFuturoGerenciamentoDiario;

        private UsarImpresso40ColunasHospedagens usarImpresso40ColunasHospedagens;

        private NumeroViasComprovanteCarteiraDigital numeroViasComprovanteCarteiraDigital;

        private CarregarQuantidadeRegistrosBuscaMovimentacao carregarQuantidadeRegistrosBuscaMovimentacao;

        private QuantidadeRegistrosCarregarBuscaMovimentacoes quantidadeRegistrosCarregarBuscaMovimentacoes;

        private CalcularPrecoPorHoraHospedagem calcularPrecoPorHoraHospedagem;

        private UtilizarPrePagoComoDescontoHospedagem utilizarPrePagoComoDescontoHospedagem;

        private GerarDavOsAutomaticamenteAoEfetuarCheckOut gerarDavOsAutomaticamenteAoEfetuarCheckOut;

        private ObjetoPadrao objetoPadrao;

        private VerificarAnimalEdicao verificarAnimalEdicao;

        private NumeroViasComprovantePbm numeroViasComprovantePbm;

        private ObservacaoContratoLocacaoPadrao observacaoContratoLocacaoPadrao;

        private MostrarOpcaoImportarTodasPendentes mostrarOpcaoImportarTodasPendentes;

        /// <summary>
        /// Configuração que define se em movimentações de saída pré-venda é permitido utilizar o cliente consumidor.
        /// </summary>
        private PermitirPreVendaComClienteConsumidor permitirPreVendaComClienteConsumidor;

        private ImprimirSaldoDevedorAposVenda imprimirSaldoDevedorAposVenda;

        private ImprimirCashbackDisponivelAposVenda imprimirCashbackDisponivelAposVenda;

        private SerasaScore serasaScore;

        private AnotacaoCompleta anotacaoCompleta;

        private ImprimirCodigoItemImpressoAmbienteDeProducao imprimirCodigoItemImpressoAmbienteDeProducao;

        private ImprimirDescricaoAmbienteImpressoAmbienteDeProducao imprimirDescricaoAmbienteImpressoAmbienteDeProducao;

        private EmailAssinanteGuiaDaFarmacia emailAssinanteGuiaDaFarmacia;

        private SenhaAssinanteGuiaDaFarmacia senhaAssinanteGuiaDaFarmacia;

        private MensagemViaEstabelecimento mensagemViaEstabelecimento;

        private SenhaAssinanteAbcFarma senhaAssinanteAbcFarma;

        private AdministradoraCartaoShipay administradoraCartaoShipay;

        private ObservacaoComprovanteReserva observacaoComprovanteReserva;

        private ObservacaoPadraoImpressoGenericoAnimal observacaoPadraoImpressoGenericoAnimal;

        private AdicionarObservacaoContratoNfse adicionarObservacaoContratoNfse;

        private LimitarUtilizacaoValorCashback limitarUtilizacaoValorCashback;

        private PercentualLimiteValorUtilizacaoCashBack percentualLimiteValorUtilizacaoCashBack;

        private ImprimirImagemProdutoOrcamento imprimirImagemProdutoOrcamento;

        private SolicitarImpressaoImagensItensMovimentacao solicitarImpressaoImagensItensMovimentacao;

        private SolicitarImpressaoImagensAnexasDavOs solicitarImpressaoImagensAnexasDavOs;

        private ImprimirDadosDeTributacaoNoItem imprimirDadosDeTributacaoNoItem;

        private SuprimirTotalNotaDanfeSimplificadoEtiqueta suprimirTotalNotaDanfeSimplificadoEtiqueta;
        private SuprimirTotaisReformaTributariaDanfeNfe suprimirTotaisReformaTributariaDanfeNfe;

        /// <summary>
        /// These sixteen ModeloMensagem fields each have their own type. None of them shares
        /// storage with the ModeloEmail fields declared earlier, so each message template and each
        /// email template can be set independently.
        /// </summary>
        private ModeloMensagemDav modeloMensagemDav;

        private ModeloMensagemDavOs modeloMensagemDavOs;

        private ModeloMensagemOrcamento modeloMensagemOrcamento;

        private ModeloMensagemNotaFiscalEletronica modeloMensagemNotaFiscalEletronica;

        private ModeloMensagemCupomFiscalEletronico modeloMensagemCupomFiscalEletronico;

        private ModeloMensagemNotaFiscalEletronicaCancelada modeloMensagemNotaFiscalEletronicaCancelada;

        private ModeloMensagemCupomFiscalEletronicoCancelado modeloMensagemCupomFiscalEletronicoCancelado;

        private ModeloMensagemConhecimentoTransporteEletronico modeloMensagemConhecimentoTransporteEletronico;

        private ModeloMensagemManifestoEletronicoDocumentoFiscal modeloMensagemManifestoEletronicoDocumentoFiscal;

        private ModeloMensagemNotaFiscalServicoEletronica modeloMensagemNotaFiscalServicoEletronica;

        private ModeloMensagemNotaFiscalServicoEletronicaCancelada modeloMensagemNotaFiscalServicoEletronicaCancelada;

        private ModeloMensagemComprovanteEntrega modeloMensagemComprovanteEntrega;

        private ModeloMensagemRecibo modeloMensagemRecibo;

        private ModeloMensagemBoleto modeloMensagemBoleto;

        private ModeloMensagemCobrancaInadimplente modeloMensagemCobrancaInadimplente;

        private ModeloMensagemCobrancaAdimplente modeloMensagemCobrancaAdimplente;

        private ObservacaoContratoPadrao observacaoContratoPadrao;

        private FormulaDifal formulaDifal;
        private FormulaCreditoPresumido formulaCreditoPresumido;

        private SequenciaPedirMenu sequenciaPedirMenu;

        private ListaEspeciePagamentoVisivel listaEspeciePagamentoVisivel;

        private EnviarBoletoCTeNoMesmoEmail enviarBoletoCTeNoMesmoEmail;

        private QuantidadeObjetosExibirMapaLocacoes quantidadeObjetosExibirMapaLocacoes;

        private QuantidadeDiasExibirMapaLocacoes quantidadeDiasExibirMapaLocacoes;

        private TiposLimiteValorCashback tiposLimiteValorCashback;
        private ListaPessoasAutorizadasAcessarXml listaPessoasAutorizadasAcessarXml;
        /// <summary>
        /// This is a second field of type ContaPadrao, independent of contaPadrao. An assignment to
        /// either one leaves the other as it was.
        /// </summary>
        private ContaPadrao contaPadrao2;

        private QuitarParcelaAVistaAutomaticamente quitarParcelaAVistaAutomaticamente;

        private GerarMovimentacaoFinanceiraCreditoLoja gerarMovimentacaoFinanceiraCreditoLoja;

        private UtilizarPagamentoNaPreVenda utilizarPagamentoNaPreVenda;

        private SequenciaLocacao sequenciaLocacao;

        private ProtegerPdfExportadoComSenha protegerPdfExportadoComSenha;

        private ImprimirUmReciboPorDocumentoQuitado imprimirUmReciboPorDocumentoQuitado;

        /// <summary>
        /// Qualified for the same reason as the field of the type that shares its namespace's name.
        /// An unqualified Dominio would bind to the sub-namespace Configuracoes.Dominio, not to the
        /// type declared inside it.
        /// </summary>
        private Dominio.Dominio dominio;

        private TipoConsultaServicoCredito tipoConsultaServicoCredito;

        private RelatoriosGeracaoAutomatica relatoriosGeracaoAutomatica;

        private DiaGeracaoAutomatica diaGeracaoAutomatica;

        private EnviarRelatoriosParaPortalContador enviarRelatoriosParaPortalContador;

        private ArquivosFiscaisGeracaoAutomatica arquivosFiscaisGeracaoAutomatica;
        private DiaGeracaoArquivosFiscais diaGeracaoArquivosFiscais;

        private EnviarArquivosFiscaisParaPortalContador enviarArquivosFiscaisParaPortalContador;

        private IntervaloRegeneracaoBalancaMinutos intervaloRegeneracaoBalancaMinutos;

        private IntervaloRegeneracaoTerminalConsultaMinutos intervaloRegeneracaoTerminalConsultaMinutos;

        private IntervaloRegeneracaoEtiquetasMinutos intervaloRegeneracaoEtiquetasMinutos;

        private TipoTomadorPadraoCte tipoTomadorPadraoCte;

        private UtilizarPainelMenuRapidoComoPadrao utilizarPainelMenuRapidoComoPadrao;

        private EfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado efetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado;

        private ImprimirComprovanteComanda imprimirComprovanteComanda;

        private GerarNumeracaoComandaAutoatendimentoAutomaticamente gerarNumeracaoComandaAutoatendimentoAutomaticamente;

        private SequenciaComandaAutoatendimento sequenciaComandaAutoatendimento;

        private ImprimirCodigoBarrasItemDanfeNfe imprimirCodigoBarrasItemDanfeNfe;

        private ImprimirStItemDanfeNfe imprimirStItemDanfeNfe;

        private ImprimirFcpItemDanfeNfe imprimirFcpItemDanfeNfe;

        private ImprimirUnidadeQuantidadeTributariaItemDanfeNfe imprimirUnidadeQuantidadeTributariaItemDanfeNfe;

        private ImprimirNumeroEItemPedidoCompraItemDanfeNfe imprimirNumeroEItemPedidoCompraItemDanfeNfe;

        private DescricaoItemAgrupadoAoFaturarDavOs descricaoItemAgrupadoAoFaturarDavOs;

        private ImprimirValoresDescritivoConcatenado imprimirValoresDescritivoConcatenado;

        private QuantidadePaineisSenha quantidadePaineisSenha;

        private SolicitarOndeFaturarContrato solicitarOndeFaturarContrato;

        private EnviarEmailAutomaticoFaturamentoAutomaticoContrato enviarEmailAutomaticoFaturamentoAutomaticoContrato;

        private RegistrosPorPaginaOrdemServico registrosPorPaginaOrdemServico;

        private UtilizarValidacaoTicketConsumo utilizarValidacaoTicketConsumo;

        private DiasValidadeTicketConsumo diasValidadeTicketConsumo;

        private DiasValidadeCashback diasValidadeCashback;

        private PermitirSincronizacaoGalsazaPro permitirSincronizacaoGalsazaPro;

        private ApiKeyGalsazaPro apiKeyGalsazaPro;

        private SecretGalsazaPro secretGalsazaPro;

        private UtilizarShipayDePagar utilizarShipayDePagar;

        private HoraFinalValidadeTicketConsumo horaFinalValidadeTicketConsumo;

        private MostrarSomenteLotesValidos mostrarSomenteLotesValidos;

        private EstoqueFisicoPadraoComposicao estoqueFisicoPadraoComposicao;

        private ModeloMensagemPreVenda modeloMensagemPreVenda;

        private ImprimirLocalizacao imprimirLocalizacao;

        private OrdenarLocalizacao ordenarLocalizacao;

        private ImprimirNcm imprimirNcm;

        private CustoBaseFormacaoPrecoVenda custoBaseFormacaoPrecoVenda;

        private SequenciaMovimentacaoCotacao sequenciaMovimentacaoCotacao;

        private ModeloEmailCotacao modeloEmailCotacao;

        private ModeloMensagemCotacao modeloMensagemCotacao;

        private DiasValidadePadraoCotacao diasValidadePadraoCotacao;

        private ConsiderarFreteNaApuracaoCotacao considerarFreteNaApuracaoCotacao;

        private ConsiderarOutrosCustosNaApuracaoCotacao considerarOutrosCustosNaApuracaoCotacao;

        private ConsiderarPrazoPagamentoNaApuracaoCotacao considerarPrazoPagamentoNaApuracaoCotacao;

        private TaxaJurosMensalApuracaoCotacao taxaJurosMensalApuracaoCotacao;

        private PercentualToleranciaEmpateCotacao percentualToleranciaEmpateCotacao;

        private PrimeiroCriterioDesempateCotacao primeiroCriterioDesempateCotacao;

        private SegundoCriterioDesempateCotacao segundoCriterioDesempateCotacao;

        private TerceiroCriterioDesempateCotacao terceiroCriterioDesempateCotacao;

        private SolicitarEmissaoNfePessoaJuridica solicitarEmissaoNfePessoaJuridica;

        private ProdutoServicoConsumacaoMinima produtoServicoConsumacaoMinima;

        private DeliveryEntregaGratis deliveryEntregaGratis;

        private ValorMinimoDeliveryEntregaGratis valorMinimoDeliveryEntregaGratis;

        private ImprimirPreVendaEmFolhaA4 imprimirPreVendaEmFolhaA4;

        private OrientacaoDanfeNfePdv orientacaoDanfeNfePdv;

        private CouvertArtistico couvertArtistico;

        private ImprimirParcelamentoDavDavOs imprimirParcelamentoDavDavOs;

        private ImprimirMarca imprimirMarca;

        /// <summary>
        /// This is the third ModalidadeFretePadrao field, alongside modalidadeFretePadrao and
        /// modalidadeFretePadrao2. It keeps its own value, separate from the other two.
        /// </summary>
        private ModalidadeFretePadrao modalidadeFretePadrao3;

        /// <summary>
        /// This is a second TransportadoraPadrao field, separate from transportadoraPadrao. Each
        /// can hold a different instance, and neither assignment affects the other.
        /// </summary>
        private TransportadoraPadrao transportadoraPadrao2;

        private MostrarSomenteItensComQuantidadeSaldoPositiva mostrarSomenteItensComQuantidadeSaldoPositiva;

        private SanearIMendesAutomaticamente sanearIMendesAutomaticamente;

        private ImprimirPreferencialmenteNomeFantasia imprimirPreferencialmenteNomeFantasia;

        private ModeloEmailNotaFiscalEletronicaTransportadora modeloEmailNotaFiscalEletronicaTransportadora;
        private ExibirTotalBrutoNosImpressos exibirTotalBrutoNosImpressos;
        private TokenPlacaFipe tokenPlacaFipe;
        private ExigirAutorizacaoTerceiro exigirAutorizacaoTerceiro;
        private EnviarInformacoesFinanceiras enviarInformacoesFinanceiras;
        private ConsiderarParcelasVencidasNosUltimosXDias considerarParcelasVencidasNosUltimosXDias;
        private ConsiderarParcelasQueVencemEmXDias considerarParcelasQueVencemEmXDias;
        private EnviarInformacoesVacinacoesAnimais enviarInformacoesVacinacoesAnimais;
        private ConsiderarVacinacoesAgendadasENaoAplicadasEmXDias considerarVacinacoesAgendadasENaoAplicadasEmXDias;
        private EnviarInformacoesConsultasAnimais enviarInformacoesConsultasAnimais;
        private ConsiderarConsultasAgendadasEmXDias considerarConsultasAgendadasEmXDias;
        private EnviarInformacoesCashback enviarInformacoesCashback;
        private HorarioEnvioAutomaticoWhatsApp horarioEnvioAutomaticoWhatsApp;

        private AvisarCashbackCreditado avisarCashbackCreditado;

        private AvisarCashbackAVencerEmXDias avisarCashbackAVencerEmXDias;

        private DiasSemMovimentoCashback diasSemMovimentoCashback;

        private ValorMinimoCashbackParaAviso valorMinimoCashbackParaAviso;

        private ModeloMensagemCashbackCreditado modeloMensagemCashbackCreditado;

        private ModeloMensagemCashbackAVencer modeloMensagemCashbackAVencer;

        private ModeloMensagemCashbackSaldoParado modeloMensagemCashbackSaldoParado;

        private SolicitarCompartilhamentoWhatsApp solicitarCompartilhamentoWhatsApp;

        /// <summary>
        /// Like every field above, it is private, per instance and without an initializer. It keeps
        /// its type's default value until a member of GrupoConfiguracaoFactory assigns it.
        /// </summary>
        private UtilizarFuncionalidadeSegmentacaoItensOrcamento utilizarFuncionalidadeSegmentacaoItensOrcamento;
    }
}
