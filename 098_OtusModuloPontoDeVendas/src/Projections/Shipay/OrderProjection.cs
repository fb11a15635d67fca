/*
 * Builds Shipay digital-wallet orders either from a pre fiscal document or from a consumer alone,
 * filling buyer, items, reference id, total and wallet.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.Shipay.Classes.Orders;
using Otus.Modulo.PontoDeVendas.Aggregates;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;

namespace Otus.Modulo.PontoDeVendas.Projections.Shipay
{
	public static class OrderProjection
	{
		public static Order Morfar(this PreDocumentoFiscal preDocumentoFiscal, decimal valor, string wallet)
		{
			var orderItems = ObterOrderItems(preDocumentoFiscal, valor);

			return Order.Criar()
						.Combuyer(preDocumentoFiscal.Consumidor.Morfar())
						.Comitems(orderItems)
						.Comorder_ref(preDocumentoFiscal.Id.ToStringEmptyWhenDefault())
						.Comtotal(valor)
						.Comwallet(wallet);
		}

		/// <summary>
		/// When the charged value differs from the subtotal, the items collapse into one generic
		/// line for that value; only an exact match sends the real item list. Example: subtotal 100
		/// and valor 40 give one line of 40.
		/// </summary>
		private static List<OrderItem> ObterOrderItems(PreDocumentoFiscal preDocumentoFiscal, decimal valor)
		{
			if (valor != preDocumentoFiscal.SubTotal)
				return new List<OrderItem> { OrderItem.Criar().Comitem_title("Pagamento em Carteira Digital").Comquantity(1).Comunit_price(valor) };
			else
				return preDocumentoFiscal.Itens.MorfarCollection().ToList();
		}

		/// <summary>
		/// Consumer-only orders always carry a single generic line for the full value and use the
		/// consumer's id as the reference.
		/// </summary>
		public static Order Morfar(this ConsumidorLocal consumidor, decimal valor, string wallet)
		{
			var orderItems = ObterOrderItems(valor);

			return Order.Criar()
						.Combuyer(consumidor.Morfar())
						.Comitems(orderItems)
						.Comorder_ref(consumidor.Id.ToStringEmptyWhenDefault())
						.Comtotal(valor)
						.Comwallet(wallet);
		}

		private static List<OrderItem> ObterOrderItems(decimal valor)
		{
			return new List<OrderItem> { OrderItem.Criar().Comitem_title("Pagamento em Carteira Digital").Comquantity(1).Comunit_price(valor) };
		}
	}
}
