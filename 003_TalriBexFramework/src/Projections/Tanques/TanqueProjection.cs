/*
 * Builds a domain Tanque from its conversion model, links it to the selected company in
 * InformacaoPadrao and attaches its projected pumps. Failures log the source record and rethrow
 * with the tank Id appended to the message.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.Tanques;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting;
using System;

namespace TalriBex.Framework.Projections.Tanques
{
	public static class TanqueProjection
	{
		public static Tanque RetornaObjetoTanque(this TanqueConversao tanqueConversao)
		{
			try
			{
				// The company reference is read from the shared EmpresaSelecionada, so that must
				// be set before any tank is converted.
				var tanqueBuilder = FluentFactory<TanqueBuilder>
					.Init()
					.SetarEmpresaReferencia(InformacaoPadrao.EmpresaSelecionada.Id)
					.SetarNumero(tanqueConversao.Numero)
					.SetarDescricao(tanqueConversao.Descricao)
					.SetarCapacidadeNominal(tanqueConversao.CapacidadeNominal)
					.SetarBombas(tanqueConversao.Bombas.MorfarCollection())					
					.Criar();

				return tanqueBuilder;
			}
			catch (Exception ex)
			{
				ErrorInfo.GerarLog(tanqueConversao);
				throw new Exception(string.Format("{0} - Id Tanque - {1}", ex.Message, tanqueConversao.Id), ex.InnerException);
			}
		}
	}
}
