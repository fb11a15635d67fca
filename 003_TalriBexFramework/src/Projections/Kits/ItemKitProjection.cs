/*
 * Projects kit item conversions into domain ItemKits, each holding the referenced product and its
 * quantity. The sequence is lazy and keeps input order.
 */
using TalriBex.Framework.Models.Cadastros.Kits;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits;
using MelriRa.Infrastructure.Crosscutting;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Projections.Kits
{
	public static class ItemKitProjection
	{
		static ItemKit Morfar(ItemKitConversao itemKit)
		{
			return FluentFactory<ItemKitFactory>
				.Init()
				.SetarProdutoReferencia(itemKit.ProdutoReferencia)
				.SetarQuantidade(itemKit.Quantidade)
				.Criar();
		}

		public static IEnumerable<ItemKit> MorfarCollection(this IEnumerable<ItemKitConversao> itensKit)
		{
			return itensKit.Select(Morfar);
		}
	}
}
