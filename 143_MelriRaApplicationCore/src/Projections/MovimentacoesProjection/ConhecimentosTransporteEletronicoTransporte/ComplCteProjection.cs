/*
 * Builds the Compl group of the transport document from a ConhecimentoTransporteEletronico and the
 * issuing user's name. It fills the same characteristic, emitter and observation fields as the
 * other-services version and adds an Entrega group. Additional characteristics and fiscal
 * observations go through IsEmptyUseNull, while contributor and general observations pass
 * unchanged.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Complemento;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class ComplCteProjection
    {
        public static Compl MorfarCompl(this ConhecimentoTransporteEletronico cte, string nomeUsuario)
        {
            return Compl.Criar()
                .ComCaracteristicaAdicionalTransporte(cte.CaracteristicaAdicionalTransporte.IsEmptyUseNull())
                .ComCaracteristicaAdicionalServico(cte.CaracteristicaAdicionalServico.IsEmptyUseNull())
                .ComFuncionarioEmissor(nomeUsuario)
                .ComEntrega(Entrega.Criar()
                    .ComData(FluentFactory<DataFactory>.Init()
                        .SetarTipoData(cte.TipoDataEntrega)
                        .SetarData(cte.DataEntrega)
                        .SetarDataFinal(cte.DataEntregaFinal)
                        .Criar())
                    .ComHora(FluentFactory<HoraFactory>.Init()
                        .SetarTipoHora(cte.TipoHoraEntrega)
                        .SetarHora(cte.HoraEntrega)
                        .SetarHoraFim(cte.HoraEntregaFinal)
                        .Criar()))
                .ComObservacaoContribuinte(cte.ObservacoesInteresseContribuiteEDifal)
                .ComObservacoesGerais(cte.ObservacoesGerais)
                .ComObservacaoFisco(cte.ObservacoesInteresseFisco.IsEmptyUseNull());
        }
    }
}
