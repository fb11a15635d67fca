/*
 * Builds the InfCteAnu annulment block from a ConhecimentoTransporteEletronico, using its
 * annulment key and taking DataAnulacao as the emission date.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeAnulacao;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
	public static class InfCteAnuProjection
	{
		public static InfCteAnu MorfarInfCteAnu(this ConhecimentoTransporteEletronico cte)
		{
			// Both conditions must hold, a non-empty ChaveAcessoAnulacao and a Tipo of Anulacao;
			// otherwise callers get null, not an empty block.
			if(string.IsNullOrEmpty(cte.ChaveAcessoAnulacao) ||
			   cte.Tipo != Infrastructure.Crosscutting.Enum.TipoCte.Anulacao)
				return null;

			return InfCteAnu.Criar()
				.ComChaveCte(cte.ChaveAcessoAnulacao.IsEmptyUseNull())
				.ComDataEmissao(cte.DataAnulacao);
		}
	}
}
