/*
 * Gives the same result as MorfarInfCteAnu: an InfCteAnu holding ChaveAcessoAnulacao and
 * DataAnulacao, or null unless Tipo is Anulacao and the key is non-empty.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
	public static class InfCteOsAnuProjection
	{
		public static InfCteAnu MorfarInfCteOsAnu(this ConhecimentoTransporteEletronico cte)
		{
			if(string.IsNullOrEmpty(cte.ChaveAcessoAnulacao) ||
			   cte.Tipo != Infrastructure.Crosscutting.Enum.TipoCte.Anulacao)
				return null;

			return InfCteAnu.Criar()
				.ComChaveCte(cte.ChaveAcessoAnulacao.IsEmptyUseNull())
				.ComDataEmissao(cte.DataAnulacao);
		}
	}
}
