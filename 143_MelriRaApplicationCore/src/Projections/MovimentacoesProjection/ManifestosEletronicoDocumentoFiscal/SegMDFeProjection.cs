/*
 * Maps domain Seguro entries into Seg insurance elements, turning empty policy and endorsement
 * numbers into null through IsEmptyUseNull.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.SeguroCarga;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class SegMDFeProjection
    {
        /// <summary>
        /// A null seguro yields null rather than an empty Seg. The responsible-party and insurer
        /// parts come from MorfarInfResp and MorfarInfSeg on the same Seguro.
        /// </summary>
        public static Seg MorfarSeg(this Seguro seguro)
        {
            if (!seguro.IsNull())
                return Seg.Criar()
                    .ComInfResp(seguro.MorfarInfResp())
                    .ComInfSeg(seguro.MorfarInfSeg())
                    .ComnApol(seguro.NumeroApolice.IsEmptyUseNull())
                    .ComnAver(seguro.NumeroAverbacao.IsEmptyUseNull()); ;
            return null;
        }

        public static List<Seg> MorfarSegCollection(this IEnumerable<Seguro> seguros)
        {
            var enumerable = seguros.ToListEmptyWhenNull();
            if (!enumerable.Any())
            {
                // Unlike the other collection helpers, no insurance gives null rather than an
                // empty list. A non-empty input is built eagerly with ToList.
                return null;
            }

            return enumerable.Select(MorfarSeg).ToList();
        }
    }
}
