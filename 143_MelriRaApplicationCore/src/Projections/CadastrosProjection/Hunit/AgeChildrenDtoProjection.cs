/*
 * Converts AgeChildren values, each holding a single AgeChild field, between domain and DTO form,
 * singly or as sequences. The collection methods return Enumerable.Empty when their
 * ToListEmptyWhenNull check finds nothing.
 */
using MelriRa.Application.Main.Dto.Cadastros.Hunit;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Hunit
{
    public static class AgeChildrenDtoProjection
    {
        public static AgeChildrenDto ProjectedAsDto(this AgeChildren ageChildren)
        {
            return new AgeChildrenDto
            {
                AgeChild = ageChildren.AgeChild
            };
        }

        public static IEnumerable<AgeChildrenDto> ProjectedAsCollectionDto(this IEnumerable<AgeChildren> ageChildrens)
        {
            var list = ageChildrens.ToListEmptyWhenNull();

            if (!list.Any())
            {
                return Enumerable.Empty<AgeChildrenDto>();
            }

            return list.Select(ProjectedAsDto);
        }

        public static AgeChildren Morfar(this AgeChildrenDto dto)
        {
            // The domain object is built through Criar and ComAgeChild, not an initializer.
            return AgeChildren.Criar()
                .ComAgeChild(dto.AgeChild);
        }

        public static IEnumerable<AgeChildren> MorfarCollection(this IEnumerable<AgeChildrenDto> ageChildrenDtos)
        {
            // The emptiness test uses the ToListEmptyWhenNull result, yet Select is deferred over
            // the original ageChildrenDtos, so that source is read again whenever the result is
            // enumerated.
            if (ageChildrenDtos.ToListEmptyWhenNull().Any())
            {
                return ageChildrenDtos.Select(Morfar);
            }

            return Enumerable.Empty<AgeChildren>();
        }
    }
}
