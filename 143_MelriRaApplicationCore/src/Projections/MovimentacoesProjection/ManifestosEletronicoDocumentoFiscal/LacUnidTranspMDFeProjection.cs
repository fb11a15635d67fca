/*
 * Builds one LacUnidTransp seal object per string, and returns null for an empty string and for a
 * sequence with no elements.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.IdentificacaoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class LacUnidTranspMDFeProjection
    {
        public static LacUnidTransp MorfarLacUnidTransp(this string lacre)
        {
            // IsNullOrEmpty does not catch whitespace, so a string of spaces still produces an
            // object.
            return string.IsNullOrEmpty(lacre)
                ? null
                : LacUnidTransp.Criar().ComnLacre(lacre);
        }

        public static List<LacUnidTransp> MorfarLacUnidTranspCollection(this IEnumerable<string> lacres)
        {
            var lcLacres = lacres.ToListEmptyWhenNull();
            // If the input has elements, each one, including blank ones, goes through
            // MorfarLacUnidTransp, so the result is as long as the input.
            return lcLacres.Any()
                ? lcLacres.Select(MorfarLacUnidTransp).ToList()
                : null;
        }
    }
}
