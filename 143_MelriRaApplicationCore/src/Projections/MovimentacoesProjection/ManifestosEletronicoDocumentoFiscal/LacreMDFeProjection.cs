/*
 * Converts seal strings into Lacre objects, one object per non-empty string.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Lacres;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class LacreMDFeProjection
    {
        public static Lacre MorfarLacre(this string lacre)
        {
            // Null and empty strings both give null, so callers must handle a null result.
            return string.IsNullOrEmpty(lacre)
                ? null
                : Lacre.Criar().ComnLacre(lacre);
        }

        public static List<Lacre> MorfarLacreCollection(this IEnumerable<string> lacres)
        {
            var lcLacres = lacres.ToListEmptyWhenNull();
            // For ["X", "Y"] the result is two Lacre objects in input order, and for a sequence
            // with no elements it is null.
            return lcLacres.Any()
                ? lcLacres.Select(MorfarLacre).ToList()
                : null;
        }
    }
}
