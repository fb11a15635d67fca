/*
 * Builds a domain Profissao from its conversion model using only the active flag and description.
 * Failures are logged with the source record and rethrown with the Id appended to the message,
 * keeping the original's inner exception.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Profissoes;
using MelriRa.Infrastructure.Crosscutting;
using System;

namespace TalriBex.Framework.Projections.Profissoes
{
	public static class ProfissaoProjection
	{
		public static Profissao RetornaObjetoProfissao(this ProfissaoConversao profissaoConversao)
		{
			try
			{
				var profissao = FluentFactory<ProfissaoFactory>
					.Init()
					.SetarAtivo(profissaoConversao.Ativo)
					.SetarDescricao(profissaoConversao.Descricao)
					.Criar();

				return profissao;
			}
			catch (Exception ex)
			{
				ErrorInfo.GerarLog(profissaoConversao);
				throw new Exception(String.Format("{0} - Id Profissão - {1}", ex.Message, profissaoConversao.Id), ex.InnerException);
			}
		}
	}
}
