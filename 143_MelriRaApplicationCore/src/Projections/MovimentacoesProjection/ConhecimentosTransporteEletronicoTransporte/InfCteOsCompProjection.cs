/*
 * Builds the complement section of a CT-e, which carries only the key of the CT-e being
 * complemented. It returns null when that section does not apply.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCTeComplemento;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class InfCteOsCompProjection
    {
        public static InfCteComp MorfarInfCteOsComp(this ConhecimentoTransporteEletronico cte)
        {
            // Both conditions are needed: a Complemento-type CT-e without a key yields null, and a
            // key on any other type is ignored.
            if(string.IsNullOrEmpty(cte.ChaveAcessoComplemento) || cte.Tipo != TipoCte.Complemento)
                return null;

            return InfCteComp.Criar().ComChaveCTe(cte.ChaveAcessoComplemento.IsEmptyUseNull());
        }
    }
}
