/*
 * Adds one more slice of setting properties to the partial Saida group, which inherits from
 * GrupoConfiguracao. Every member here is a public get/set auto-property with no initializer and
 * no logic, so each holds the default of its type until something assigns it. Almost every
 * property is typed by a class of the same name, one class per setting, so each setting carries
 * its own type rather than a raw value. The few exceptions, where property and type names differ
 * or the type is namespace-qualified, are noted at those lines.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.Enums;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Util;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class Saida : GrupoConfiguracao
    {
        /// <summary>
        /// The Extra attribute sits on this property alone; none of the properties below carry it,
        /// so any check for Extra matches only this one in this part of the class.
        /// </summary>
        [Extra]
        public SolicitarImpressaoImagensAnexasDavOs SolicitarImpressaoImagensAnexasDavOs { get; set; }
        public ImprimirDadosDeTributacaoNoItem ImprimirDadosDeTributacaoNoItem { get; set; }
        public SuprimirTotalNotaDanfeSimplificadoEtiqueta SuprimirTotalNotaDanfeSimplificadoEtiqueta { get; set; }
        public SuprimirTotaisReformaTributariaDanfeNfe SuprimirTotaisReformaTributariaDanfeNfe { get; set; }
        /// <summary>
        /// From here to ModeloMensagemComprovanteEntrega, each document kind gets its own
        /// ModeloMensagem setting, with separate cancelled variants for NF-e, NFC-e and NFS-e;
        /// ModeloMensagemPreVenda further down belongs to the same family.
        /// </summary>
        public ModeloMensagemDav ModeloMensagemDav { get; set; }
        public ModeloMensagemDavOs ModeloMensagemDavOs { get; set; }
        public ModeloMensagemOrcamento ModeloMensagemOrcamento { get; set; }
        public ModeloMensagemNotaFiscalEletronica ModeloMensagemNotaFiscalEletronica { get; set; }
        public ModeloMensagemCupomFiscalEletronico ModeloMensagemCupomFiscalEletronico { get; set; }
        public ModeloMensagemNotaFiscalEletronicaCancelada ModeloMensagemNotaFiscalEletronicaCancelada { get; set; }
        public ModeloMensagemCupomFiscalEletronicoCancelado ModeloMensagemCupomFiscalEletronicoCancelado { get; set; }
        public ModeloMensagemConhecimentoTransporteEletronico ModeloMensagemConhecimentoTransporteEletronico { get; set; }
        public ModeloMensagemManifestoEletronicoDocumentoFiscal ModeloMensagemManifestoEletronicoDocumentoFiscal { get; set; }
        public ModeloMensagemNotaFiscalServicoEletronica ModeloMensagemNotaFiscalServicoEletronica { get; set; }
        public ModeloMensagemNotaFiscalServicoEletronicaCancelada ModeloMensagemNotaFiscalServicoEletronicaCancelada { get; set; }
        public ModeloMensagemComprovanteEntrega ModeloMensagemComprovanteEntrega { get; set; }
        public FormulaDifal FormulaDifal { get; set; }
        public FormulaCreditoPresumido FormulaCreditoPresumido { get; set; }
        public SequenciaPedirMenu SequenciaPedirMenu { get; set; }
        public ListaEspeciePagamentoVisivel ListaEspeciePagamentoVisivel { get; set; }
        public EnviarBoletoCTeNoMesmoEmail EnviarBoletoCTeNoMesmoEmail { get; set; }
        public TiposLimiteValorCashback TiposLimiteValorCashback { get; set; }
        public ListaPessoasAutorizadasAcessarXml ListaPessoasAutorizadasAcessarXml { get; set; }
        public UtilizarPagamentoNaPreVenda UtilizarPagamentoNaPreVenda { get; set; }
        public TipoTomadorPadraoCte TipoTomadorPadraoCte { get; set; }
        public UtilizarPainelMenuRapidoComoPadrao UtilizarPainelMenuRapidoComoPadrao { get; set; }
        /// <summary>
        /// Property name and type name differ here: the type is
        /// AdicionarDadosObjetoNaObservacaoDoServicoAoFaturar but the property is
        /// RegistrarDadosObjetoNaObservacaoDoServicoAoFaturar. Anything that finds the setting by
        /// property name sees the Registrar form, so renaming either side alone can break that
        /// match.
        /// </summary>
        public AdicionarDadosObjetoNaObservacaoDoServicoAoFaturar RegistrarDadosObjetoNaObservacaoDoServicoAoFaturar { get; set; }
        public ImprimirCodigoBarrasItemDanfeNfe ImprimirCodigoBarrasItemDanfeNfe { get; set; }
        public ImprimirStItemDanfeNfe ImprimirStItemDanfeNfe { get; set; }
        public ImprimirFcpItemDanfeNfe ImprimirFcpItemDanfeNfe { get; set; }
        public ImprimirUnidadeQuantidadeTributariaItemDanfeNfe ImprimirUnidadeQuantidadeTributariaItemDanfeNfe { get; set; }
        public ImprimirNumeroEItemPedidoCompraItemDanfeNfe ImprimirNumeroEItemPedidoCompraItemDanfeNfe { get; set; }
        public DescricaoItemAgrupadoAoFaturarDavOs DescricaoItemAgrupadoAoFaturarDavOs { get; set; }
        public ImprimirValoresDescritivoConcatenado ImprimirValoresDescritivoConcatenado { get; set; }
        public QuantidadePaineisSenha QuantidadePaineisSenha { get; set; }
        public RegistrosPorPaginaOrdemServico RegistrosPorPaginaOrdemServico { get; set; }
        public UtilizarValidacaoTicketConsumo UtilizarValidacaoTicketConsumo { get; set; }
        public DiasValidadeTicketConsumo DiasValidadeTicketConsumo { get; set; }
        /// <summary>
        /// The type is qualified with Gerais, so it binds to the class in the Gerais namespace even
        /// if another namespace in scope declares the same name; dropping the prefix could make the
        /// reference ambiguous.
        /// </summary>
        public Gerais.HoraFinalValidadeTicketConsumo HoraFinalValidadeTicketConsumo { get; set; }
        public ManterItemRemovidoDav ManterItemRemovidoDav { get; set; }
        public MostrarSomenteLotesValidos MostrarSomenteLotesValidos { get; set; }
        public ModeloMensagemPreVenda ModeloMensagemPreVenda { get; set; }
        public ImprimirLocalizacao ImprimirLocalizacao { get; set; }
        public OrdenarLocalizacao OrdenarLocalizacao { get; set; }
        public ImprimirNcm ImprimirNcm { get; set; }
        public SolicitarEmissaoNfePessoaJuridica SolicitarEmissaoNfePessoaJuridica { get; set; }
        public ProdutoServicoConsumacaoMinima ProdutoServicoConsumacaoMinima { get; set; }
        public DeliveryEntregaGratis DeliveryEntregaGratis { get; set; }
        public ValorMinimoDeliveryEntregaGratis ValorMinimoDeliveryEntregaGratis { get; set; }
        public ImprimirPreVendaEmFolhaA4 ImprimirPreVendaEmFolhaA4 { get; set; }
        public OrientacaoDanfeNfePdv OrientacaoDanfeNfePdv { get; set; }
        public CouvertArtistico CouvertArtistico { get; set; }
        public ImprimirParcelamentoDavDavOs ImprimirParcelamentoDavDavOs { get; set; }
        public ImprimirMarca ImprimirMarca { get; set; }
        /// <summary>
        /// This and the next property reuse the ModalidadeFretePadrao and TransportadoraPadrao
        /// types under Mobile-suffixed names, so they hold values separate from any other property
        /// of those types.
        /// </summary>
        public ModalidadeFretePadrao ModalidadeFretePadraoMobile { get; set; }
        public TransportadoraPadrao TransportadoraPadraoMobile { get; set; }
        public MostrarSomenteItensComQuantidadeSaldoPositiva MostrarSomenteItensComQuantidadeSaldoPositiva { get; set; }
        public ImprimirPreferencialmenteNomeFantasia ImprimirPreferencialmenteNomeFantasia { get; set; }
        public ModeloEmailNotaFiscalEletronicaTransportadora ModeloEmailNotaFiscalEletronicaTransportadora { get; set; }
        public ExibirTotalBrutoNosImpressos ExibirTotalBrutoNosImpressos { get; set; }
        public SolicitarCompartilhamentoWhatsApp SolicitarCompartilhamentoWhatsApp { get; set; }
        /// <summary>
        /// A new setting is added as another property with its own type; because Saida is partial,
        /// reusing a name already declared in another part of the class fails to compile.
        /// </summary>
        public UtilizarFuncionalidadeSegmentacaoItensOrcamento UtilizarFuncionalidadeSegmentacaoItensOrcamento { get; set; }
    }
}
