/*
 * Maps transport units into InfUnidTransp entries and sits between the unloading-document
 * projections and the cargo-unit projection. CTe and NFe documents call MorfarCollection on their
 * transport units, and each transport unit then projects its own cargo units. Type, identification
 * and apportioned quantity are copied as they are, and seals go through
 * MorfarLacUnidTranspCollection.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.IdentificacaoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class InfUnidTranspMDFeProjection
    {
        #region Projections

        public static InfUnidTransp Morfar(this UnidadeTransporte unidadeTransporte)
        {
            if (unidadeTransporte.IsNull())
                return null;

            return InfUnidTransp.Criar()
                .ComtpUnidTransp(unidadeTransporte.TipoUnidadeTransporte)
                .ComidUnidTransp(unidadeTransporte.IdentificacaoUnidadeTransporte)
                .ComqtdRat(unidadeTransporte.QuantidadeRateadaUnidadeTransporte)
                .ComLacUnidTransp(unidadeTransporte.LacresUnidadeTransporte.MorfarLacUnidTranspCollection())
                .ComInfUnidCarga(unidadeTransporte.UnidadesCarga.MorfarCollection());
        }

        #endregion

        #region Collections Projections

        public static List<InfUnidTransp> MorfarCollection(this IEnumerable<UnidadeTransporte> unidadesTransporte)
        {
            // The source is materialised once for both Any and Select. Empty input returns null,
            // and a null element becomes a null entry because Morfar returns null for it.
            var list = unidadesTransporte.ToListEmptyWhenNull();

            if (!list.Any())
                return null;

            return list.Select(Morfar).ToList();
        }

        #endregion
    }
}
