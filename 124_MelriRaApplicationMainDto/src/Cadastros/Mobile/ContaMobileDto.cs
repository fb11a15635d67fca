/*
 * Holds an account's number of people, its Senha value and its items, with Itens starting as an
 * empty sequence, not null.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
	public class ContaMobileDto
	{
		public int NumeroPessoas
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

		public ContaMobileDto()
		{
			Itens = Enumerable.Empty<ItemMesaContaMobileDto>();
		}
	}
}
