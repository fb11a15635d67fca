/*
 * Moves observations between ObsFiscoDto and the XML ObsFisco group, one at a time or as
 * collections. Outgoing groups get only text, and incoming groups lose xCampo and are filtered of
 * placeholder entries.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Z01;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public class ObsFiscoDto
    {
        public string Texto { get; set; }
    }

    public static class ObsFiscoProjections
    {
        public static ObsFisco Morfar(this ObsFiscoDto obsFiscoDto)
        {
            // xCampo is left null, so XmlSerializer omits that attribute.
            return new ObsFisco
            {
                xTexto = obsFiscoDto.Texto
            };
        }

        public static IEnumerable<ObsFisco> MorfarCollection(this IEnumerable<ObsFiscoDto> obsFiscoDtos)
        {
            List<ObsFiscoDto> obsFiscoDtoNullSafes = obsFiscoDtos.ToListEmptyWhenNull();

            // Null or empty input yields an empty sequence. The Select is lazy, so Morfar runs
            // only when the result is enumerated.
            if (obsFiscoDtoNullSafes.Any())
            {
                return obsFiscoDtoNullSafes.Select(Morfar);
            }

            return Enumerable.Empty<ObsFisco>();
        }

        public static ObsFiscoDto ProjectedAsDto(this ObsFisco obsFisco)
        {
            return new ObsFiscoDto { Texto = obsFisco.xTexto };
        }
        
        public static IEnumerable<ObsFiscoDto> ProjectedAsCollection(this IEnumerable<ObsFisco> obsFisco)
        {
            // Placeholder entries are removed first, so texts "xTexto1" and "A" give one DTO
            // holding "A". Where needs a non-null source.
            List<ObsFisco> obsFiscoNullSafes = obsFisco.Where(x => !x.obsFiscoPadrao).ToListEmptyWhenNull();
            
            if (obsFiscoNullSafes.Any())
            {
                return obsFiscoNullSafes.Select(ProjectedAsDto);
            }

            return Enumerable.Empty<ObsFiscoDto>();
        }
    }
}
