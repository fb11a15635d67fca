/*
 * Projects each unloading into an InfMunDescarga holding the municipality's IBGE code and name,
 * plus the unloading's fiscal documents split into CTe and NFe lists. The same document list is
 * passed to both collection projections, and each one filters by document type. A mixed list
 * therefore fills both lists, while a list with only NFe documents leaves InfCTe null.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.IdentificacaoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class InfMunDescargaMDFeProjection
    {
        #region Projections

        public static InfMunDescarga Morfar(this Descarregamento descarregamento)
        {
            if (descarregamento.IsNull())
                return null;

            return InfMunDescarga.Criar()
                .ComcMunDescarga(descarregamento.Municipio.CodigoIbge)
                .ComxMunDescarga(descarregamento.Municipio.Nome)
                .ComInfCTe(descarregamento.DocumentosFiscaisDescarregamento.MorfarInfCTeCollection())
                .ComInfNFe(descarregamento.DocumentosFiscaisDescarregamento.MorfarInfNFeCollection());
        }

        #endregion

        #region Collections Projections

        public static List<InfMunDescarga> MorfarCollection(this IEnumerable<Descarregamento> descarregamentos)
        {
            var list = descarregamentos.ToListEmptyWhenNull();

            // An empty list returns null instead of an empty list. A null element maps to a null
            // entry through Morfar.
            if (!list.Any())
                return null;

            return list.Select(Morfar).ToList();
        }

        #endregion
    }
}
