/*
 * Update form for purchase orders: it ties the generic update-movement form to
 * PedidoCompraViewModel and the purchase-order module service, passing its three dependencies
 * straight to the base.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Movimentacoes.Base.ViewModels;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels.PedidoDeCompra
{
	public class PedidoCompraFichaAtualizarViewModel : FichaAtualizarMovimentacao<PedidoCompraViewModel,
				MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo.IPedidoCompraModuleService>
	{
		public PedidoCompraFichaAtualizarViewModel(IWService service, IAutenticacaoService autenticacaoService,
			INotificacao notificacao)
			: base(service, autenticacaoService, notificacao)
		{
		}
	}
} 
