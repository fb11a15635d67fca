/*
 * Holds the output-side settings of Saida as 53 typed configuration values, each exposed through a
 * property backed by its own field. Every getter returns its field as is and every setter stores
 * the given value with no check or conversion, so a null or out-of-range value passes straight
 * through. The setters are protected, so only Saida or a type derived from it can change a value;
 * other code holding an instance can only read. Every property is virtual, so a derived type can
 * override how any single setting is read or stored.
 */
using MelriRa.Infrastructure.Crosscutting.Criptografia;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Notificacao;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Notificacao.Interafces;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class Saida : GrupoConfiguracao
    {
        #region PROPRIEDADES PUBLICAS

        /// <summary>
        /// Like each property below, reading returns the backing field directly, so a setting that
        /// was never assigned reads as the field's default value.
        /// </summary>
        public virtual QuantidadeEstipuladaAlertar QuantidadeEstipuladaAlertar { get { return c9yI6m5s2ul; } protected set { c9yI6m5s2ul = value; } }
        public virtual InformacaoCodigoBarras InformacaoCodigoBarras { get { return eYnI67jAi4J; } protected set { eYnI67jAi4J = value; } }
        /// <summary>
        /// Kept apart from InformacaoCodigoBarras and set independently; nothing in these accessors
        /// ties the digit setting to the barcode information or checks that they agree.
        /// </summary>
        public virtual DigitosCodigoInformacaoCodigoBarras DigitosCodigoInformacaoCodigoBarras { get { return Nv8I6Cb0xti; } protected set { Nv8I6Cb0xti = value; } }
        /// <summary>
        /// Stored on its own; nothing here links it to SolicitarVendedorAberturaDocumentoFiscal, so
        /// the two can be set in any combination.
        /// </summary>
        public virtual SolicitarClienteAberturaDocumentoFiscal SolicitarClienteAberturaDocumentoFiscal { get { return i4EI6xLbH2o; } protected set { i4EI6xLbH2o = value; } }
        public virtual SolicitarVendedorAberturaDocumentoFiscal SolicitarVendedorAberturaDocumentoFiscal { get { return M9qI6p3FGhF; } protected set { M9qI6p3FGhF = value; } }
        public virtual ImagemPontoDeVenda ImagemPontoDeVenda { get { return DFXI6WMUL9J; } protected set { DFXI6WMUL9J = value; } }
        public virtual ImprimirDuplicataUnica ImprimirDuplicataUnica { get { return S2KI6JNoUdV; } protected set { S2KI6JNoUdV = value; } }
        public virtual ImprimirDadosFatorConversaoSaida ImprimirDadosFatorConversaoSaida { get { return rleI66gho8H; } protected set { rleI66gho8H = value; } }
        /// <summary>
        /// The DAV and DAV-OS stub settings are separate values, so changing one leaves the other
        /// as it was.
        /// </summary>
        public virtual ImprimirCanhotoDestacavelDav ImprimirCanhotoDestacavelDav { get { return LhEI6dZ9DZV; } protected set { LhEI6dZ9DZV = value; } }
        public virtual ImprimirCanhotoDestacavelDavOs ImprimirCanhotoDestacavelDavOs { get { return YamI6lVF1Br; } protected set { YamI6lVF1Br = value; } }
        public virtual TabelaPrecoPadrao TabelaPrecoPadrao { get { return wcCI6YVodA7; } protected set { wcCI6YVodA7 = value; } }
        /// <summary>
        /// The promotional text is split across two independent properties, one per line; nothing
        /// here checks or limits the length of either line.
        /// </summary>
        public virtual MensagemPromocionalTextoLivreLinha1 MensagemPromocionalTextoLivreLinha1 { get { return Y3RI6OCoeX8; } protected set { Y3RI6OCoeX8 = value; } }
        public virtual MensagemPromocionalTextoLivreLinha2 MensagemPromocionalTextoLivreLinha2 { get { return dSOI6hu3OrU; } protected set { dSOI6hu3OrU = value; } }
        public virtual ObservacaoPadrao ObservacaoPadrao { get { return YVMI6qxLwyI; } protected set { YVMI6qxLwyI = value; } }
        public virtual ObservacaoPadraoNFSe ObservacaoPadraoNFSe { get { return l5QI61QlwyH; } protected set { l5QI61QlwyH = value; } }
        /// <summary>
        /// Stored as its own typed value; the accessor applies no bound, so any range rule for
        /// password numbers has to live in that type or in the code that assigns it.
        /// </summary>
        public virtual NumeroMaximoSenha NumeroMaximoSenha { get { return hToI6cpVum2; } protected set { hToI6cpVum2 = value; } }
        public virtual NumeroMesas NumeroMesas { get { return Rb9I6tYWNGV; } protected set { Rb9I6tYWNGV = value; } }
        public virtual NumeroMaximoMesasContasCliente NumeroMaximoMesasContasCliente { get { return K3qI6BwyUrW; } protected set { K3qI6BwyUrW = value; } }
        /// <summary>
        /// The property is named EnviarEmailPdv while its type is EnviarEmailPDV; anything that
        /// refers to the property by name, such as a mapping or reflection, must use the property's
        /// own casing.
        /// </summary>
        public virtual EnviarEmailPDV EnviarEmailPdv { get { return RK1I6PB28OQ; } protected set { RK1I6PB28OQ = value; } }
        /// <summary>
        /// Stored and returned like any other setting, with no change made to it in the accessor.
        /// </summary>
        public virtual GoogleMapsApiKey GoogleMapsApiKey { get { return eXQI62KZKRl; } protected set { eXQI62KZKRl = value; } }
        public virtual VerificarInternetNFCe VerificarInternetNFCe { get { return KZkI63ShFYM; } protected set { KZkI63ShFYM = value; } }
        public virtual NumeroViasSuprimentoSangria NumeroViasSuprimentoSangria { get { return WCxI6is6oQb; } protected set { WCxI6is6oQb = value; } }
        public virtual NumeroViasRecibo NumeroViasRecibo { get { return DCnI68rZtjy; } protected set { DCnI68rZtjy = value; } }
        public virtual ImprimirCarneVendaPrazo ImprimirCarneVendaPrazo { get { return NcfI6vZBuEV; } protected set { NcfI6vZBuEV = value; } }
        public virtual CfopPadraoSaidaAjusteMercadoria CfopPadraoSaidaAjusteMercadoria { get { return UEJI6uY1il3; } protected set { UEJI6uY1il3 = value; } }
        public virtual OrdemServicoCampoDestaque OrdemServicoCampoDestaque { get { return xReI6gVdkAH; } protected set { xReI6gVdkAH = value; } }
        public virtual EmitirDocumentoFiscalConjugado EmitirDocumentoFiscalConjugado { get { return sGrI6SsCFBx; } protected set { sGrI6SsCFBx = value; } }
        public virtual TransmitirNotaFiscalServico TransmitirNotaFiscalServico { get { return GHXI6Zdmwae; } protected set { GHXI6Zdmwae = value; } }
        /// <summary>
        /// Reading this value never advances the sequence; the accessor only returns what is
        /// stored, so a new number takes effect only when a new value is assigned through the
        /// protected setter.
        /// </summary>
        public virtual SequenciaMovimentacaoLoteNFSe SequenciaMovimentacaoLoteNFSe { get { return SYaI64S3vUY; } protected set { SYaI64S3vUY = value; } }
        public virtual AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida { get { return VYoI6zpjeDf; } protected set { VYoI6zpjeDf = value; } }
        public virtual SolicitarVendedorOuTecnicoAoLancarItem SolicitarVendedorOuTecnicoAoLancarItem { get { return BCyIdrTl44G; } protected set { BCyIdrTl44G = value; } }
        public virtual SolicitarOndeFaturarServicosDavOs SolicitarOndeFaturarServicosDavOs { get { return hFuIdy6GIZn; } protected set { hFuIdy6GIZn = value; } }
        /// <summary>
        /// Named SequenciaMovimentacaoNfSe while its type is SequenciaMovimentacaoNFSe, and kept
        /// separate from the batch sequence SequenciaMovimentacaoLoteNFSe; updating one leaves the
        /// other untouched.
        /// </summary>
        public virtual SequenciaMovimentacaoNFSe SequenciaMovimentacaoNfSe { get { return eg9IdeecmT8; } protected set { eg9IdeecmT8 = value; } }
        /// <summary>
        /// The normal and cancelled NFS-e email templates are two separate values, so each has to
        /// be set on its own.
        /// </summary>
        public virtual ModeloEmailNotaFiscalServicoEletronica ModeloEmailNotaFiscalServicoEletronica { get { return oDXIdIqooEW; } protected set { oDXIdIqooEW = value; } }
        public virtual ModeloEmailNotaFiscalServicoEletronicaCancelada ModeloEmailNotaFiscalServicoEletronicaCancelada { get { return a3SIdV5WvkL; } protected set { a3SIdV5WvkL = value; } }
        public virtual EnviarBoletoNFeNFCe EnviarBoletoNFeNFCe { get { return vDqIdQFxTtA; } protected set { vDqIdQFxTtA = value; } }
        public virtual EnviarBoletoNFSe EnviarBoletoNFSe { get { return IsPIdn2EN2X; } protected set { IsPIdn2EN2X = value; } }
        /// <summary>
        /// Each DAV, DAV-OS and quote footer or stub message is an independent property; setting
        /// one does not fill in any of the others.
        /// </summary>
        public virtual MensagemRodapeDav MensagemRodapeDav { get { return WXQIdsoTCZg; } protected set { WXQIdsoTCZg = value; } }
        public virtual MensagemRodapeDavOs MensagemRodapeDavOs { get { return vJxIdAGeoUc; } protected set { vJxIdAGeoUc = value; } }
        public virtual MensagemCanhotoDavOs MensagemCanhotoDavOs { get { return KUbIdDhxp2M; } protected set { KUbIdDhxp2M = value; } }
        public virtual MensagemCanhotoDav MensagemCanhotoDav { get { return sHjIdjesPu7; } protected set { sHjIdjesPu7 = value; } }
        public virtual MensagemRodapeOrcamento MensagemRodapeOrcamento { get { return TyUIdHDDUXV; } protected set { TyUIdHDDUXV = value; } }
        public virtual MontarComposicaoAutomaticamente MontarComposicaoAutomaticamente { get { return RHYIdw6KGbA; } protected set { RHYIdw6KGbA = value; } }
        /// <summary>
        /// The CT-e defaults come in two pairs, a CFOP and a nature of operation for internal
        /// operations and another pair for interstate ones; nothing here keeps the members of a
        /// pair consistent.
        /// </summary>
        public virtual CfopPadraoCteOperacaoInterna CfopPadraoCteOperacaoInterna { get { return ImBIdLBcAAg; } protected set { ImBIdLBcAAg = value; } }
        public virtual NaturezaOperacaoPadraoCteOperacaoInterna NaturezaOperacaoPadraoCteOperacaoInterna { get { return Af1IdXuTYZv; } protected set { Af1IdXuTYZv = value; } }
        public virtual CfopPadraoCteOperacaoInterestadual CfopPadraoCteOperacaoInterestadual { get { return cx5IdaEWFcU; } protected set { cx5IdaEWFcU = value; } }
        public virtual NaturezaOperacaoPadraoCteOperacaoInterestadual NaturezaOperacaoPadraoCteOperacaoInterestadual { get { return zjgIdRQpXdW; } protected set { zjgIdRQpXdW = value; } }
        /// <summary>
        /// This general default nature of operation is separate from the two CT-e specific ones
        /// above, and setting it does not change them.
        /// </summary>
        public virtual NaturezaOperacaoPadrao NaturezaOperacaoPadrao { get { return VkqId9O88ao; } protected set { VkqId9O88ao = value; } }
        public virtual ModalidadeFretePadrao ModalidadeFretePadrao { get { return k4CIdUWphu0; } protected set { k4CIdUWphu0 = value; } }
        public virtual TransportadoraPadrao TransportadoraPadrao { get { return df4IdEep9vf; } protected set { df4IdEep9vf = value; } }
        /// <summary>
        /// The pre-sale and sale-record copy counts are separate from the receipt and
        /// supply/withdrawal counts above, and no minimum is enforced here.
        /// </summary>
        public virtual NumeroViasPreVenda NumeroViasPreVenda { get { return BafIdFfauAg; } protected set { BafIdFfauAg = value; } }
        public virtual NumeroViasRegistroVenda NumeroViasRegistroVenda { get { return tKLIdTKpVN7; } protected set { tKLIdTKpVN7 = value; } }
        public virtual ContaPadrao ContaPadrao { get { return mHqId0T0uf4; } protected set { mHqId0T0uf4 = value; } }

        #endregion 
    }
}
