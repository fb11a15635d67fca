/*
 * Builds the complement block of the CT-e document from the domain CT-e. The block holds the
 * access key of the CT-e being complemented.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using Express = MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeComplemento;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum;
namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class InfCteCompProjection
    {
        public static Express.InfCteComp MorfarInfCteComp(this ConhecimentoTransporteEletronico cte)
        {
            // Only a CT-e of type Complemento with a non-empty complement key gets the block.
            // Every other CT-e returns null.
            if (string.IsNullOrEmpty(cte.ChaveAcessoComplemento) || cte.Tipo != TipoCte.Complemento)
            {
                return null;
            }
            return Express.InfCteComp.Criar()
                        .ComChaveCTe(cte.ChaveAcessoComplemento.IsEmptyUseNull());
        }
    }
}
