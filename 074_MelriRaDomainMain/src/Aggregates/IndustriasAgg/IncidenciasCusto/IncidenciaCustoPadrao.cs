/*
 * Supplies a fixed list of default IncidenciaCusto entries, each built through
 * IncidenciaCustoFactory with a set description and a set id string.
 */
namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.IncidenciasCusto
{
	using Infrastructure.Crosscutting;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;

	public class IncidenciaCustoPadrao
	{
		public static IEnumerable<IncidenciaCusto> Itens
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Every read builds five new objects in a fresh HashSet. Because the id strings
				// are fixed, repeated reads give entries with the same ids but separate instances.
				return new HashSet<IncidenciaCusto>{ FluentFactory<IncidenciaCustoFactory>.Init().SetarDescricao("ICMS").SetarId("5b72e749c1546a2974f9e3a9").Criar(), FluentFactory<IncidenciaCustoFactory>.Init().SetarDescricao("Contribuição Social").SetarId("5b72e75fc1546a2974f9e3aa").Criar(), FluentFactory<IncidenciaCustoFactory>.Init().SetarDescricao("COFINS").SetarId("5b72e769c1546a2974f9e3ab").Criar(), FluentFactory<IncidenciaCustoFactory>.Init().SetarDescricao("PIS").SetarId("5b72e76cc1546a2974f9e3ac").Criar(), FluentFactory<IncidenciaCustoFactory>.Init().SetarDescricao("Comissão").SetarId("5b72e77ac1546a2974f9e3ad").Criar() };
			}
		}
	}
}
