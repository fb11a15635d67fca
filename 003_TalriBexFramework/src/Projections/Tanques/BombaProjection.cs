/*
 * Converts framework pump models into domain Bombas. It copies the active flag, number, serial,
 * model and measurement type, resolves the supplier from InformacaoPadrao.Pessoas and projects the
 * pump's seals and nozzles.
 */
using TalriBex.Framework.Projections.Bicos;
using TalriBex.Framework.Projections.Tanques;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Projections.Tanques
{
	public static class BombaProjection
	{
		public static IEnumerable<Bomba> MorfarCollection(this IEnumerable<TalriBex.Framework.Models.Cadastros.Tanques.Objects.Bomba> bombas)
		{
			// ToList builds every pump at once, so an error in any of them surfaces during this
			// call rather than on later enumeration.
			return bombas.Select(Morfar).ToList();
		}

		/// <summary>
		/// FirstOrDefault passes null as the supplier when no person matches the Fornecedor Id.
		/// </summary>
		static Bomba Morfar(this TalriBex.Framework.Models.Cadastros.Tanques.Objects.Bomba bomba)
		{
			var ret = FluentFactory<BombaBuilder>
				.Init()
				.SetarAtivo(bomba.Ativo)                
				.SetarNumero(bomba.Numero)                
				.SetarNumeroSerie(bomba.NumeroSerie)                
				.SetarPessoaReferencia(InformacaoPadrao.Pessoas[bomba.Fornecedor.Id].FirstOrDefault())                
				.SetarModelo(bomba.Modelo)                
				.SetarTipoMedicao(bomba.TipoMedicao)
				.SetarLacres(bomba.Lacres.MorfarCollection())
				.SetarBicos(bomba.Bicos.MorfarCollection())
				.Criar();

			return ret;
		}
	}
}
