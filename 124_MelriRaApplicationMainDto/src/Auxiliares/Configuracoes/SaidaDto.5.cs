/*
 * Holds one part of a partial settings DTO as plain get/set properties with no logic of its own,
 * each typed with a value wrapper (TextoDto, SelecaoDto, BoleanoDto, InteiroDto, DecimalDto,
 * SenhaDto) or the nested IfoodDto.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    public partial class SaidaDto
    {
        public TextoDto NaturezaOperacaoPadraoMobile { get; set; }
        /// <summary>
        /// This property and the next hold two separate CfopPadraoNfeMobile selections, one
        /// suffixed DentroEstado and one ForaEstado, so each can be set on its own.
        /// </summary>
        public SelecaoDto CfopPadraoNfeMobileDentroEstado { get; set; }
        public SelecaoDto CfopPadraoNfeMobileForaEstado { get; set; }
        public SelecaoDto MunicipioCarregamentoPadraoMdfe { get; set; }
        public BoleanoDto CalcularPesoPrecoAutomaticoMdfe { get; set; }
        public BoleanoDto ValidarEstoqueAoFaturar { get; set; }
        public InteiroDto QuantidadeLinhasAvancarEntreViasDoTef { get; set; }
        /// <summary>
        /// Goes with ValorEstipuladoSolicitarCashbackNfe below: the flag is a BoleanoDto and the
        /// amount a DecimalDto, kept as two unrelated properties, so this class neither links nor
        /// checks them.
        /// </summary>
        public BoleanoDto SolicitarUtilizarCashbackAcimaValorEstipuladoNfe { get; set; }
        public DecimalDto ValorEstipuladoSolicitarCashbackNfe { get; set; }
        public BoleanoDto ImprimirItensVendidosFechamentoTurno { get; set; }
        public BoleanoDto ImprimirEtiquetaVolumeEmPapelContinuo { get; set; }
        public BoleanoDto UsarImpresso40ColunasControleEntrega { get; set; }
        public IfoodDto Ifood { get; set; }
        public BoleanoDto ImprimirViaEstabelecimentoCarneVendaPrazo { get; set; }
        public BoleanoDto ImprimirEtiquetaObjetoEmPapelContinuo { get; set; }
        public BoleanoDto CriarAgendamentoParaPrevisaoEntregaDavOs { get; set; }
        public InteiroDto NumeroViasDelivery { get; set; }
        public BoleanoDto EnviarBoletoNFSeNoMesmoEmail { get; set; }
        public BoleanoDto EnviarBoletoNFeNFCeNoMesmoEmail { get; set; }
        public InteiroDto ValidadePadraoOrcamento { get; set; }
        public InteiroDto DiasPrazoPadraoDavDavOs { get; set; }

        public BoleanoDto DeveQuebrarLinhaDiscriminacaoServico { get; set; }
        /// <summary>
        /// Follows the cashback pattern: PontoDeSangria is a flag and ValorEstipuladoPontoDeSangria
        /// its amount, kept side by side without checks.
        /// </summary>
        public BoleanoDto PontoDeSangria { get; set; }
        public DecimalDto ValorEstipuladoPontoDeSangria { get; set; }
        public TextoDto MensagemRodapePreVenda { get; set; }
        public BoleanoDto ImprimirDadosPagamentoNaDiscriminacaoServico { get; set; }
        public BoleanoDto AdicionarDadosObjetoNaObservacaoDoServicoAoFaturar { get; set; }
        public BoleanoDto AgruparServicosAoFaturarDavOs { get; set; }

        public BoleanoDto UtilizarPainelPedidosPontoDeVenda { get; set; }
        public BoleanoDto UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao { get; set; }
        public BoleanoDto UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao { get; set; }

        public TextoDto EmailSngpcAnvisa { get; set; }
        /// <summary>
        /// The credential uses SenhaDto rather than TextoDto, unlike the email above it, so it has
        /// its own wrapper type.
        /// </summary>
        public SenhaDto SenhaSngpcAnvisa { get; set; }
    }
}
