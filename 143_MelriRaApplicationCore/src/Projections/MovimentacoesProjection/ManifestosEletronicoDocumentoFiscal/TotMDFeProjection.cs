/*
 * Builds the Tot totals block of an MDF-e from a domain manifest. The related CT-e and NF-e counts
 * come from the manifest's own query methods, and the cargo value, weight unit and gross weight
 * are copied from its properties.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Total;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class TotMDFeProjection
    {
        /// <summary>
        /// Morfa o Tot.
        /// </summary>
        /// <param name="mdfe"></param>
        /// <returns></returns>
        public static Tot MorfarTot(this ManifestoEletronicoDocumentoFiscal mdfe)
        {
            // The MDF-e quantity is fixed at 0 here, whatever the manifest holds.
            return Tot.Criar()
                .ComqCTe(mdfe.ObterQuantidadeCTeRelacionados())
                .ComqNFe(mdfe.ObterQuantidadeNFeRelacionadas())
                .ComqMDFe(0)
                .ComvCarga(mdfe.ValorCarga)
                .ComcUnid(mdfe.UnidadePesoBruto)
                .ComqCarga(mdfe.TotalPesoBruto);
        }
    }
}
