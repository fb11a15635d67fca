/*
 * Stores the output-side (Saida) configuration as one property per setting, each with its own
 * type, grouped under names for movement sequences, printing, e-mail models, stock and customer
 * alerts, table and delivery limits and default texts. Every setting has a public auto-property
 * and a matching Set method. The Set method passes the argument to
 * AssertionConcern.AssertArgumentNotNull with the shared exception_NaoPodeSerNulo message, then
 * assigns it. The constructor only forwards its five audit values to GrupoConfiguracao, so each
 * setting keeps its default until something assigns it. The setters share no state, can run in any
 * order, and a later call for the same setting replaces the earlier value.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
  public partial class Saida : GrupoConfiguracao
  {
    #region Auto Properties
    #region Campos operacao

    /// <summary>
    /// The seven SequenciaMovimentacao properties starting here are independent objects. Nothing
    /// below reads, compares or advances them. Each only holds whatever its Set method last
    /// received, so any numbering logic has to live in the types themselves or in their callers.
    /// </summary>
    public SequenciaMovimentacaoDav SequenciaMovimentacaoDav { get; set; }
    /// <summary>
    /// SequenciaMovimentacaoNotaManual sits next to the DAV sequence but has its own setter, so
    /// changing one never touches the other.
    /// </summary>
    public SequenciaMovimentacaoNotaManual SequenciaMovimentacaoNotaManual { get; set; }

    public SequenciaMovimentacaoNFe SequenciaMovimentacaoNFe { get; set; }

    public SequenciaMovimentacaoNFCe SequenciaMovimentacaoNFCe { get; set; }

    /// <summary>
    /// The contingency NFCe sequence is a separate property from SequenciaMovimentacaoNFCe above.
    /// Filling one does not fill the other, and a caller that needs both must set both.
    /// </summary>
    public SequenciaMovimentacaoNFCeContingencia SequenciaMovimentacaoNFCeContingencia { get; set; }

    public SequenciaMovimentacaoCTe SequenciaMovimentacaoCTe { get; set; }

    public SequenciaMovimentacaoMDFe SequenciaMovimentacaoMDFe { get; set; }
    /// <summary>
    /// The print settings from here are written by Set methods of the same name. The one exception
    /// is ImprimirDanfeNfceResumido, whose setter is named SetImprimirCompletoDanfeNfceResumido.
    /// </summary>
    public ImprimirDetalheDaVendaNfce ImprimirDetalheDaVendaNfce { get; set; }
    public ImprimirViaUnicaDanfeNfceContingencia ImprimirViaUnicaDanfeNfceContingencia { get; set; }
    public ImprimirPedidoNoAmbienteDeProducao ImprimirPedidoNoAmbienteDeProducao { get; set; }

    /// <summary>
    /// A search for a setter called SetImprimirDanfeNfceResumido finds nothing. This property is
    /// assigned through SetImprimirCompletoDanfeNfceResumido.
    /// </summary>
    public ImprimirDanfeNfceResumido ImprimirDanfeNfceResumido { get; set; }
    /// <summary>
    /// The NFCe and NFe item-summary settings are two distinct types and properties. Each is set
    /// separately, with no link between them.
    /// </summary>
    public ImprimirItemResumidoDanfeNfce ImprimirItemResumidoDanfeNfce { get; set; }
    public ImprimirItemResumidoDanfeNfe ImprimirItemResumidoDanfeNfe { get; set; }
    public ExibirAssinaturaDataRecebimentoTodasPaginas ExibirAssinaturaDataRecebimentoTodasPaginas { get; set; }
    public ImprimirDadosDoEncerranteItemDanfeNfce ImprimirDadosDoEncerranteItemDanfeNfce { get; set; }

    /// <summary>
    /// ModeloEmailDavOs has no setter named after it. It is written by
    /// SetModeloEmailOrcamentoDavOs, which is easy to confuse with SetModeloEmailOrcamento, the
    /// setter for ModeloEmailOrcamento.
    /// </summary>
    public ModeloEmailDav ModeloEmailDav { get; set; }
    public ModeloEmailDavOs ModeloEmailDavOs { get; set; }
    public ModeloEmailOrcamento ModeloEmailOrcamento { get; set; }

    /// <summary>
    /// Each e-mail model for an issued document has a separate cancelled-document counterpart (NFe,
    /// NFCe, CTe, and NFSe further down). Setting the issued model leaves the cancelled one at its
    /// previous value.
    /// </summary>
    public ModeloEmailNotaFiscalEletronica ModeloEmailNotaFiscalEletronica { get; set; }
    public ModeloEmailCupomFiscalEletronico ModeloEmailCupomFiscalEletronico { get; set; }
    public ModeloEmailCartaCorrecao ModeloEmailCartaCorrecao { get; set; }
    public ModeloEmailNotaFiscalEletronicaCancelada ModeloEmailNotaFiscalEletronicaCancelada { get; set; }
    public ModeloEmailCupomFiscalEletronicoCancelado ModeloEmailCupomFiscalEletronicoCancelado { get; set; }
    public ModeloEmailConhecimentoTransporteEletronico ModeloEmailConhecimentoTransporteEletronico { get; set; }
    public ModeloEmailConhecimentoTransporteEletronicoCancelado ModeloEmailConhecimentoTransporteEletronicoCancelado { get; set; }
    public ModeloEmailManifestoEletronicoDocumentoFiscal ModeloEmailManifestoEletronicoDocumentoFiscal { get; set; }

    /// <summary>
    /// PermitirEstoqueNegativo and PermitirEstoqueNegativoDocumentoAuxiliarVenda are stored
    /// independently. Nothing here makes one imply or override the other; callers decide which
    /// applies.
    /// </summary>
    public PermitirEstoqueNegativo PermitirEstoqueNegativo { get; set; }

    public PermitirEstoqueNegativoDocumentoAuxiliarVenda PermitirEstoqueNegativoDocumentoAuxiliarVenda { get; set; }

    /// <summary>
    /// The three Alertar settings here accept any non-null object of their own type. No value
    /// inside them is inspected at this level.
    /// </summary>
    public AlertarQuantidadeMinimaMaximaAtingida AlertarQuantidadeMinimaMaximaAtingida { get; set; }

    public AlertarClienteInadimplente AlertarClienteInadimplente { get; set; }

    public AlertarItemDuplicado AlertarItemDuplicado { get; set; }
    /// <summary>
    /// The settings from here to TempoNaoConsumo mix flags and durations. The class treats them
    /// identically: stored as given, with only the null assertion in their setters.
    /// </summary>
    public EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco { get; set; }
    public UsarImpresso40ColunasDelivery UsarImpresso40ColunasDelivery { get; set; }
    /// <summary>
    /// The property, type and setter all carry the spelling SolicitarReplicacaoUltimoDelivey. Any
    /// rename has to change all three together.
    /// </summary>
    public SolicitarReplicacaoUltimoDelivey SolicitarReplicacaoUltimoDelivey { get; set; }
    public UsarImpresso40ColunasComprovanteEntrega UsarImpresso40ColunasComprovanteEntrega { get; set; }
    /// <summary>
    /// The three Tempo settings get no unit or range check here. Any non-null object passes, so
    /// bounds can only come from the types or their callers.
    /// </summary>
    public TempoCancelamentoReserva TempoCancelamentoReserva { get; set; }
    public TempoIntervaloReserva TempoIntervaloReserva { get; set; }
    public TempoNaoConsumo TempoNaoConsumo { get; set; }

    /// <summary>
    /// The property name OrientacaoDanfe differs from both its type OrientacaoDanfeSaida and its
    /// setter SetOrientacaoDanfeNfe. Search by all three names when tracing where it is written.
    /// </summary>
    public OrientacaoDanfeSaida OrientacaoDanfe { get; set; }

    public SolicitarVendedorAoLancarMovimentacaoSaida SolicitarVendedorAoLancarMovimentacaoSaida { get; set; }

    /// <summary>
    /// The flag and the threshold value are separate properties with separate setters. Nothing here
    /// requires the value to be set when the flag is, so a caller can see a flag with a default
    /// threshold.
    /// </summary>
    public SolicitarClienteAcimaValorEstipuladoDocumentoFiscal SolicitarClienteAcimaValorEstipuladoDocumentoFiscal { get; set; }

    public ValorEstipuladoSolicitarClienteDocumentoFiscal ValorEstipuladoSolicitarClienteDocumentoFiscal { get; set; }

    /// <summary>
    /// The same flag-plus-threshold pairing as the customer settings above, here for cashback. The
    /// two halves are independent, and they can be set in either order.
    /// </summary>
    public SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal { get; set; }

    public ValorEstipuladoSolicitarCashbackDocumentoFiscal ValorEstipuladoSolicitarCashbackDocumentoFiscal { get; set; }
    /// <summary>
    /// AlertarUsuarioAcimaQuantidadeEstipulada pairs with QuantidadeEstipuladaAlertar. The latter's
    /// setter is named SetQuantidadeEstipuladaAlertarUsuario, which does not match the property
    /// name.
    /// </summary>
    public AlertarUsuarioAcimaQuantidadeEstipulada AlertarUsuarioAcimaQuantidadeEstipulada { get; set; }
    public QuantidadeEstipuladaAlertar QuantidadeEstipuladaAlertar { get; set; }
    /// <summary>
    /// InformacaoCodigoBarras and DigitosCodigoInformacaoCodigoBarras are stored separately. No
    /// check here ties the digit count to the barcode setting.
    /// </summary>
    public InformacaoCodigoBarras InformacaoCodigoBarras { get; set; }

    public DigitosCodigoInformacaoCodigoBarras DigitosCodigoInformacaoCodigoBarras { get; set; }
    /// <summary>
    /// The opening-time prompts for customer and seller are distinct from the per-movement seller
    /// prompt at SolicitarVendedorAoLancarMovimentacaoSaida. Each has its own setter and value.
    /// </summary>
    public SolicitarClienteAberturaDocumentoFiscal SolicitarClienteAberturaDocumentoFiscal { get; set; }

    public SolicitarVendedorAberturaDocumentoFiscal SolicitarVendedorAberturaDocumentoFiscal { get; set; }

    /// <summary>
    /// ImagemPontoDeVenda is held as its own type. The setter checks only for null, not for content
    /// or size.
    /// </summary>
    public ImagemPontoDeVenda ImagemPontoDeVenda { get; set; }
    public ImprimirDuplicataUnica ImprimirDuplicataUnica { get; set; }
    public ImprimirDadosFatorConversaoSaida ImprimirDadosFatorConversaoSaida { get; set; }
    /// <summary>
    /// The DAV and DAV OS detachable-stub settings are two properties. Setting one has no effect on
    /// the other.
    /// </summary>
    public ImprimirCanhotoDestacavelDav ImprimirCanhotoDestacavelDav { get; set; }

    public ImprimirCanhotoDestacavelDavOs ImprimirCanhotoDestacavelDavOs { get; set; }

    public SequenciaControleEntrega SequenciaControleEntrega { get; set; }

    /// <summary>
    /// TabelaPrecoPadrao is stored as an object. Nothing here verifies that it refers to an
    /// existing price table.
    /// </summary>
    public TabelaPrecoPadrao TabelaPrecoPadrao { get; set; }

    /// <summary>
    /// The two promotional lines are separate properties. An unset second line keeps its default
    /// while the first holds a value.
    /// </summary>
    public MensagemPromocionalTextoLivreLinha1 MensagemPromocionalTextoLivreLinha1 { get; set; }

    public MensagemPromocionalTextoLivreLinha2 MensagemPromocionalTextoLivreLinha2 { get; set; }
    /// <summary>
    /// ObservacaoPadrao and ObservacaoPadraoNFSe are independent. Setting the general default does
    /// not fill the NFSe one.
    /// </summary>
    public ObservacaoPadrao ObservacaoPadrao { get; set; }
    public ObservacaoPadraoNFSe ObservacaoPadraoNFSe { get; set; }
    /// <summary>
    /// The three table/account prompts and the three numeric limits below are stored as given. No
    /// relation between them is checked here, such as NumeroMaximoMesasContasCliente against
    /// NumeroMesas.
    /// </summary>
    public SolicitarGarcomAoAbrirMesaConta SolicitarGarcomAoAbrirMesaConta { get; set; }
    public SolicitarPessoaAoAbrirMesaConta SolicitarPessoaAoAbrirMesaConta { get; set; }
    public SolicitarNumeroMesaAoAbrirConta SolicitarNumeroMesaAoAbrirConta { get; set; }
    public NumeroMaximoSenha NumeroMaximoSenha { get; set; }
    public NumeroMesas NumeroMesas { get; set; }
    public NumeroMaximoMesasContasCliente NumeroMaximoMesasContasCliente { get; set; }
    /// <summary>
    /// The property is named EnviarEmailPdv while its type is EnviarEmailPDV. The setter
    /// SetEnviarEmailPdv follows the property's casing.
    /// </summary>
    public EnviarEmailPDV EnviarEmailPdv { get; set; }
    /// <summary>
    /// GoogleMapsApiKey is stored like every other setting. The setter applies only the null
    /// assertion and no format check.
    /// </summary>
    public GoogleMapsApiKey GoogleMapsApiKey { get; set; }

    public VerificarInternetNFCe VerificarInternetNFCe { get; set; }
    /// <summary>
    /// The two print-copy counts accept any non-null object. A zero or negative count inside the
    /// object is not rejected at this level.
    /// </summary>
    public NumeroViasSuprimentoSangria NumeroViasSuprimentoSangria { get; set; }
    public NumeroViasRecibo NumeroViasRecibo { get; set; }
    public ImprimirCarneVendaPrazo ImprimirCarneVendaPrazo { get; set; }
    /// <summary>
    /// CfopPadraoSaidaAjusteMercadoria is stored without validation of the code it carries. Only a
    /// null argument is refused by its setter.
    /// </summary>
    public CfopPadraoSaidaAjusteMercadoria CfopPadraoSaidaAjusteMercadoria { get; set; }
    public OrdemServicoCampoDestaque OrdemServicoCampoDestaque { get; set; }
    public EmitirDocumentoFiscalConjugado EmitirDocumentoFiscalConjugado { get; set; }
    public TransmitirNotaFiscalServico TransmitirNotaFiscalServico { get; set; }
    /// <summary>
    /// The NFSe batch sequence is a different property from SequenciaMovimentacaoNfSe further down.
    /// Each has its own setter, and the two are never synchronized here.
    /// </summary>
    public SequenciaMovimentacaoLoteNFSe SequenciaMovimentacaoLoteNFSe { get; set; }
    public AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida { get; set; }
    public SolicitarVendedorOuTecnicoAoLancarItem SolicitarVendedorOuTecnicoAoLancarItem { get; set; }
    public SolicitarOndeFaturarServicosDavOs SolicitarOndeFaturarServicosDavOs { get; set; }
    /// <summary>
    /// The property SequenciaMovimentacaoNfSe is typed SequenciaMovimentacaoNFSe, and its setter is
    /// SetSequenciaMovimentacaoNfSe. Mind the differing capitalization when searching.
    /// </summary>
    public SequenciaMovimentacaoNFSe SequenciaMovimentacaoNfSe { get; set; }
    public ModeloEmailNotaFiscalServicoEletronica ModeloEmailNotaFiscalServicoEletronica { get; set; }
    public ModeloEmailNotaFiscalServicoEletronicaCancelada ModeloEmailNotaFiscalServicoEletronicaCancelada { get; set; }
    /// <summary>
    /// The boleto settings for NFSe and for NFe/NFCe are two separate properties. Enabling one
    /// leaves the other unchanged.
    /// </summary>
    public EnviarBoletoNFSe EnviarBoletoNFSe { get; set; }

    public EnviarBoletoNFeNFCe EnviarBoletoNFeNFCe { get; set; }
    /// <summary>
    /// The footer and stub messages for DAV and DAV OS are four independent properties. Each is
    /// written only by its own setter or by direct assignment.
    /// </summary>
    public MensagemRodapeDav MensagemRodapeDav { get; set; }
    public MensagemRodapeDavOs MensagemRodapeDavOs { get; set; }
    public MensagemCanhotoDavOs MensagemCanhotoDavOs { get; set; }

    public MensagemCanhotoDav MensagemCanhotoDav { get; set; }

    #endregion
    #endregion

    /// <summary>
    /// Only the audit data (code, creation date, last modifying user, last modification time,
    /// version text) reaches GrupoConfiguracao. No setting is assigned, so a freshly built Saida
    /// has every setting at its default until the Set methods run.
    /// </summary>
    public Saida(int codigo, DateTime dataCriado, int usuarioUltimaModificacao, DateTime dataHoraUltimaModificacao, string registroVersao) : base(codigo, dataCriado, usuarioUltimaModificacao, dataHoraUltimaModificacao, registroVersao)
    {
    }

    /// <summary>
    /// Every Set method in this class follows this shape: assert the argument is not null, then
    /// assign. If the assertion rejects null by throwing, the assignment never runs and the
    /// property keeps its prior value. Example: after SetSequenciaMovimentacaoDav(a), a later
    /// SetSequenciaMovimentacaoDav(null) leaves the property holding a.
    /// </summary>
    public void SetSequenciaMovimentacaoDav(SequenciaMovimentacaoDav sequenciaMovimentacaoDav)
    {
      // The check has to come before the assignment. Swapping the two lines would store null first
      // and only then fail, leaving the setting cleared.
      AssertionConcern.AssertArgumentNotNull(sequenciaMovimentacaoDav, Main.Resources.Messages.exception_NaoPodeSerNulo);
      // The argument is stored by reference. Later changes to the same object by its owner are
      // visible through this property.
      SequenciaMovimentacaoDav = sequenciaMovimentacaoDav;
    }

    /// <summary>
    /// Same shape as the DAV setter. Calling it twice with the same instance just reassigns that
    /// instance.
    /// </summary>
    public void SetSequenciaMovimentacaoNotaManual(SequenciaMovimentacaoNotaManual sequenciaMovimentacaoNotaManual)
    {
      AssertionConcern.AssertArgumentNotNull(sequenciaMovimentacaoNotaManual, Main.Resources.Messages.exception_NaoPodeSerNulo);
      SequenciaMovimentacaoNotaManual = sequenciaMovimentacaoNotaManual;
    }

    public void SetSequenciaMovimentacaoNFe(SequenciaMovimentacaoNFe sequenciaMovimentacaoNFe)
    {
      AssertionConcern.AssertArgumentNotNull(sequenciaMovimentacaoNFe, Main.Resources.Messages.exception_NaoPodeSerNulo);
      SequenciaMovimentacaoNFe = sequenciaMovimentacaoNFe;
    }

    public void SetSequenciaMovimentacaoNFCe(SequenciaMovimentacaoNFCe sequenciaMovimentacaoNFCe)
    {
      AssertionConcern.AssertArgumentNotNull(sequenciaMovimentacaoNFCe, Main.Resources.Messages.exception_NaoPodeSerNulo);
      SequenciaMovimentacaoNFCe = sequenciaMovimentacaoNFCe;
    }

    /// <summary>
    /// The contingency sequence has its own setter. Filling SequenciaMovimentacaoNFCe above does
    /// not populate this one.
    /// </summary>
    public void SetSequenciaMovimentacaoNFCeContingencia(SequenciaMovimentacaoNFCeContingencia sequenciaMovimentacaoNFCeContingencia)
    {
      AssertionConcern.AssertArgumentNotNull(sequenciaMovimentacaoNFCeContingencia, Main.Resources.Messages.exception_NaoPodeSerNulo);
      SequenciaMovimentacaoNFCeContingencia = sequenciaMovimentacaoNFCeContingencia;
    }

    public void SetSequenciaMovimentacaoCTe(SequenciaMovimentacaoCTe sequenciaMovimentacaoCTe)
    {
      AssertionConcern.AssertArgumentNotNull(sequenciaMovimentacaoCTe, Main.Resources.Messages.exception_NaoPodeSerNulo);
      SequenciaMovimentacaoCTe = sequenciaMovimentacaoCTe;
    }

    public void SetSequenciaMovimentacaoMDFe(SequenciaMovimentacaoMDFe sequenciaMovimentacaoMDFe)
    {
      AssertionConcern.AssertArgumentNotNull(sequenciaMovimentacaoMDFe, Main.Resources.Messages.exception_NaoPodeSerNulo);
      SequenciaMovimentacaoMDFe = sequenciaMovimentacaoMDFe;
    }

    /// <summary>
    /// The print-option setters below each touch exactly one property. They can be applied in any
    /// order without affecting each other.
    /// </summary>
    public void SetImprimirDetalheDaVendaNfce(ImprimirDetalheDaVendaNfce imprimirDetalheDaVendaNfce)
    {
      AssertionConcern.AssertArgumentNotNull(imprimirDetalheDaVendaNfce, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ImprimirDetalheDaVendaNfce = imprimirDetalheDaVendaNfce;
    }

    public void SetImprimirViaUnicaDanfeNfceContingencia(ImprimirViaUnicaDanfeNfceContingencia imprimirViaUnicaDanfeNfceContingencia)
    {
      AssertionConcern.AssertArgumentNotNull(imprimirViaUnicaDanfeNfceContingencia, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ImprimirViaUnicaDanfeNfceContingencia = imprimirViaUnicaDanfeNfceContingencia;
    }

    public void SetImprimirPedidoNoAmbienteDeProducao(ImprimirPedidoNoAmbienteDeProducao imprimirPedidoNoAmbienteDeProducao)
    {
      AssertionConcern.AssertArgumentNotNull(imprimirPedidoNoAmbienteDeProducao, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ImprimirPedidoNoAmbienteDeProducao = imprimirPedidoNoAmbienteDeProducao;
    }

    /// <summary>
    /// Despite the "Completo" in its name, this setter writes ImprimirDanfeNfceResumido, the same
    /// property shown in the declarations above.
    /// </summary>
    public void SetImprimirCompletoDanfeNfceResumido(ImprimirDanfeNfceResumido imprimirDanfeNfceResumido)
    {
      AssertionConcern.AssertArgumentNotNull(imprimirDanfeNfceResumido, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ImprimirDanfeNfceResumido = imprimirDanfeNfceResumido;
    }

    public void SetImprimirItemResumidoDanfeNfce(ImprimirItemResumidoDanfeNfce imprimirItemResumidoDanfeNfce)
    {
      AssertionConcern.AssertArgumentNotNull(imprimirItemResumidoDanfeNfce, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ImprimirItemResumidoDanfeNfce = imprimirItemResumidoDanfeNfce;
    }

    public void SetImprimirItemResumidoDanfeNfe(ImprimirItemResumidoDanfeNfe imprimirItemResumidoDanfeNfe)
    {
      AssertionConcern.AssertArgumentNotNull(imprimirItemResumidoDanfeNfe, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ImprimirItemResumidoDanfeNfe = imprimirItemResumidoDanfeNfe;
    }

    public void SetExibirAssinaturaDataRecebimentoTodasPaginas(ExibirAssinaturaDataRecebimentoTodasPaginas exibirAssinaturaDataRecebimentoTodasPaginas)
    {
      AssertionConcern.AssertArgumentNotNull(exibirAssinaturaDataRecebimentoTodasPaginas, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ExibirAssinaturaDataRecebimentoTodasPaginas = exibirAssinaturaDataRecebimentoTodasPaginas;
    }

    public void SetImprimirDadosDoEncerranteItemDanfeNfce(ImprimirDadosDoEncerranteItemDanfeNfce imprimirDadosDoEncerranteItemDanfeNfce)
    {
      AssertionConcern.AssertArgumentNotNull(imprimirDadosDoEncerranteItemDanfeNfce, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ImprimirDadosDoEncerranteItemDanfeNfce = imprimirDadosDoEncerranteItemDanfeNfce;
    }

    /// <summary>
    /// The e-mail model setters from here assign one model each. Passing a model of the
    /// issued-document type cannot land in its cancelled counterpart, because the parameter types
    /// differ.
    /// </summary>
    public void SetModeloEmailDav(ModeloEmailDav modeloEmailDav)
    {
      AssertionConcern.AssertArgumentNotNull(modeloEmailDav, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ModeloEmailDav = modeloEmailDav;
    }

    /// <summary>
    /// Writes ModeloEmailDavOs. The "Orcamento" in this method's name does not mean it touches
    /// ModeloEmailOrcamento, which has its own setter just below.
    /// </summary>
    public void SetModeloEmailOrcamentoDavOs(ModeloEmailDavOs modeloEmailDavOs)
    {
      AssertionConcern.AssertArgumentNotNull(modeloEmailDavOs, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ModeloEmailDavOs = modeloEmailDavOs;
    }
    /// <summary>
    /// Writes ModeloEmailOrcamento only. It is separate from the DAV OS model set by the method
    /// above.
    /// </summary>
    public void SetModeloEmailOrcamento(ModeloEmailOrcamento modeloEmailOrcamento)
    {
      AssertionConcern.AssertArgumentNotNull(modeloEmailOrcamento, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ModeloEmailOrcamento = modeloEmailOrcamento;
    }

    public void SetModeloEmailNotaFiscalEletronica(ModeloEmailNotaFiscalEletronica modeloEmailNotaFiscalEletronica)
    {
      AssertionConcern.AssertArgumentNotNull(modeloEmailNotaFiscalEletronica, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ModeloEmailNotaFiscalEletronica = modeloEmailNotaFiscalEletronica;
    }

    public void SetModeloEmailCupomFiscalEletronico(ModeloEmailCupomFiscalEletronico modeloEmailCupomFiscalEletronico)
    {
      AssertionConcern.AssertArgumentNotNull(modeloEmailCupomFiscalEletronico, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ModeloEmailCupomFiscalEletronico = modeloEmailCupomFiscalEletronico;
    }

    public void SetModeloEmailCartaCorrecao(ModeloEmailCartaCorrecao modeloEmailCartaCorrecao)
    {
      AssertionConcern.AssertArgumentNotNull(modeloEmailCartaCorrecao, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ModeloEmailCartaCorrecao = modeloEmailCartaCorrecao;
    }

    /// <summary>
    /// The cancelled NFe model setter is independent of SetModeloEmailNotaFiscalEletronica. Both
    /// must be called to configure both messages.
    /// </summary>
    public void SetModeloEmailNotaFiscalEletronicaCancelada(ModeloEmailNotaFiscalEletronicaCancelada modeloEmailNotaFiscalEletronicaCancelada)
    {
      AssertionConcern.AssertArgumentNotNull(modeloEmailNotaFiscalEletronicaCancelada, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ModeloEmailNotaFiscalEletronicaCancelada = modeloEmailNotaFiscalEletronicaCancelada;
    }

    public void SetModeloEmailCupomFiscalEletronicoCancelado(ModeloEmailCupomFiscalEletronicoCancelado modeloEmailCupomFiscalEletronicoCancelado)
    {
      AssertionConcern.AssertArgumentNotNull(modeloEmailCupomFiscalEletronicoCancelado, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ModeloEmailCupomFiscalEletronicoCancelado = modeloEmailCupomFiscalEletronicoCancelado;
    }

    public void SetModeloEmailConhecimentoTransporteEletronico(ModeloEmailConhecimentoTransporteEletronico modeloEmailConhecimentoTransporteEletronico)
    {
      AssertionConcern.AssertArgumentNotNull(modeloEmailConhecimentoTransporteEletronico, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ModeloEmailConhecimentoTransporteEletronico = modeloEmailConhecimentoTransporteEletronico;
    }

    public void SetModeloEmailConhecimentoTransporteEletronicoCancelado(ModeloEmailConhecimentoTransporteEletronicoCancelado modeloEmailConhecimentoTransporteEletronicoCancelado)
    {
      AssertionConcern.AssertArgumentNotNull(modeloEmailConhecimentoTransporteEletronicoCancelado, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ModeloEmailConhecimentoTransporteEletronicoCancelado = modeloEmailConhecimentoTransporteEletronicoCancelado;
    }

    public void SetModeloEmailManifestoEletronicoDocumentoFiscal(ModeloEmailManifestoEletronicoDocumentoFiscal modeloEmailManifestoEletronicoDocumentoFiscal)
    {
      AssertionConcern.AssertArgumentNotNull(modeloEmailManifestoEletronicoDocumentoFiscal, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ModeloEmailManifestoEletronicoDocumentoFiscal = modeloEmailManifestoEletronicoDocumentoFiscal;
    }

    /// <summary>
    /// Stock permission for the general case. The auxiliary-sales-document variant below is a
    /// separate value with its own setter.
    /// </summary>
    public void SetPermitirEstoqueNegativo(PermitirEstoqueNegativo permitirEstoqueNegativo)
    {
      AssertionConcern.AssertArgumentNotNull(permitirEstoqueNegativo, Main.Resources.Messages.exception_NaoPodeSerNulo);
      PermitirEstoqueNegativo = permitirEstoqueNegativo;
    }

    /// <summary>
    /// Assigns only the DAV-specific permission. The general PermitirEstoqueNegativo is left as it
    /// was.
    /// </summary>
    public void SetPermitirEstoqueNegativoDocumentoAuxiliarVenda(PermitirEstoqueNegativoDocumentoAuxiliarVenda permitirEstoqueNegativoDocumentoAuxiliarVenda)
    {
      AssertionConcern.AssertArgumentNotNull(permitirEstoqueNegativoDocumentoAuxiliarVenda, Main.Resources.Messages.exception_NaoPodeSerNulo);
      PermitirEstoqueNegativoDocumentoAuxiliarVenda = permitirEstoqueNegativoDocumentoAuxiliarVenda;
    }

    public void SetAlertarQuantidadeMinimaMaximaAtingida(AlertarQuantidadeMinimaMaximaAtingida alertarQuantidadeMinimaMaximaAtingida)
    {
      AssertionConcern.AssertArgumentNotNull(alertarQuantidadeMinimaMaximaAtingida, Main.Resources.Messages.exception_NaoPodeSerNulo);
      AlertarQuantidadeMinimaMaximaAtingida = alertarQuantidadeMinimaMaximaAtingida;
    }

    public void SetAlertarClienteInadimplente(AlertarClienteInadimplente alertarClienteInadimplente)
    {
      AssertionConcern.AssertArgumentNotNull(alertarClienteInadimplente, Main.Resources.Messages.exception_NaoPodeSerNulo);
      AlertarClienteInadimplente = alertarClienteInadimplente;
    }

    public void SetAlertarItemDuplicado(AlertarItemDuplicado alertarItemDuplicado)
    {
      AssertionConcern.AssertArgumentNotNull(alertarItemDuplicado, Main.Resources.Messages.exception_NaoPodeSerNulo);
      AlertarItemDuplicado = alertarItemDuplicado;
    }

    /// <summary>
    /// Like every setter here, it checks the argument object, not any date or time it may carry.
    /// </summary>
    public void SetEmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco(EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco emitirNotaFiscalEletronicaComDataHoraSaidaEmBranco)
    {
      AssertionConcern.AssertArgumentNotNull(emitirNotaFiscalEletronicaComDataHoraSaidaEmBranco, Main.Resources.Messages.exception_NaoPodeSerNulo);
      EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco = emitirNotaFiscalEletronicaComDataHoraSaidaEmBranco;
    }

    public void SetUsarImpresso40ColunasDelivery(UsarImpresso40ColunasDelivery usarImpresso40ColunasDelivery)
    {
      AssertionConcern.AssertArgumentNotNull(usarImpresso40ColunasDelivery, Main.Resources.Messages.exception_NaoPodeSerNulo);
      UsarImpresso40ColunasDelivery = usarImpresso40ColunasDelivery;
    }

    /// <summary>
    /// Keeps the SolicitarReplicacaoUltimoDelivey spelling used by its property and type.
    /// </summary>
    public void SetSolicitarReplicacaoUltimoDelivey(SolicitarReplicacaoUltimoDelivey solicitarReplicacaoUltimoDelivey)
    {
      AssertionConcern.AssertArgumentNotNull(solicitarReplicacaoUltimoDelivey, Main.Resources.Messages.exception_NaoPodeSerNulo);
      SolicitarReplicacaoUltimoDelivey = solicitarReplicacaoUltimoDelivey;
    }

    public void SetUsarImpresso40ColunasComprovanteEntrega(UsarImpresso40ColunasComprovanteEntrega usarImpresso40ColunasComprovanteEntrega)
    {
      AssertionConcern.AssertArgumentNotNull(usarImpresso40ColunasComprovanteEntrega, Main.Resources.Messages.exception_NaoPodeSerNulo);
      UsarImpresso40ColunasComprovanteEntrega = usarImpresso40ColunasComprovanteEntrega;
    }

    /// <summary>
    /// Duration settings. Any non-null object is accepted, so a zero or negative time inside it
    /// passes this check.
    /// </summary>
    public void SetTempoCancelamentoReserva(TempoCancelamentoReserva tempoCancelamentoReserva)
    {
      AssertionConcern.AssertArgumentNotNull(tempoCancelamentoReserva, Main.Resources.Messages.exception_NaoPodeSerNulo);
      TempoCancelamentoReserva = tempoCancelamentoReserva;
    }

    public void SetTempoIntervaloReserva(TempoIntervaloReserva tempoIntervaloReserva)
    {
      AssertionConcern.AssertArgumentNotNull(tempoIntervaloReserva, Main.Resources.Messages.exception_NaoPodeSerNulo);
      TempoIntervaloReserva = tempoIntervaloReserva;
    }

    public void SetTempoNaoConsumo(TempoNaoConsumo tempoNaoConsumo)
    {
      AssertionConcern.AssertArgumentNotNull(tempoNaoConsumo, Main.Resources.Messages.exception_NaoPodeSerNulo);
      TempoNaoConsumo = tempoNaoConsumo;
    }

    /// <summary>
    /// Writes the property OrientacaoDanfe. The "Nfe" suffix appears only in this method's name,
    /// not in the property or its type OrientacaoDanfeSaida.
    /// </summary>
    public void SetOrientacaoDanfeNfe(OrientacaoDanfeSaida orientacaoDanfe)
    {
      AssertionConcern.AssertArgumentNotNull(orientacaoDanfe, Main.Resources.Messages.exception_NaoPodeSerNulo);
      OrientacaoDanfe = orientacaoDanfe;
    }

    public void SetSolicitarVendedorAoLancarMovimentacaoSaida(SolicitarVendedorAoLancarMovimentacaoSaida solicitarVendedorAoLancarMovimentacaoSaida)
    {
      AssertionConcern.AssertArgumentNotNull(solicitarVendedorAoLancarMovimentacaoSaida, Main.Resources.Messages.exception_NaoPodeSerNulo);
      SolicitarVendedorAoLancarMovimentacaoSaida = solicitarVendedorAoLancarMovimentacaoSaida;
    }

    /// <summary>
    /// Sets only the flag. The threshold it relates to is set through
    /// SetValorEstipuladoSolicitarClienteDocumentoFiscal, and either may be called first.
    /// </summary>
    public void SetSolicitarClienteAcimaValorEstipuladoDocumentoFiscal(SolicitarClienteAcimaValorEstipuladoDocumentoFiscal solicitarClienteAcimaValorEstipuladoDocumentoFiscal)
    {
      AssertionConcern.AssertArgumentNotNull(solicitarClienteAcimaValorEstipuladoDocumentoFiscal, Main.Resources.Messages.exception_NaoPodeSerNulo);
      SolicitarClienteAcimaValorEstipuladoDocumentoFiscal = solicitarClienteAcimaValorEstipuladoDocumentoFiscal;
    }

    /// <summary>
    /// Sets only the threshold. Nothing here checks that the flag above is on, or that the value
    /// inside is positive.
    /// </summary>
    public void SetValorEstipuladoSolicitarClienteDocumentoFiscal(ValorEstipuladoSolicitarClienteDocumentoFiscal valorEstipuladoSolicitarClienteDocumentoFiscal)
    {
      AssertionConcern.AssertArgumentNotNull(valorEstipuladoSolicitarClienteDocumentoFiscal, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ValorEstipuladoSolicitarClienteDocumentoFiscal = valorEstipuladoSolicitarClienteDocumentoFiscal;
    }

    /// <summary>
    /// Cashback flag, kept apart from its threshold. Each half can be set alone.
    /// </summary>
    public void SetSolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal(SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal solicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal)
    {
      AssertionConcern.AssertArgumentNotNull(solicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal, Main.Resources.Messages.exception_NaoPodeSerNulo);
      SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal = solicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal;
    }

    /// <summary>
    /// Cashback threshold. It is stored even if the cashback flag is never set.
    /// </summary>
    public void SetValorEstipuladoSolicitarCashbackDocumentoFiscal(ValorEstipuladoSolicitarCashbackDocumentoFiscal valorEstipuladoSolicitarCashbackDocumentoFiscal)
    {
      AssertionConcern.AssertArgumentNotNull(valorEstipuladoSolicitarCashbackDocumentoFiscal, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ValorEstipuladoSolicitarCashbackDocumentoFiscal = valorEstipuladoSolicitarCashbackDocumentoFiscal;
    }


    /// <summary>
    /// The quantity-alert flag. Its companion quantity is assigned by
    /// SetQuantidadeEstipuladaAlertarUsuario below.
    /// </summary>
    public void SetAlertarUsuarioAcimaQuantidadeEstipulada(AlertarUsuarioAcimaQuantidadeEstipulada alertarUsuarioAcimaQuantidadeEstipulada)
    {
      AssertionConcern.AssertArgumentNotNull(alertarUsuarioAcimaQuantidadeEstipulada, Main.Resources.Messages.exception_NaoPodeSerNulo);
      AlertarUsuarioAcimaQuantidadeEstipulada = alertarUsuarioAcimaQuantidadeEstipulada;
    }

    /// <summary>
    /// Writes QuantidadeEstipuladaAlertar. The method name adds "Usuario", which the property name
    /// lacks.
    /// </summary>
    public void SetQuantidadeEstipuladaAlertarUsuario(QuantidadeEstipuladaAlertar quantidadeEstipuladaAlertar)
    {
      AssertionConcern.AssertArgumentNotNull(quantidadeEstipuladaAlertar, Main.Resources.Messages.exception_NaoPodeSerNulo);
      QuantidadeEstipuladaAlertar = quantidadeEstipuladaAlertar;
    }

    public void SetInformacaoCodigoBarras(InformacaoCodigoBarras informacaoCodigoBarras)
    {
      AssertionConcern.AssertArgumentNotNull(informacaoCodigoBarras, Main.Resources.Messages.exception_NaoPodeSerNulo);
      InformacaoCodigoBarras = informacaoCodigoBarras;
    }

    /// <summary>
    /// Stores the digit-count setting. No comparison is made against InformacaoCodigoBarras when it
    /// is assigned.
    /// </summary>
    public void SetDigitosCodigoInformacaoCodigoBarras(DigitosCodigoInformacaoCodigoBarras digitosCodigoInformacaoCodigoBarras)
    {
      AssertionConcern.AssertArgumentNotNull(digitosCodigoInformacaoCodigoBarras, Main.Resources.Messages.exception_NaoPodeSerNulo);
      DigitosCodigoInformacaoCodigoBarras = digitosCodigoInformacaoCodigoBarras;
    }

    public void SetSolicitarClienteAberturaDocumentoFiscal(SolicitarClienteAberturaDocumentoFiscal solicitarClienteAberturaDocumentoFiscal)
    {
      AssertionConcern.AssertArgumentNotNull(solicitarClienteAberturaDocumentoFiscal, Main.Resources.Messages.exception_NaoPodeSerNulo);
      SolicitarClienteAberturaDocumentoFiscal = solicitarClienteAberturaDocumentoFiscal;
    }

    public void SetSolicitarVendedorAberturaDocumentoFiscal(SolicitarVendedorAberturaDocumentoFiscal solicitarVendedorAberturaDocumentoFiscal)
    {
      AssertionConcern.AssertArgumentNotNull(solicitarVendedorAberturaDocumentoFiscal, Main.Resources.Messages.exception_NaoPodeSerNulo);
      SolicitarVendedorAberturaDocumentoFiscal = solicitarVendedorAberturaDocumentoFiscal;
    }

    /// <summary>
    /// Accepts any non-null ImagemPontoDeVenda. Its content is not examined here.
    /// </summary>
    public void SetImagemPontoDeVenda(ImagemPontoDeVenda imagemPontoDeVenda)
    {
      AssertionConcern.AssertArgumentNotNull(imagemPontoDeVenda, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ImagemPontoDeVenda = imagemPontoDeVenda;
    }

    public void SetImprimirDuplicataUnica(ImprimirDuplicataUnica imprimirDuplicataUnica)
    {
      AssertionConcern.AssertArgumentNotNull(imprimirDuplicataUnica, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ImprimirDuplicataUnica = imprimirDuplicataUnica;
    }

    public void SetImprimirDadosFatorConversaoSaida(ImprimirDadosFatorConversaoSaida imprimirDadosFatorConversaoSaida)
    {
      AssertionConcern.AssertArgumentNotNull(imprimirDadosFatorConversaoSaida, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ImprimirDadosFatorConversaoSaida = imprimirDadosFatorConversaoSaida;
    }

    public void SetImprimirCanhotoDestacavelDav(ImprimirCanhotoDestacavelDav imprimirCanhotoDestacavelDav)
    {
      AssertionConcern.AssertArgumentNotNull(imprimirCanhotoDestacavelDav, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ImprimirCanhotoDestacavelDav = imprimirCanhotoDestacavelDav;
    }

    public void SetImprimirCanhotoDestacavelDavOs(ImprimirCanhotoDestacavelDavOs imprimirCanhotoDestacavelDavOs)
    {
      AssertionConcern.AssertArgumentNotNull(imprimirCanhotoDestacavelDavOs, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ImprimirCanhotoDestacavelDavOs = imprimirCanhotoDestacavelDavOs;
    }

    public void SetSequenciaControleEntrega(SequenciaControleEntrega sequenciaControleEntrega)
    {
      AssertionConcern.AssertArgumentNotNull(sequenciaControleEntrega, Main.Resources.Messages.exception_NaoPodeSerNulo);
      SequenciaControleEntrega = sequenciaControleEntrega;
    }

    /// <summary>
    /// Stores the default price table object as given. Only a null argument is turned away.
    /// </summary>
    public void SetTabelaPrecoPadrao(TabelaPrecoPadrao tabelaPrecoPadrao)
    {
      AssertionConcern.AssertArgumentNotNull(tabelaPrecoPadrao, Main.Resources.Messages.exception_NaoPodeSerNulo);
      TabelaPrecoPadrao = tabelaPrecoPadrao;
    }

    public void SetMensagemPromocionalTextoLivreLinha1(MensagemPromocionalTextoLivreLinha1 mensagemPromocionalTextoLivreLinha1)
    {
      AssertionConcern.AssertArgumentNotNull(mensagemPromocionalTextoLivreLinha1, Main.Resources.Messages.exception_NaoPodeSerNulo);
      MensagemPromocionalTextoLivreLinha1 = mensagemPromocionalTextoLivreLinha1;
    }

    public void SetMensagemPromocionalTextoLivreLinha2(MensagemPromocionalTextoLivreLinha2 mensagemPromocionalTextoLivreLinha2)
    {
      AssertionConcern.AssertArgumentNotNull(mensagemPromocionalTextoLivreLinha2, Main.Resources.Messages.exception_NaoPodeSerNulo);
      MensagemPromocionalTextoLivreLinha2 = mensagemPromocionalTextoLivreLinha2;
    }

    public void SetObservacaoPadrao(ObservacaoPadrao observacaoPadrao)
    {
      AssertionConcern.AssertArgumentNotNull(observacaoPadrao, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ObservacaoPadrao = observacaoPadrao;
    }

    public void SetObservacaoPadraoNFSe(ObservacaoPadraoNFSe observacaoPadraoNFSe)
    {
      AssertionConcern.AssertArgumentNotNull(observacaoPadraoNFSe, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ObservacaoPadraoNFSe = observacaoPadraoNFSe;
    }

    /// <summary>
    /// The three table/account prompt setters each assign one value. None of them reads NumeroMesas
    /// or the other limits.
    /// </summary>
    public void SetSolicitarGarcomAoAbrirMesaConta(SolicitarGarcomAoAbrirMesaConta solicitarGarcomAoAbrirMesaConta)
    {
      AssertionConcern.AssertArgumentNotNull(solicitarGarcomAoAbrirMesaConta, Main.Resources.Messages.exception_NaoPodeSerNulo);
      SolicitarGarcomAoAbrirMesaConta = solicitarGarcomAoAbrirMesaConta;
    }

    public void SetSolicitarPessoaAoAbrirMesaConta(SolicitarPessoaAoAbrirMesaConta solicitarPessoaAoAbrirMesaConta)
    {
      AssertionConcern.AssertArgumentNotNull(solicitarPessoaAoAbrirMesaConta, Main.Resources.Messages.exception_NaoPodeSerNulo);
      SolicitarPessoaAoAbrirMesaConta = solicitarPessoaAoAbrirMesaConta;
    }

    public void SetSolicitarNumeroMesaAoAbrirConta(SolicitarNumeroMesaAoAbrirConta solicitarNumeroMesaAoAbrirConta)
    {
      AssertionConcern.AssertArgumentNotNull(solicitarNumeroMesaAoAbrirConta, Main.Resources.Messages.exception_NaoPodeSerNulo);
      SolicitarNumeroMesaAoAbrirConta = solicitarNumeroMesaAoAbrirConta;
    }

    /// <summary>
    /// NumeroMaximoSenha, NumeroMesas and NumeroMaximoMesasContasCliente are assigned without range
    /// checks. Any bound must come from the types themselves.
    /// </summary>
    public void SetNumeroMaximoSenha(NumeroMaximoSenha numeroMaximoSenha)
    {
      AssertionConcern.AssertArgumentNotNull(numeroMaximoSenha, Main.Resources.Messages.exception_NaoPodeSerNulo);
      NumeroMaximoSenha = numeroMaximoSenha;
    }

    public void SetNumeroMesas(NumeroMesas numeroMesas)
    {
      AssertionConcern.AssertArgumentNotNull(numeroMesas, Main.Resources.Messages.exception_NaoPodeSerNulo);
      NumeroMesas = numeroMesas;
    }

    public void SetNumeroMaximoMesasContasCliente(NumeroMaximoMesasContasCliente numeroMaximoMesasContasCliente)
    {
      AssertionConcern.AssertArgumentNotNull(numeroMaximoMesasContasCliente, Main.Resources.Messages.exception_NaoPodeSerNulo);
      NumeroMaximoMesasContasCliente = numeroMaximoMesasContasCliente;
    }

    /// <summary>
    /// Assigns EnviarEmailPdv from an EnviarEmailPDV argument. The casing differs between type and
    /// property.
    /// </summary>
    public void SetEnviarEmailPdv(EnviarEmailPDV enviarEmailPdv)
    {
      AssertionConcern.AssertArgumentNotNull(enviarEmailPdv, Main.Resources.Messages.exception_NaoPodeSerNulo);
      EnviarEmailPdv = enviarEmailPdv;
    }

    /// <summary>
    /// Stored like any other setting object. Only the null assertion applies.
    /// </summary>
    public void SetGoogleMapsApiKey(GoogleMapsApiKey googleMapsApiKey)
    {
      AssertionConcern.AssertArgumentNotNull(googleMapsApiKey, Main.Resources.Messages.exception_NaoPodeSerNulo);
      GoogleMapsApiKey = googleMapsApiKey;
    }

    public void SetVerificarInternetNFCe(VerificarInternetNFCe verificarInternetNFCe)
    {
      AssertionConcern.AssertArgumentNotNull(verificarInternetNFCe, Main.Resources.Messages.exception_NaoPodeSerNulo);
      VerificarInternetNFCe = verificarInternetNFCe;
    }

    /// <summary>
    /// The count of copies is held inside the object. A value of zero passes this setter unchanged.
    /// </summary>
    public void SetNumeroViasSuprimentoSangria(NumeroViasSuprimentoSangria numeroViasSuprimentoSangria)
    {
      AssertionConcern.AssertArgumentNotNull(numeroViasSuprimentoSangria, Main.Resources.Messages.exception_NaoPodeSerNulo);
      NumeroViasSuprimentoSangria = numeroViasSuprimentoSangria;
    }

    public void SetNumeroViasRecibo(NumeroViasRecibo numeroViasRecibo)
    {
      AssertionConcern.AssertArgumentNotNull(numeroViasRecibo, Main.Resources.Messages.exception_NaoPodeSerNulo);
      NumeroViasRecibo = numeroViasRecibo;
    }

    public void SetImprimirCarneVendaPrazo(ImprimirCarneVendaPrazo imprimirCarneVendaPrazo)
    {
      AssertionConcern.AssertArgumentNotNull(imprimirCarneVendaPrazo, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ImprimirCarneVendaPrazo = imprimirCarneVendaPrazo;
    }

    /// <summary>
    /// Only null is rejected. The code carried inside the object is stored unchecked.
    /// </summary>
    public void SetCfopPadraoSaidaAjusteMercadoria(CfopPadraoSaidaAjusteMercadoria cfopPadraoSaidaAjusteMercadoria)
    {
      AssertionConcern.AssertArgumentNotNull(cfopPadraoSaidaAjusteMercadoria, Main.Resources.Messages.exception_NaoPodeSerNulo);
      CfopPadraoSaidaAjusteMercadoria = cfopPadraoSaidaAjusteMercadoria;
    }

    public void SetOrdemServicoCampoDestaque(OrdemServicoCampoDestaque ordemServicoCampoDestaque)
    {
      AssertionConcern.AssertArgumentNotNull(ordemServicoCampoDestaque, Main.Resources.Messages.exception_NaoPodeSerNulo);
      OrdemServicoCampoDestaque = ordemServicoCampoDestaque;
    }

    public void SetEmitirDocumentoFiscalConjugado(EmitirDocumentoFiscalConjugado emitirDocumentoFiscalConjugado)
    {
      AssertionConcern.AssertArgumentNotNull(emitirDocumentoFiscalConjugado, Main.Resources.Messages.exception_NaoPodeSerNulo);
      EmitirDocumentoFiscalConjugado = emitirDocumentoFiscalConjugado;
    }

    /// <summary>
    /// Sets only the transmission setting. The NFSe sequences and e-mail models are configured by
    /// their own setters.
    /// </summary>
    public void SetTransmitirNotaFiscalServico(TransmitirNotaFiscalServico transmitirNotaFiscalServico)
    {
      AssertionConcern.AssertArgumentNotNull(transmitirNotaFiscalServico, Main.Resources.Messages.exception_NaoPodeSerNulo);
      TransmitirNotaFiscalServico = transmitirNotaFiscalServico;
    }

    /// <summary>
    /// Batch sequence for NFSe. It is distinct from SequenciaMovimentacaoNfSe, which is set by
    /// SetSequenciaMovimentacaoNfSe.
    /// </summary>
    public void SetSequenciaMovimentacaoLoteNFSe(SequenciaMovimentacaoLoteNFSe sequenciaMovimentacaoLoteNFSe)
    {
      AssertionConcern.AssertArgumentNotNull(sequenciaMovimentacaoLoteNFSe, Main.Resources.Messages.exception_NaoPodeSerNulo);
      SequenciaMovimentacaoLoteNFSe = sequenciaMovimentacaoLoteNFSe;
    }

    public void SetAdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida(AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida adicionarObservacaoProdutoServicoNaObservacaoDoItemSaida)
    {
      AssertionConcern.AssertArgumentNotNull(adicionarObservacaoProdutoServicoNaObservacaoDoItemSaida, Main.Resources.Messages.exception_NaoPodeSerNulo);
      AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida = adicionarObservacaoProdutoServicoNaObservacaoDoItemSaida;
    }

    public void SetSolicitarVendedorOuTecnicoAoLancarItem(SolicitarVendedorOuTecnicoAoLancarItem solicitarVendedorOuTecnicoAoLancarItem)
    {
      AssertionConcern.AssertArgumentNotNull(solicitarVendedorOuTecnicoAoLancarItem, Main.Resources.Messages.exception_NaoPodeSerNulo);
      SolicitarVendedorOuTecnicoAoLancarItem = solicitarVendedorOuTecnicoAoLancarItem;
    }

    public void SetSolicitarOndeFaturarServicosDavOs(SolicitarOndeFaturarServicosDavOs solicitarOndeFaturarServicosDavOs)
    {
      AssertionConcern.AssertArgumentNotNull(solicitarOndeFaturarServicosDavOs, Main.Resources.Messages.exception_NaoPodeSerNulo);
      SolicitarOndeFaturarServicosDavOs = solicitarOndeFaturarServicosDavOs;
    }

    /// <summary>
    /// Writes SequenciaMovimentacaoNfSe. The parameter type spells NFSe in capitals while the
    /// method and property use NfSe.
    /// </summary>
    public void SetSequenciaMovimentacaoNfSe(SequenciaMovimentacaoNFSe sequenciaMovimentacaoNfSe)
    {
      AssertionConcern.AssertArgumentNotNull(sequenciaMovimentacaoNfSe, Main.Resources.Messages.exception_NaoPodeSerNulo);
      SequenciaMovimentacaoNfSe = sequenciaMovimentacaoNfSe;
    }

    public void SetModeloEmailNotaFiscalServicoEletronica(ModeloEmailNotaFiscalServicoEletronica modeloEmailNotaFiscalServicoEletronica)
    {
      AssertionConcern.AssertArgumentNotNull(modeloEmailNotaFiscalServicoEletronica, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ModeloEmailNotaFiscalServicoEletronica = modeloEmailNotaFiscalServicoEletronica;
    }

    /// <summary>
    /// The cancelled NFSe model is independent of the issued one set by the method above.
    /// </summary>
    public void SetModeloEmailNotaFiscalServicoEletronicaCancelada(ModeloEmailNotaFiscalServicoEletronicaCancelada modeloEmailNotaFiscalServicoEletronicaCancelada)
    {
      AssertionConcern.AssertArgumentNotNull(modeloEmailNotaFiscalServicoEletronicaCancelada, Main.Resources.Messages.exception_NaoPodeSerNulo);
      ModeloEmailNotaFiscalServicoEletronicaCancelada = modeloEmailNotaFiscalServicoEletronicaCancelada;
    }

    /// <summary>
    /// Boleto delivery for NFSe. The NFe/NFCe setting below is unaffected.
    /// </summary>
    public void SetEnviarBoletoNFSe(EnviarBoletoNFSe enviarBoletoNFSe)
    {
      AssertionConcern.AssertArgumentNotNull(enviarBoletoNFSe, Main.Resources.Messages.exception_NaoPodeSerNulo);
      EnviarBoletoNFSe = enviarBoletoNFSe;
    }

    public void SetEnviarBoletoNFeNFCe(EnviarBoletoNFeNFCe enviarBoletoNFeNFCe)
    {
      AssertionConcern.AssertArgumentNotNull(enviarBoletoNFeNFCe, Main.Resources.Messages.exception_NaoPodeSerNulo);
      EnviarBoletoNFeNFCe = enviarBoletoNFeNFCe;
    }

    /// <summary>
    /// The DAV and DAV OS footer and stub setters each assign one message. None of them copies its
    /// value into the DAV or OS counterpart.
    /// </summary>
    public void SetMensagemRodapeDav(MensagemRodapeDav mensagemRodapeDav)
    {
      AssertionConcern.AssertArgumentNotNull(mensagemRodapeDav, Main.Resources.Messages.exception_NaoPodeSerNulo);
      MensagemRodapeDav = mensagemRodapeDav;
    }

    public void SetMensagemRodapeDavOs(MensagemRodapeDavOs mensagemRodapeDavOs)
    {
      AssertionConcern.AssertArgumentNotNull(mensagemRodapeDavOs, Main.Resources.Messages.exception_NaoPodeSerNulo);
      MensagemRodapeDavOs = mensagemRodapeDavOs;
    }

    /// <summary>
    /// The DAV OS stub message is set here. The plain DAV stub has its own setter below.
    /// </summary>
    public void SetMensagemCanhotoDavOs(MensagemCanhotoDavOs mensagemCanhotoDavOs)
    {
      AssertionConcern.AssertArgumentNotNull(mensagemCanhotoDavOs, Main.Resources.Messages.exception_NaoPodeSerNulo);
      MensagemCanhotoDavOs = mensagemCanhotoDavOs;
    }

    /// <summary>
    /// The last setter, of the same shape as the rest. After a successful call, MensagemCanhotoDav
    /// holds the given instance until another assignment replaces it.
    /// </summary>
    public void SetMensagemCanhotoDav(MensagemCanhotoDav mensagemCanhotoDav)
    {
      AssertionConcern.AssertArgumentNotNull(mensagemCanhotoDav, Main.Resources.Messages.exception_NaoPodeSerNulo);
      MensagemCanhotoDav = mensagemCanhotoDav;
    }
  }
}
