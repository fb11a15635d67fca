/*
 * Converts strings into AutXML objects made with the AutXML.Criar builder, one object per string,
 * for use as MDFe authorization entries; the collection method runs the single-item method on each
 * element.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.AutorizacaoXml;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class AutXmlMDFeProjection
    {
        public static AutXML MorfarAutXml(this string documento)
        {
            // A null or empty string gives null rather than an AutXML with no document.
            if (!string.IsNullOrEmpty(documento))
                return AutXML.Criar()
                    .ComDocumento(documento);

            return null;
        }

        public static List<AutXML> MorfarAutXmlCollection(this IEnumerable<string> documentos)
        {
            var list = documentos.ToListEmptyWhenNull();
            // Input with no items returns null, not an empty list.
            if (!list.Any())
                return null;

            return list.Select(MorfarAutXml).ToList();
        }
    }
}
