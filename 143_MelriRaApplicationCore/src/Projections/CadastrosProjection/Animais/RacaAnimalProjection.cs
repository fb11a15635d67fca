/*
 * Maps the RacaAnimal entity to RacaAnimalDto and back, using RacaAnimalDtoNull as the null
 * object. A missing entity projects to RacaAnimalDtoNull, and Morfar turns that subtype back into
 * null. The projection sets Id and Descricao, then passes the DTO with the entity to
 * EntityProjection.ProjectedAsDto.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RacasAnimais;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Animais
{
    public static class RacaAnimalProjection
    {
        public static RacaAnimalDto ProjectedAsDto(this RacaAnimal racaAnimal)
        {
            if (racaAnimal.IsNull())
                return new RacaAnimalDtoNull();

            var result = new RacaAnimalDto
            {
                Id = racaAnimal.Id.ToStringOrEmpty(),
                Descricao = racaAnimal.Descricao.ToStringEmptyWhenNull()
            };

            return (RacaAnimalDto)EntityProjection.ProjectedAsDto(result, racaAnimal);
        }

        public static IEnumerable<RacaAnimalDto> ProjectedAsCollectionDto(this IEnumerable<RacaAnimal> racasAnimais)
        {
            List<RacaAnimal> racasAnimaisToList = racasAnimais.ToListEmptyWhenNull();

            // ToList materializes the list, so each breed is projected only once even if the list
            // is enumerated several times.
            return !racasAnimaisToList.Any()
				? Enumerable.Empty<RacaAnimalDto>()
                : racasAnimaisToList.Select(raca => raca.ProjectedAsDto()).ToList();
        }

        public static RacaAnimal Morfar(this RacaAnimalDto dto)
        {
            // Id, Versao, Ativo and Descricao all come from the DTO, and Build creates the entity.
            if (!dto.Is<RacaAnimalDtoNull>())
                return RacaAnimal.Criar().ComId(dto.Id).ComVersao(dto.Versao).ComAtivo(dto.Ativo).ComDescricao(dto.Descricao).Build();

            return null;
        }
    }
}
