
/*
 * Holds the settings of the Saida configuration group, which derives from GrupoConfiguracao, with
 * each setting stored as an object of its own dedicated type. Every property reads and writes a
 * single backing field and adds no logic, so a read returns whatever was last assigned, or the
 * field's default if nothing was. Setters are protected, so only Saida or a derived class can
 * assign values, while any code holding a Saida can read them. All members are virtual, so a
 * subclass can override any getter or setter. No property reads or changes another, so there is no
 * required order for setting them.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class Saida : GrupoConfiguracao
    {
        /// <summary>
        /// Code outside Saida cannot assign any of these properties directly, because every setter
        /// is protected. A change has to go through a method on Saida or on a class derived from
        /// it.
        /// </summary>
        public virtual SolicitarGarcomAoAbrirMesaConta SolicitarGarcomAoAbrirMesaConta { get { return miKIJOLkKHK; } protected set { miKIJOLkKHK = value; } }
        public virtual SolicitarPessoaAoAbrirMesaConta SolicitarPessoaAoAbrirMesaConta { get { return DZBIJhpVfYn; } protected set { DZBIJhpVfYn = value; } }
        public virtual SolicitarNumeroMesaAoAbrirConta SolicitarNumeroMesaAoAbrirConta { get { return GFaIJqlFIGt; } protected set { GFaIJqlFIGt = value; } }
        /// <summary>
        /// The two grouping settings have different types. This keeps them separate slots, so
        /// replacing one leaves the other untouched.
        /// </summary>
        public virtual AgruparItensConferenciaMesaContaCliente AgruparItensConferenciaMesaContaCliente { get { return cOKIJ1uLdek; } protected set { cOKIJ1uLdek = value; } }
        public virtual AgruparItensImportacaoPontoDeVendas AgruparItensImportacaoPontoDeVendas { get { return OLbIJcWw0oW; } protected set { OLbIJcWw0oW = value; } }
        /// <summary>
        /// The eight Sequencia properties run from here through SequenciaMovimentacaoMDFe, and each
        /// has its own type. The getter returns the stored object and does not advance or copy
        /// anything itself, so any change to a sequence happens through the returned object or a
        /// protected assignment.
        /// </summary>
        public virtual SequenciaMovimentacaoDav SequenciaMovimentacaoDav { get { return VTpIJtEADZS; } protected set { VTpIJtEADZS = value; } }
        public virtual SequenciaMovimentacaoNotaManual SequenciaMovimentacaoNotaManual { get { return NdOIJBp8cxB; } protected set { NdOIJBp8cxB = value; } }
        public virtual SequenciaControleEntrega SequenciaControleEntrega { get { return xwVIJPIbBJ6; } protected set { xwVIJPIbBJ6 = value; } }
        public virtual SequenciaMovimentacaoNFe SequenciaMovimentacaoNFe { get { return CDbIJ2AR9Ix; } protected set { CDbIJ2AR9Ix = value; } }
        public virtual SequenciaMovimentacaoNFCe SequenciaMovimentacaoNFCe { get { return YgiIJ3OuacJ; } protected set { YgiIJ3OuacJ = value; } }
        /// <summary>
        /// This contingency sequence is a separate property from SequenciaMovimentacaoNFCe above,
        /// so the two sequences never share a stored object.
        /// </summary>
        public virtual SequenciaMovimentacaoNFCeContingencia SequenciaMovimentacaoNFCeContingencia { get { return VSaIJidXtip; } protected set { VSaIJidXtip = value; } }
        public virtual SequenciaMovimentacaoCTe SequenciaMovimentacaoCTe { get { return YdTIJ8aVUZT; } protected set { YdTIJ8aVUZT = value; } }
        public virtual SequenciaMovimentacaoMDFe SequenciaMovimentacaoMDFe { get { return qc0IJv4Kq0b; } protected set { qc0IJv4Kq0b = value; } }
        /// <summary>
        /// The Imprimir, Exibir and UsarImpresso properties from here through
        /// UsarImpresso40ColunasComprovanteEntrega are independent flags-by-type. Reading one never
        /// consults another.
        /// </summary>
        public virtual ImprimirDetalheDaVendaNfce ImprimirDetalheDaVendaNfce { get { return NOIIJuRyArd; } protected set { NOIIJuRyArd = value; } }
        public virtual ImprimirViaUnicaDanfeNfceContingencia ImprimirViaUnicaDanfeNfceContingencia { get { return tThIJgRG45e; } protected set { tThIJgRG45e = value; } }
        public virtual ImprimirPedidoNoAmbienteDeProducao ImprimirPedidoNoAmbienteDeProducao { get { return EmKIJSagGAv; } protected set { EmKIJSagGAv = value; } }
        public virtual ImprimirDanfeNfceResumido ImprimirDanfeNfceResumido { get { return SZhIJZ8Zt7D; } protected set { SZhIJZ8Zt7D = value; } }
        public virtual ImprimirItemResumidoDanfeNfce ImprimirItemResumidoDanfeNfce { get { return JiSIJ4ZHeGs; } protected set { JiSIJ4ZHeGs = value; } }
        public virtual ImprimirItemResumidoDanfeNfe ImprimirItemResumidoDanfeNfe { get { return G6PIJzPBeYM; } protected set { G6PIJzPBeYM = value; } }
        public virtual ExibirAssinaturaDataRecebimentoTodasPaginas ExibirAssinaturaDataRecebimentoTodasPaginas { get { return JFxI6rRY1Jh; } protected set { JFxI6rRY1Jh = value; } }
        public virtual ImprimirDadosDoEncerranteItemDanfeNfce ImprimirDadosDoEncerranteItemDanfeNfce { get { return cB0I6yHJf2l; } protected set { cB0I6yHJf2l = value; } }
        public virtual UsarImpresso40ColunasDelivery UsarImpresso40ColunasDelivery { get { return SFwI6em8LnY; } protected set { SFwI6em8LnY = value; } }
        public virtual SolicitarReplicacaoUltimoDelivey SolicitarReplicacaoUltimoDelivey { get { return HgGI6ItNKJx; } protected set { HgGI6ItNKJx = value; } }
        public virtual UsarImpresso40ColunasComprovanteEntrega UsarImpresso40ColunasComprovanteEntrega { get { return kR1I6VVVqpN; } protected set { kR1I6VVVqpN = value; } }
        /// <summary>
        /// The eleven ModeloEmail properties run from here through
        /// ModeloEmailManifestoEletronicoDocumentoFiscal. Each document kind and its cancelled
        /// variant get their own slot, so a single template object is not shared between them
        /// unless the same instance is assigned to both.
        /// </summary>
        public virtual ModeloEmailDav ModeloEmailDav { get { return VKJI6QYUNO0; } protected set { VKJI6QYUNO0 = value; } }
        public virtual ModeloEmailDavOs ModeloEmailDavOs { get { return z8EI6nOqwC8; } protected set { z8EI6nOqwC8 = value; } }
        public virtual ModeloEmailOrcamento ModeloEmailOrcamento { get { return XduI6sjZCip; } protected set { XduI6sjZCip = value; } }
        public virtual ModeloEmailNotaFiscalEletronica ModeloEmailNotaFiscalEletronica { get { return WFyI6AleFSa; } protected set { WFyI6AleFSa = value; } }
        public virtual ModeloEmailCupomFiscalEletronico ModeloEmailCupomFiscalEletronico { get { return U31I6Daf2Vu; } protected set { U31I6Daf2Vu = value; } }
        public virtual ModeloEmailCartaCorrecao ModeloEmailCartaCorrecao { get { return aCLI6j3nkMu; } protected set { aCLI6j3nkMu = value; } }
        public virtual ModeloEmailNotaFiscalEletronicaCancelada ModeloEmailNotaFiscalEletronicaCancelada { get { return vREI6HsHQm1; } protected set { vREI6HsHQm1 = value; } }
        public virtual ModeloEmailCupomFiscalEletronicoCancelado ModeloEmailCupomFiscalEletronicoCancelado { get { return Ti8I6w1BYHj; } protected set { Ti8I6w1BYHj = value; } }
        public virtual ModeloEmailConhecimentoTransporteEletronico ModeloEmailConhecimentoTransporteEletronico { get { return BjwI6LS7wWm; } protected set { BjwI6LS7wWm = value; } }
        public virtual ModeloEmailConhecimentoTransporteEletronicoCancelado ModeloEmailConhecimentoTransporteEletronicoCancelado { get { return S67I6X9migI; } protected set { S67I6X9migI = value; } }
        public virtual ModeloEmailManifestoEletronicoDocumentoFiscal ModeloEmailManifestoEletronicoDocumentoFiscal { get { return J9gI6ajyRqN; } protected set { J9gI6ajyRqN = value; } }
        /// <summary>
        /// The general and the DocumentoAuxiliarVenda stock settings are stored apart. Setting one
        /// leaves the other at its own value.
        /// </summary>
        public virtual PermitirEstoqueNegativo PermitirEstoqueNegativo { get { return C5HI6R9Av8t; } protected set { C5HI6R9Av8t = value; } }
        public virtual PermitirEstoqueNegativoDocumentoAuxiliarVenda PermitirEstoqueNegativoDocumentoAuxiliarVenda { get { return PxKI69hx24Z; } protected set { PxKI69hx24Z = value; } }
        public virtual AlertarQuantidadeMinimaMaximaAtingida AlertarQuantidadeMinimaMaximaAtingida { get { return ViPI6UWZl5e; } protected set { ViPI6UWZl5e = value; } }
        public virtual AlertarClienteInadimplente AlertarClienteInadimplente { get { return sZAI6EXPXjA; } protected set { sZAI6EXPXjA = value; } }
        public virtual AlertarItemDuplicado AlertarItemDuplicado { get { return EMFI6FGsg26; } protected set { EMFI6FGsg26 = value; } }
        public virtual EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco { get { return kIYI6TgxsLX; } protected set { kIYI6TgxsLX = value; } }
        /// <summary>
        /// The three Tempo settings are plain stored objects. Nothing in these accessors validates
        /// their contents or ranges.
        /// </summary>
        public virtual TempoCancelamentoReserva TempoCancelamentoReserva { get { return difI60YGkQ3; } protected set { difI60YGkQ3 = value; } }
        public virtual TempoIntervaloReserva TempoIntervaloReserva { get { return He9I6kPoi5X; } protected set { He9I6kPoi5X = value; } }
        public virtual TempoNaoConsumo TempoNaoConsumo { get { return V9OI6M7NQif; } protected set { V9OI6M7NQif = value; } }
        /// <summary>
        /// This is the only property whose name differs from its type. The property is
        /// OrientacaoDanfe, while its type is OrientacaoDanfeSaida.
        /// </summary>
        public virtual OrientacaoDanfeSaida OrientacaoDanfe { get { return hybI6bUVSX3; } protected set { hybI6bUVSX3 = value; } }
        public virtual SolicitarVendedorAoLancarMovimentacaoSaida SolicitarVendedorAoLancarMovimentacaoSaida { get { return RfyI6GsG2Ok; } protected set { RfyI6GsG2Ok = value; } }
        /// <summary>
        /// This setting and ValorEstipuladoSolicitarClienteDocumentoFiscal on the next line form a
        /// pair, but they are stored independently. Assigning one does not update or check the
        /// other, so any rule that compares a value against the threshold must read both.
        /// </summary>
        public virtual SolicitarClienteAcimaValorEstipuladoDocumentoFiscal SolicitarClienteAcimaValorEstipuladoDocumentoFiscal { get { return XAYI6o2DaEN; } protected set { XAYI6o2DaEN = value; } }
        public virtual ValorEstipuladoSolicitarClienteDocumentoFiscal ValorEstipuladoSolicitarClienteDocumentoFiscal { get { return iZlI6fH1MQp; } protected set { iZlI6fH1MQp = value; } }
        /// <summary>
        /// The cashback request setting and its threshold on the next line follow the same pattern
        /// as the customer pair above. Each has its own field and type, and nothing here keeps them
        /// consistent.
        /// </summary>
        public virtual SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal { get { return TPoI6NQkWfg; } protected set { TPoI6NQkWfg = value; } }
        public virtual ValorEstipuladoSolicitarCashbackDocumentoFiscal ValorEstipuladoSolicitarCashbackDocumentoFiscal { get { return LjQI65tlTEZ; } protected set { LjQI65tlTEZ = value; } }
        /// <summary>
        /// Like every member above, this is a pass-through accessor with a protected setter. The
        /// stored object is returned as is, with no default substituted.
        /// </summary>
        public virtual AlertarUsuarioAcimaQuantidadeEstipulada AlertarUsuarioAcimaQuantidadeEstipulada { get { return pxWI6KlKrFN; } protected set { pxWI6KlKrFN = value; } }
    }
}
