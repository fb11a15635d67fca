/*
 * Add form for purchase orders: it ties the generic add-movement form to PedidoCompraViewModel and
 * the purchase-order module service, passing its three dependencies straight to the base.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Movimentacoes.Base.ViewModels;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels.PedidoDeCompra
{
	public class PedidoCompraFichaAdicionarViewModel : FichaAdicionarMovimentacao<PedidoCompraViewModel,
				MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo.IPedidoCompraModuleService>
	{
		public PedidoCompraFichaAdicionarViewModel(IWService service, IAutenticacaoService autenticacaoService,
			INotificacao notificacao)
			: base(service, autenticacaoService, notificacao)
		{
		}
	}
} 
