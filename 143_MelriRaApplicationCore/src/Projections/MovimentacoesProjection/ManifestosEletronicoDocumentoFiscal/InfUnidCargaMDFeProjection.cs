/*
 * Maps cargo units into InfUnidCarga entries with type, identification, seals and apportioned
 * quantity. The transport-unit projection reaches this code by calling MorfarCollection on each
 * transport unit's UnidadesCarga.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.IdentificacaoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class InfUnidCargaMDFeProjection
    {
        #region Projections

        public static InfUnidCarga Morfar(this UnidadeCarga unidadeCarga)
        {
            if (unidadeCarga.IsNull())
                return null;

            return InfUnidCarga.Criar()
                .ComtpUnidCarga(unidadeCarga.TipoUnidadeCarga)
                .ComidUnidCarga(unidadeCarga.IdentificacaoUnidadeCarga)
                .ComLacUnidCarga(unidadeCarga.LacresUnidadeCarga.MorfarLacUnidCargaCollection())
                .ComqtdRat(unidadeCarga.QuantidadeRateadaUnidadeCarga);
        }

        #endregion

        #region Collections Projections

        public static List<InfUnidCarga> MorfarCollection(this IEnumerable<UnidadeCarga> unidadesCarga)
        {
            var list = unidadesCarga.ToListEmptyWhenNull();

            // An empty list returns null, so a transport unit with no cargo units leaves its
            // InfUnidCarga null instead of empty.
            if (!list.Any())
                return null;

            return list.Select(Morfar).ToList();
        }

        #endregion
    }
}
