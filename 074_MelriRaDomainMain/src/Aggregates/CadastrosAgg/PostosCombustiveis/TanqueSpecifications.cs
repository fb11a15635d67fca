/*
 * Adds pump-number filtering to Tanque specifications as an extension method.
 */
using System.Linq;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis
{
	public static class TanqueSpecifications
	{
		/// <summary>
		/// ANDs the given specification with a check that any pump's Numero equals numeroBomba. For
		/// example, 2 matches a tank with pumps 1 and 2.
		/// </summary>
		public static ISpecification<Tanque> PorNumeroBomba(this ISpecification<Tanque> specification, int numeroBomba)
		{
			return new AndSpecification<Tanque>(specification, new DirectSpecification<Tanque>(x => x.Bombas.Any(i => i.Numero == numeroBomba)));
		}
	}
}
