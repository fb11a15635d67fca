/*
 * Takes the first activity code indexed under codigo. It falls back to CodigoAtividadePadrao when
 * that yields no first element.
 */
using TalriBex.Framework.Services.Dados;
using System.Linq;

namespace TalriBex.Framework.Projections.ProdutosEServicos
{
	public static class CodigoAtividadeProjection
	{
		public static int ObterCodigoAtividade(this int codigo)
		{
			return InformacaoPadrao.CodigosAtividade[codigo].FirstOrDefault()?.Codigo ?? InformacaoPadrao.CodigoAtividadePadrao;
		}
	}
}
