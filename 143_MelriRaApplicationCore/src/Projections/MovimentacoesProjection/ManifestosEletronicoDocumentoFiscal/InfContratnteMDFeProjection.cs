/*
 * Turns domain Contratante records into InfContratante entries for the road modal, carrying the
 * foreign flag, the document and the name.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais.Rodoviarios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class InfContratnteMDFeProjection
    {
        public static InfContratante Morfar(this Contratante contrante)
        {
            return InfContratante
                    .Criar()
                    .ComIsEstrangeiro(contrante.IsEstrangeiro)
                    .ComDocumento(contrante.Documento.ToStringEmptyWhenNull())
                    .ComNome(contrante.Nome);
        }

        public static List<InfContratante> MorfarCollection(this IEnumerable<Contratante> contratantes)
        {
            var collection = contratantes.ToListEmptyWhenNull();

            // An empty input gives null rather than an empty list; a non-empty one is converted
            // right away by ToList.
            if (!collection.Any())
                return null;

            return collection
                    .Select(Morfar)
                    .ToList();
        }
    }
}
