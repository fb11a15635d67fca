/*
 * Builds a domain Receita from its conversion model. Scalar fields and movement data are copied
 * from the model, and the company reference comes from the shared
 * InformacaoPadrao.EmpresaSelecionada. Client, patient and prescriber details come from looking up
 * each person's Id in InformacaoPadrao.Pessoas. On failure the source record is logged and the
 * exception is rethrown with the receita Id appended.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using TalriBex.Framework.Models.Snpgcs;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting;
using System;
using System.Linq;

namespace TalriBex.Framework.Projections.Sngpcs
{
	public static class ReceitaProjection
	{
		public static Receita RetornaObjetoReceita(this ReceitaConversao receitaConversao)
		{
			try
			{
				var receitaProjection = FluentFactory<ReceitaFactory>
					.Init()
					.SetarAtivo(receitaConversao.Ativo)
					.SetarDataPrescricao(receitaConversao.DataPrescricao)
					.SetarMovimentacaoRefencia(receitaConversao.Movimentacao.Id)
					.SetarMovimentacaoData(receitaConversao.Movimentacao.Data)
					.SetarMovimentacaoDescricao(receitaConversao.Movimentacao.Descricao)
					.SetarPacienteCodigoInternacionalDoencas(receitaConversao.CodigoInternacionalDoencas)
					.SetarNotificacao(receitaConversao.Notificacao)
					.SetarEmpresaReferencia(TalriBex.Framework.Services.Dados.InformacaoPadrao.EmpresaSelecionada.Id.ToString())
					.SetarTipoReceituario(receitaConversao.TipoReceituario)
					.SetarTipoUsoMedicamento(receitaConversao.TipoUsoMedicamento)
					.Use(_ => SetarCliente(_, receitaConversao.Cliente))
					.Use(_ => SetarPaciente(_, receitaConversao.Paciente))
					.Use(_ => SetarPrescritor(_, receitaConversao.Prescritor));

				// Criar runs only after the three Use callbacks have filled in the client, patient
				// and prescriber. A helper that finds no physical person leaves that party's
				// fields unset instead of failing.
				return receitaProjection.Criar();
			}
			catch (Exception ex)
			{
				ErrorInfo.GerarLog(receitaConversao);
				throw new Exception(string.Format("{0} - Id Receita - {1}", ex.Message, receitaConversao.Id), ex.InnerException);
			}
		}

		/// <summary>
		/// SingleOrDefault throws when more than one entry matches the Id. The as cast yields null
		/// both when none is found and when the match is not a Fisica, and in that case nothing is
		/// set.
		/// </summary>
		private static void SetarCliente(ReceitaFactory receitaFactory, Pessoa cliente)
		{
			var fisica = InformacaoPadrao.Pessoas[cliente.Id].SingleOrDefault() as Fisica;

			if (fisica == null)
				return;

			receitaFactory
				.SetarClienteNome(fisica.Nome)
				.SetarClienteReferencia(fisica.Id.ToString())
				.SetarClienteRg(fisica.Rg);
		}

		/// <summary>
		/// A missing birth date is passed as DateTime.MinValue rather than null.
		/// </summary>
		private static void SetarPaciente(ReceitaFactory receitaFactory, Pessoa paciente)
		{
			var fisica = InformacaoPadrao.Pessoas[paciente.Id].SingleOrDefault() as Fisica;

			if (fisica == null)
				return;

			receitaFactory
				.SetarPacienteReferencia(fisica.Id.ToString())
				.SetarPacienteNome(fisica.Nome)
				.SetarPacienteDataNascimento(fisica.DataNascimento ?? DateTime.MinValue)
				.SetarPacienteGenero(fisica.Genero);
		}

		private static void SetarPrescritor(ReceitaFactory receitaFactory, Pessoa prescritor)
		{
			var fisica = InformacaoPadrao.Pessoas[prescritor.Id].SingleOrDefault() as Fisica;

			if (fisica == null)
				return;

			receitaFactory
				.SetarPrescritorReferencia(fisica.Id.ToString())
				.SetarPrescritorNome(fisica.Nome)
				.SetarPrescritor(fisica.Prescritor);
		}
	}
}
