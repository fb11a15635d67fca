/*
 * Maps the EspecieAnimal entity to EspecieAnimalDto and back, using EspecieAnimalDtoNull as the
 * null object. A missing entity projects to EspecieAnimalDtoNull, and Morfar turns that subtype
 * back into null. The projection fills Id and Descricao, then hands the DTO with the entity to
 * EntityProjection.ProjectedAsDto and casts the result back.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.EspeciesAnimais;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Animais
{
    public static class EspecieAnimalProjection
    {
        public static EspecieAnimalDto ProjectedAsDto(this EspecieAnimal especieAnimal)
        {
            if (especieAnimal.IsNull())
                return new EspecieAnimalDtoNull();

            var result = new EspecieAnimalDto
            {
                Id = especieAnimal.Id.ToStringOrEmpty(),
                Descricao = especieAnimal.Descricao.ToStringEmptyWhenNull()
            };

            return (EspecieAnimalDto)EntityProjection.ProjectedAsDto(result, especieAnimal);
        }

        public static IEnumerable<EspecieAnimalDto> ProjectedAsCollectionDto(this IEnumerable<EspecieAnimal> especiesAnimais)
        {
            List<EspecieAnimal> especiesAnimaisToList = especiesAnimais.ToListEmptyWhenNull();

            // ToList materializes the result, so each species is projected only once no matter how
            // often the list is enumerated.
            return !especiesAnimaisToList.Any()
				? Enumerable.Empty<EspecieAnimalDto>()
                : especiesAnimaisToList.Select(especie => especie.ProjectedAsDto()).ToList();
        }

        public static EspecieAnimal Morfar(this EspecieAnimalDto dto)
        {
            // The builder sets Id, Versao, Ativo and Descricao, in that order, before Build.
            if (!dto.Is<EspecieAnimalDtoNull>())
                return EspecieAnimal.Criar().ComId(dto.Id).ComVersao(dto.Versao).ComAtivo(dto.Ativo).ComDescricao(dto.Descricao).Build();

            return null;
        }
    }
}
