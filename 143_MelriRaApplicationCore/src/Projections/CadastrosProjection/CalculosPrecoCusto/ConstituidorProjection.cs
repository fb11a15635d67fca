/*
 * Maps the constituents of a cost calculation to DTOs that carry code, description and value, and
 * maps them back by looking each one up by its code.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.CalculosPrecoCusto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.CalculosPrecoCusto
{
    public static class ConstituidorProjection
    {
        public static ConstituidorDto ProjectedAsDto(this IConstituidor constituidor)
        {
            if (!HelperObject.IsNull(constituidor))
            {
                return new ConstituidorDto
                {
                    Codigo = constituidor.Codigo,
                    Descricao = constituidor.Descricao,
                    Valor = constituidor.Valor
                };
            }
            return new ConstituidorDtoNull();
        }

        public static IEnumerable<ConstituidorDto> ProjectedAsCollectionDto(this IEnumerable<IConstituidor> constituidores)
        {
            var cons = constituidores.ToListEmptyWhenNull();
            if (cons.Any())
            {
                return cons.Select(ProjectedAsDto);
            }
            return new List<ConstituidorDtoNull>();
        }

        public static IConstituidor Morfar(this ConstituidorDto constituidorDto)
        {
            if (!constituidorDto.Is<ConstituidorDtoNull>())
            {
                // Only Codigo is used on the way back. Descricao and Valor come from whatever
                // ObterConstituidorPorCodigo returns, not from the DTO.
                return Constituidores.ObterConstituidorPorCodigo(constituidorDto.Codigo);
            }
            return null;
        }

        public static IEnumerable<IConstituidor> MorfarCollection(this IEnumerable<ConstituidorDto> constituidoresDto)
        {
            // A sequence typed with the null-object element, as ProjectedAsCollectionDto returns
            // for empty input, gives null rather than an empty sequence. A null-object item inside
            // a real sequence becomes a null entry.
            if (!constituidoresDto.Is<IEnumerable<ConstituidorDtoNull>>())
            {
                return constituidoresDto.Select(Morfar);
            }
            return null;
        }
    }
}
