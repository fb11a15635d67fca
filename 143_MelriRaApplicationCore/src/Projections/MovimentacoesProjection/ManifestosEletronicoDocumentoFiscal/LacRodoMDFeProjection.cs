/*
 * Maps seal strings to LacRodo objects built with Criar().ComnLacre, one string at a time or per
 * element of a sequence, and returns null instead of an object or list when there is nothing to
 * map.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais.Rodoviarios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class LacRodoMDFeProjection
    {
        public static LacRodo Morfar(this string lacre)
        {
            return string.IsNullOrEmpty(lacre)
                ? null
                : LacRodo.Criar().ComnLacre(lacre);
        }

        public static List<LacRodo> MorfarLacresCollection(this IEnumerable<string> lacres)
        {
            var lcLacres = lacres.ToListEmptyWhenNull();
            // An input with no elements yields null, not an empty list.
            return lcLacres.Any()
                ? lcLacres.Select(Morfar).ToList()
                : null;
        }
    }
}
