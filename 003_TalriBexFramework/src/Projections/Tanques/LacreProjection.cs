/*
 * Projects pump seals into domain LacreBomba objects holding the seal number and application date.
 * ToList builds the whole list at once, so a failing seal throws during this call.
 */
using TalriBex.Framework.Models.Cadastros.Bombas.Objects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Projections.Tanques
{
	public static class LacreProjection
	{
		public static IEnumerable<LacreBomba> MorfarCollection(this IEnumerable<Lacre> lacres)
		{
			return lacres.Select(Morfar).ToList();
		}

		static LacreBomba Morfar(Lacre lacre)
		{
			var ret = FluentFactory<LacreBombaBuilder>
				.Init()                
				.SetarNumero(lacre.Numero)                
				.SetarDataAplicacao(lacre.DataAplicacao)
				.Criar();

			return ret;
		}
	}
}
