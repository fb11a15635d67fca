/*
 * Maps fiscal-document items into Shipay order items, each sent with quantity 1 and priced at the
 * item's TotalLiquido.
 */
using MelriRa.Infrastructure.Crosscutting.Service.Shipay.Classes.Orders;
using Otus.Modulo.PontoDeVendas.ViewModels;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.PontoDeVendas.Projections.Shipay
{
	public static class OrderItemProjection
	{
		public static OrderItem Morfar(this ItemDocumentoFiscal item)
		{
			return OrderItem.Criar()
				.Comitem_title(item.Descricao)
				.Comquantity(1)
				.Comunit_price(item.TotalLiquido);
		}

		/// <summary>
		/// An empty list gives an empty sequence; otherwise items are mapped lazily, only when the
		/// result is enumerated.
		/// </summary>
		public static IEnumerable<OrderItem> MorfarCollection(this IEnumerable<ItemDocumentoFiscal> itens)
		{
			var itensLista = itens.ToListEmptyWhenNull();
			if (!itensLista.Any())
				return Enumerable.Empty<OrderItem>();

			return itensLista.Select(Morfar);
		}
	}
}
