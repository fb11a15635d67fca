/*
 * Pairs a table account's items with its reservation, defaulting to no items and a
 * ReservaMesaDtoNull so neither is null.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Auxiliares.Restaurantes
{
	public class MesaContaDto
	{
		public IEnumerable<ItemMesaContaDto> Itens { get; set; } = Enumerable.Empty<ItemMesaContaDto>();
		public ReservaMesaDto Reserva { get; set; } = new ReservaMesaDtoNull();
	}
}
