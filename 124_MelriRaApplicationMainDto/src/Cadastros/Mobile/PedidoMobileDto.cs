/*
 * Holds an order with a user name, a Senha value and its items. The name and the items start
 * empty, not null.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
	public class PedidoMobileDto
	{
		public PedidoMobileDto()
		{
			NomeUsuario = string.Empty;
			Itens = Enumerable.Empty<ItemMesaContaMobileDto>();
		}

		public string NomeUsuario
		{
			get;
			set;
		}

		public int Senha
		{
			get;
			set;
		}

		public IEnumerable<ItemMesaContaMobileDto> Itens
		{
			get;
			set;
		}
	}
}
