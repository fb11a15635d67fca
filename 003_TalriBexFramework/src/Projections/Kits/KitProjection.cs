/*
 * Builds a domain Kit from its conversion model with the active flag, description and projected
 * items. On any failure the source kit is logged and the error is rethrown with the kit Id
 * appended.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.Kits;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits;
using MelriRa.Infrastructure.Crosscutting;
using System;

namespace TalriBex.Framework.Projections.Kits
{
	public static class KitProjection
	{
		public static Kit RetornaObjetoKit(this KitConversao kit)
		{
			try
			{
				var kitProjection = FluentFactory<KitFactory>
					.Init()
					.SetarAtivo(kit.Ativo)
					.SetarDescricao(kit.Descricao)
					.AdicionarItens(kit.Itens.MorfarCollection())
					.Criar();

				return kitProjection;
			}
			catch (Exception ex)
			{
				ErrorInfo.GerarLog(kit);
				throw new Exception(String.Format("{0} - Id Kit - {1}", ex.Message, kit.Id), ex.InnerException);
			}
		}
	}
}
