/*
 * Builds the Compl group of the other-services document from a ConhecimentoTransporteEletronico
 * and the issuing user's name, which becomes the emitter. The two additional-characteristic fields
 * and the fiscal observations go through IsEmptyUseNull. Contributor and general observations are
 * passed unchanged.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Complemento;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class ComplCteOsProjection
    {
        public static Compl MorfarComplCteOs(this ConhecimentoTransporteEletronico cte, string nomeUsuario)
        {
            // No Entrega group is set here, unlike MorfarCompl; only characteristics, emitter and
            // observations are filled.
            return Compl.Criar()
                .ComCaracteristicaAdicionalTransporte(cte.CaracteristicaAdicionalTransporte.IsEmptyUseNull())
                .ComCaracteristicaAdicionalServico(cte.CaracteristicaAdicionalServico.IsEmptyUseNull())
                .ComFuncionarioEmissor(nomeUsuario)
                .ComObservacaoContribuinte(cte.ObservacoesInteresseContribuiteEDifal)
                .ComObservacaoFisco(cte.ObservacoesInteresseFisco.IsEmptyUseNull())
                .ComObservacoesGerais(cte.ObservacoesGerais);
        }
    }
}
