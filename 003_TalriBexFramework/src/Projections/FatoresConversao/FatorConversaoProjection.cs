/*
 * Converts conversion-factor data for the domain. A Fator reference becomes an ObjectId, and a
 * full FatorConversao model becomes a domain FatorConversao built through its fluent factory;
 * failures are logged with the source record and rethrown.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.FatoresConversao;
using TalriBex.Framework.Models.Cadastros.FatoresConversao.Objects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Infrastructure.Crosscutting;
using MongoDB.Bson;
using System;

namespace TalriBex.Framework.Projections.FatoresConversao
{
	public static class FatorConversaoProjection
	{
		/// <summary>
		/// FatorNull maps to ObjectId.Empty without parsing; any other Fator needs an Id that
		/// ObjectId.Parse accepts, or the call throws.
		/// </summary>
		public static ObjectId Morfar(this Fator fator)
		{
			return fator.Is<FatorNull>() ? ObjectId.Empty : ObjectId.Parse(fator.Id);
		}

		public static MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao.FatorConversao RetornaObjetoFatorConversao(this TalriBex.Framework.Models.Cadastros.FatoresConversao.FatorConversao fatorConversao)
		{
			try
			{
				// TipoFator is reduced to a bool by TipoFatorConversaoProjection, so
				// SetarMultiplicacao gets true only for Multiplica.
				var fatorConversaoProjecao = FluentFactory<FatorConversaoFactory>
					.Init()
					.SetarAtivo(fatorConversao.Ativo)
					.SetarDescricao(fatorConversao.Descricao)
					.SetarFator(fatorConversao.Fator)
					.SetarMultiplicacao(fatorConversao.TipoFator.Morfar())
					.Criar();

				return fatorConversaoProjecao;
			}
			catch (Exception ex)
			{
				ErrorInfo.GerarLog(fatorConversao);
				// The new exception keeps the original message with the Id appended, and takes
				// ex.InnerException as its inner exception.
				throw new Exception(String.Format("{0} - Id Fator Conversão - {1}", ex.Message, fatorConversao.Id), ex.InnerException);
			}
		}
	}
}
