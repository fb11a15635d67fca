/*
 * Converts municipality value objects to mobile DTOs with name, IBGE code and state abbreviation
 * and name, and rebuilds a municipality from a DTO through a lookup by IBGE code.
 */
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    public static class MinicipioMobileProjection
    {
        public static MunicipioMobileDto ProjectedAsMobileDto(this Municipio municipio)
        {
            if (!HelperObject.IsNull(municipio))
                return new MunicipioMobileDto()
                {
                    Nome = municipio.Nome.ToStringEmptyWhenNull(),
                    CodigoIbge = municipio.CodigoIbge,
                    Uf = municipio.Uf.Sigla.ToStringEmptyWhenNull(),
                    Estado = municipio.Uf.Nome.ToStringEmptyWhenNull()
                };

            // A null municipality falls through to a DTO with default fields.
            return new MunicipioMobileDto();
        }

        public static IEnumerable<MunicipioMobileDto> ProjectedAsMobileCollectionDto(this IEnumerable<Municipio> municipios)
        {
            var municipiosEncontrados = municipios.ToListEmptyWhenNull();

            if (municipiosEncontrados.Any())
                return municipiosEncontrados.Select(ProjectedAsMobileDto);

            // An empty input returns a new empty List, while a non-empty one returns a deferred
            // Select over the buffered list.
            return new List<MunicipioMobileDto>();
        }

        public static Municipio Morfar(this MunicipioMobileDto municipioDto)
        {
            // Only CodigoIbge is read from the DTO; name and state come from the service lookup,
            // not from the DTO's own fields.
            return MunicipioValueObjectService.ObterMunicipioPorCodigoIbge(municipioDto.CodigoIbge);
        }
    }

}
