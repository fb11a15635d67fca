/*
 * Turns a list of converted custom-field records into domain custom fields, one per input. Each
 * record runs through a fluent factory that copies its type, the four value slots (text,
 * date-time, numeric, integer) and the print flag.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.CamposPersonalizados;
using TalriBex.Framework.Projections.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Infrastructure.Crosscutting;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Projections.CamposPersonalizados
{
	public static class CampoPersonalizadoProjection
	{
		/// <summary>
		/// The Select is lazy, so no field is built and no factory error surfaces until the caller
		/// enumerates the result; output order follows the input list.
		/// </summary>
		public static IEnumerable<ICampoPersonalizado> MorfarCollection(this IList<CampoPersonalizadoConversao> camposPersonalizados)
		{
			return camposPersonalizados.Select(Morfar);
		}

		static ICampoPersonalizado Morfar(CampoPersonalizadoConversao campoPersonalizado)
		{
			var campoPersonalizadoPadrao = FluentFactory<CampoPersonalizadoFactory>
				.Init()
				.SetarTipoPersonalizado(campoPersonalizado.TipoPesonalizado.Morfar())
				.SetarValorTexto(campoPersonalizado.ValorTexto)
				.SetarValorDataHora(campoPersonalizado.ValorDataHora)
				.SetarValorNumerico(campoPersonalizado.ValorNumerico)
				.SetarValorInteiro(campoPersonalizado.ValorInteiro)
				.SetarExibirImpressao(campoPersonalizado.ExibirImpressao)
				.Criar();

			return campoPersonalizadoPadrao;
		}
	}
}
