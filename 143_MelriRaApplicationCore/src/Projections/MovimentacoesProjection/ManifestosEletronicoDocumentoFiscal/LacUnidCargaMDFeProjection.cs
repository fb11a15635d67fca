/*
 * Does the same mapping as the other seal projections, but targets LacUnidCarga: each non-empty
 * string becomes one object through Criar().ComnLacre, and a null or empty string becomes null.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.IdentificacaoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class LacUnidCargaMDFeProjection
    {
        public static LacUnidCarga MorfarLacUnidCarga(this string lacre)
        {
            return string.IsNullOrEmpty(lacre)
                ? null
                : LacUnidCarga.Criar().ComnLacre(lacre);
        }

        public static List<LacUnidCarga> MorfarLacUnidCargaCollection(this IEnumerable<string> lacres)
        {
            var lcLacres = lacres.ToListEmptyWhenNull();
            // Select keeps count and order, so blank entries stay in the result as null elements.
            // For example, ["A", "", "B"] gives three items with a null in the middle.
            return lcLacres.Any()
                ? lcLacres.Select(MorfarLacUnidCarga).ToList()
                : null;
        }
    }
}
