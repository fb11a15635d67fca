/*
 * Builds the ValePed toll-voucher block of a road MDF-e from the domain ValePedagio records and
 * the vehicle combination category. When there are no vouchers, no block is built.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais.Rodoviarios;
using MelriRa.Infrastructure.Crosscutting.Enum.ManifestosDocumentosFiscaisEletronicos;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class ValePedMDFeProjection
    {
        /// <summary>
        /// Morfa o ValePed.
        /// </summary>
        /// <returns></returns>
        public static ValePed Morfar(this IEnumerable<ValePedagio> valesPedagio, CategoriaCombinacaoVeicular categoriaCombinacaoVeicular)
        {
            // With no vouchers, null is returned and no ValePed is created. Any enumerates the
            // sequence once, and DispMDFeProjection.MorfarCollection enumerates it again below.
            if (!valesPedagio.Any())
            {
                return null;
            }

            // The category enum is passed as its underlying integer through the (int) cast.
            return ValePed.Criar()
                .ComDisp(DispMDFeProjection.MorfarCollection(valesPedagio))
                .ComTipoCategoriaCombinacaoVeicularCodigo((int)categoriaCombinacaoVeicular);
        }
    }
}
