/*
 * Projects promotion item conversions into domain ItemPromocao objects, each with a reference
 * price, a promotional price and a company reference. The Select is lazy, so each item is built
 * only when the sequence is enumerated.
 */
using TalriBex.Framework.Models.Cadastros.Promocoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes;
using MelriRa.Infrastructure.Crosscutting;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Projections.Promocoes
{
	public static class ItemPromocaoProjection
	{
		static ItemPromocao Morfar(ItemPromocaoConversao itemPromocao)
		{
			return FluentFactory<ItemPromocaoFactory>
				.Init()
				.SetarPrecoReferencia(itemPromocao.PrecoReferencia)
				.SetarPrecoPromocional(itemPromocao.PrecoPromocional)
				.SetarEmpresaReferencia(itemPromocao.EmpresaReferencia)
				.Criar();
		}

		public static IEnumerable<ItemPromocao> MorfarCollection(this IEnumerable<ItemPromocaoConversao> itens)
		{
			return itens.Select(Morfar);
		}
	}
}
