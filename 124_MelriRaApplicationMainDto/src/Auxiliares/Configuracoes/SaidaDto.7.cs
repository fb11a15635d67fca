/*
 * Declares one part of the partial SaidaDto class: thirty-four public auto-properties with getters
 * and setters and no logic of their own. Each property is typed as one of eight wrapper types
 * (SelecaoDto, ComboBoxDto, ListaDto, BoleanoDto, TextoDto, InteiroDto, DataHoraDto, DecimalDto),
 * so its value is read and assigned only through one of those objects. Other partial declarations
 * of SaidaDto join with these members to form a single type.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    public partial class SaidaDto
    {
        /// <summary>
        /// None of these properties has an initializer, so each one holds its type's default value
        /// until a caller assigns it.
        /// </summary>
        public SelecaoDto ModeloMensagemManifestoEletronicoDocumentoFiscal { get; set; }
        public ComboBoxDto FormulaDifal { get; set; }
        public ComboBoxDto FormulaCreditoPresumido { get; set; }
        public SelecaoDto SequenciaPedirMenu { get; set; }
        public ListaDto ListaEspeciePagamentoVisivel { get; set; }
        public BoleanoDto EnviarBoletoCTeNoMesmoEmail { get; set; }
        public ComboBoxDto TiposLimiteValorCashback { get; set; }
        public ListaDto ListaPessoasAutorizadasAcessarXml { get; set; }
        public BoleanoDto UtilizarPagamentoNaPreVenda { get; set; }
        public TextoDto TipoTomadorPadraoCte { get; set; }
        public BoleanoDto ImprimirCodigoBarrasItemDanfeNfe { get; set; }
        public BoleanoDto ImprimirStItemDanfeNfe { get; set; }
        public BoleanoDto ImprimirFcpItemDanfeNfe { get; set; }
        public BoleanoDto ImprimirUnidadeQuantidadeTributariaItemDanfeNfe { get; set; }
        public BoleanoDto ImprimirNumeroEItemPedidoCompraItemDanfeNfe { get; set; }
        public TextoDto DescricaoItemAgrupadoAoFaturarDavOs { get; set; }
        public BoleanoDto ImprimirValoresDescritivoConcatenado { get; set; }
        public InteiroDto QuantidadePaineisSenha { get; set; }
        public BoleanoDto UtilizarValidacaoTicketConsumo { get; set; }
        public InteiroDto DiasValidadeTicketConsumo { get; set; }
        public DataHoraDto HoraFinalValidadeTicketConsumo { get; set; }
        /// <summary>
        /// This is the only virtual member in this part, so a subclass of SaidaDto can override
        /// this property's getter and setter; every other property here is non-virtual.
        /// </summary>
        public virtual ComboBoxDto RegistrosPorPaginaOrdemServico { get; set; }
        public BoleanoDto MostrarSomenteLotesValidos { get; set; }
        public SelecaoDto ModeloMensagemOrcamento { get; set; }
        public BoleanoDto ImprimirLocalizacao { get; set; }
        public BoleanoDto OrdenarLocalizacao { get; set; }
        public BoleanoDto ImprimirNcm { get; set; }
        public BoleanoDto SolicitarEmissaoNfePessoaJuridica { get; set; }
        public SelecaoDto ProdutoServicoConsumacaoMinima { get; set; }
        public BoleanoDto DeliveryEntregaGratis { get; set; }
        public DecimalDto ValorMinimoDeliveryEntregaGratis { get; set; }
        public BoleanoDto ImprimirPreVendaEmFolhaA4 { get; set; }
        public ComboBoxDto OrientacaoDanfeNfePdv { get; set; }
        public DecimalDto CouvertArtistico { get; set; }
    }
}
