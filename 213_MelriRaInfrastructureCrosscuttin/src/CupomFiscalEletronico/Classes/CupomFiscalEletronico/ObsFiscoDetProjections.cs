/*
 * Maps ObsFiscoDet items between the DTO and the I01 group class, copying xCampoDet and xTextoDet
 * both ways. The collection methods run the input through ToListEmptyWhenNull and return
 * Enumerable.Empty when it has no items.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class ObsFiscoDetProjections
    {
        public static GruposCFe.I01.ObsFiscoDet Morfar(this ObsFiscoDetDto obsFiscoDetDto)
        {
            return new GruposCFe.I01.ObsFiscoDet
            {
                xCampoDet = obsFiscoDetDto.xCampoDet,
                xTextoDet = obsFiscoDetDto.xTextoDet
            };
        }

        /// <summary>
        /// Select is lazy: each enumeration of the result calls Morfar again and yields new
        /// ObsFiscoDet objects, so the result should be materialised if object identity matters.
        /// </summary>
        public static IEnumerable<GruposCFe.I01.ObsFiscoDet> MorfarCollection(this IEnumerable<ObsFiscoDetDto> obsFiscoDetDtos)
        {
            var collection = obsFiscoDetDtos.ToListEmptyWhenNull();

            return collection.Any() 
                    ? collection.Select(Morfar)
                    : Enumerable.Empty<GruposCFe.I01.ObsFiscoDet>();
        }

        public static ObsFiscoDetDto ProjectedAsDto(this GruposCFe.I01.ObsFiscoDet obsFiscoDet)
        {
            return new ObsFiscoDetDto
            {
                xCampoDet = obsFiscoDet.xCampoDet,
                xTextoDet = obsFiscoDet.xTextoDet
            };
        }

        /// <summary>
        /// Same lazy mapping in the other direction; every pass creates fresh DTOs.
        /// </summary>
        public static IEnumerable<ObsFiscoDetDto> ProjectedAsCollection(this IEnumerable<GruposCFe.I01.ObsFiscoDet> obsFiscoDets)
        {
            var collection = obsFiscoDets.ToListEmptyWhenNull();

            return collection.Any()
                ? collection.Select(ProjectedAsDto)
                : Enumerable.Empty<ObsFiscoDetDto>();
        }
    }
}
