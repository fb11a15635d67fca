/*
 * Extension methods that narrow an existing Cardapio specification by AND-ing it with a condition
 * on the menu's items.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios
{
    public static class CardapioSpecification
	{
		public static ISpecification<Cardapio> PorItemCardapio(this ISpecification<Cardapio> specification, string itemCardapioId)
		{
			// The string id is parsed by HelperObjectId.TryParseReferencia inside the predicate,
			// so it is parsed again for every item compared.
			return new AndSpecification<Cardapio>(specification, new DirectSpecification<Cardapio>(cardapio => cardapio.ItensCardapio.Any(itemCardapio => itemCardapio.Id.Equals(HelperObjectId.TryParseReferencia(itemCardapioId)))));
		}

		public static ISpecification<Cardapio> PorItensCardapio(this ISpecification<Cardapio> specification, IEnumerable<ObjectId> itensCardapioIds)
		{
			// Matches a menu when at least one of its items has an id contained in
			// itensCardapioIds.
			return new AndSpecification<Cardapio>(specification, new DirectSpecification<Cardapio>(cardapio => cardapio.ItensCardapio.Any(itemCardapio => itensCardapioIds.Contains(itemCardapio.Id))));
		}
	}
}
