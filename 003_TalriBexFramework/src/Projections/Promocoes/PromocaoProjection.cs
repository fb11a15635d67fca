/*
 * Builds a domain Promocao from its conversion model using the active flag, the description, the
 * start and end of its validity period and the projected items. Any failure logs the source record
 * and rethrows with the promotion Id appended to the message.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.Promocoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes;
using MelriRa.Infrastructure.Crosscutting;
using System;

namespace TalriBex.Framework.Projections.Promocoes
{
	public static class PromocaoProjection
	{
		public static Promocao RetornaObjetoPromocao(this PromocaoConversao promocaoConversao)
		{
			try
			{
				var promocao = FluentFactory<PromocaoFactory>
					.Init()
					.SetarAtivo(promocaoConversao.Ativo)
					.SetarDescricao(promocaoConversao.Descricao)
					.SetarDataVigenciaInicial(promocaoConversao.DataVigenciaInicial)
					.SetarDataVigenciaFinal(promocaoConversao.DataVigenciaFinal)
					.AdicionarItens(promocaoConversao.Itens.MorfarCollection())
					.Criar();

				return promocao;
			}
			catch (Exception ex)
			{
				ErrorInfo.GerarLog(promocaoConversao);
				throw new Exception(String.Format("{0} - Id Promoção - {1}", ex.Message, promocaoConversao.Id), ex.InnerException);
			}
		}
	}
}
