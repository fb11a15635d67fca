/*
 * Maps a domain person to the framework's lighter Pessoa object, keeping its Id as a string along
 * with the name and the physical, legal-entity and foreign flags.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;

namespace TalriBex.Framework.Projections.Dados
{
	public static class ConsumidorProjection
	{
		public static TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Pessoa ProjectAsConversao(this Pessoa pessoa)
		{
			return new TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Pessoa(pessoa.Id.ToString(), pessoa.Nome, pessoa.IsFisica, pessoa.IsJuridica, pessoa.IsEstrangeiro);
		}
	}
}
