/*
 * Holds a profile description and a long list of independent boolean permission flags on top of
 * EntityMobileDto. Nothing here reads, validates or combines the flags. Each is a plain
 * auto-property that defaults to false, so a newly built instance grants none of them until a
 * caller sets it. Descricao is the only text field and starts as an empty string, so it is null
 * only if a caller assigns null.
 */
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Main.Dto.Mobiles
{
	public class PerfilMobileDto2 : EntityMobileDto
	{
		public string Descricao { get; set; } = string.Empty;

		public bool PessoasVisualizar { get; set; }

		/// <summary>
		/// The Visualizar, Adicionar and Editar flags for one area are set independently. No code
		/// here makes Editar imply Visualizar, so any combination can be stored, such as edit
		/// without view.
		/// </summary>
		public bool PessoasAdicionar { get; set; }

		public bool PessoasEditar { get; set; }

		public bool ProdutosServicosVisualizar { get; set; }

		public bool ConfiguracoesVisualizar { get; set; }

		public bool ConfiguracoesEditar { get; set; }

		public bool PontoVendaVisualizar { get; set; }

		public bool PontoVendaAplicarDescontoAcrescimo { get; set; }

		public bool PontoVendaAbrirGaveta { get; set; }

		public bool PontoVendaVenderPrazo { get; set; }

		public bool PontoVendaVenderCheque { get; set; }

		public bool PontoVendaVenderDepositoBancario { get; set; }

		public bool PontoVendaUltrapassarLimiteCredito { get; set; }

		public bool PontoVendaCancelarItem { get; set; }

		public bool ContasVisualizar { get; set; }

		public bool PedidosVendaVisualizar { get; set; }

		public bool PedidosVendaAdicionar { get; set; }

		public bool PedidosVendaEditar { get; set; }

		public bool MovimentacaoSaidaPermitirDesconto { get; set; }

		public bool ManterNotaFiscalEletronicaSaida { get; set; }

		public bool OrcamentosVisualizar { get; set; }

		public bool OrcamentosAdicionar { get; set; }

		public bool OrcamentosEditar { get; set; }

		public bool OrdensServicoVisualizar { get; set; }

		public bool OrdensServicoAdicionar { get; set; }

		public bool OrdensServicoEditar { get; set; }

		public bool AgendamentosVisualizar { get; set; }

		public bool AgendamentosAdicionar { get; set; }

		public bool AgendamentosEditar { get; set; }

		public bool ProdutosServicosVisualizarPrecoCusto { get; set; }

		public bool MovimentacaoSaidaCancelarItem { get; set; }

		public bool MovimentacaoSaidaAlterarDataHoraEmissao { get; set; }

		public bool ProdutosServicosVisualizarPrecoVenda { get; set; }

		/// <summary>
		/// Each restaurant flag from here down to RestaurantesIndicarGarcomNenhum stands alone, and
		/// none is derived from RestaurantesVisualizar.
		/// </summary>
		public bool RestaurantesVisualizar { get; set; }

		public bool RestaurantesAdicionar { get; set; }

		public bool RestaurantesEditar { get; set; }

		public bool RestaurantesTransferenciaMesaConta { get; set; }

		public bool RestaurantesCancelarItemMesaConta { get; set; }

		public bool RestaurantesReimprimirItensRestaurante { get; set; }

		public bool RestaurantesIndicarGarcomNenhum { get; set; }

		public bool PermitirReimprimirTicket { get; set; }

		public bool PermitirVisualizarFluxoCaixa { get; set; }

		public bool PermitirVisualizarMovimentosConta { get; set; }

		public bool ObjetosAdicionar { get; set; }

		public bool ObjetosEditar { get; set; }

		public bool PontoVendaVenderDinheiro { get; set; }

		/// <summary>
		/// This flag is separate from PermitirVenderAbaixoPrecoCustoMovimentacaoSaida further down,
		/// so setting one leaves the other unchanged.
		/// </summary>
		public bool PermitirVenderAbaixoPrecoCusto { get; set; }

		public bool PermitirAlterarDavDavOsEntregue { get; set; }

		public bool PermitirAlterarDavDavOsPronto { get; set; }

		public bool PermitirInutilizar { get; set; }

		public bool PermitirAprovarOrcamento { get; set; }

		/// <summary>
		/// This flag is separate from PermitirAprovarOrcamento above, and setting that one to true
		/// does not turn this one on.
		/// </summary>
		public bool PermitirAprovarOrcamentoAtrasado { get; set; }

		public bool AnimalVisualizar { get; set; }

		public bool AnimalEditar { get; set; }

		public bool AnimalAdicionar { get; set; }

		public bool PermitirVenderAbaixoPrecoCustoMovimentacaoSaida { get; set; }

		public bool PermitirOptarPorNaoSomarComissao { get; set; }

		public bool PermitirAtualizarTicket { get; set; }

		public bool PermitirAdicionarTicket { get; set; }

		public bool PessoaVisualizarOutrasInformacoes { get; set; }

		public bool ProdutoServicoVisualizarOutrasInformacoes { get; set; }

		public bool PermitirEntregarDavDavOs { get; set; }

		public bool PermitirAtualizarPreco { get; set; }

		public bool EtiquetasAdicionar { get; set; }

		public bool EtiquetasAtualizar { get; set; }

		public bool ProdutosServicosAtualizar { get; set; }

		/// <summary>
		/// Like every other flag in this class, it starts false, so an instance that never sets it
		/// carries false.
		/// </summary>
		public bool PessoaPermitirVisualizarEOuImprimirValoresPessoa { get; set; }
	}
}
