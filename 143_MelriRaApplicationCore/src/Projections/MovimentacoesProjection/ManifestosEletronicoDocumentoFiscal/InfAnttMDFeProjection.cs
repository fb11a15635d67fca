/*
 * Builds the InfAntt block of a road modal from its Rntrc, its freight accounts as CIOT data, its
 * toll vouchers with the vehicle category, its contractors and the manifest's freight payments.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais.Rodoviarios;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class InfAnttMDFeProjection
    {
        public static InfAntt Morfar(this Rodoviario modal, ManifestoEletronicoDocumentoFiscal mdfe)
        {
            return InfAntt
                    .Criar()
                    .ComRntrc(modal.Rntrc)
                    .ComDadosCIOT(modal.ContasFrete.MorfarCollection())
                    .ComValePed(modal.ValesPedagio.Morfar(modal.CategoriaCombinacaoVeicular))
                    .ComInfContratante(modal.ContratantesNT2020001.MorfarCollection())
                    .ComInfPag(mdfe.PagamentosFrete.MorfarCollection(mdfe.ObterModalRodoviario().IndicadorOperacaoTransporteAltoDesempenho));
        }
    }
}
