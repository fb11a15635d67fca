/*
 * Converts animal-movement entities to MovimentacaoAnimalDto and back, either one item or a whole
 * sequence at a time. A missing entity projects to a MovimentacaoAnimalDtoNull, and that
 * null-object DTO turns back into a null entity, so the two directions mirror each other. Custom
 * fields travel through the Personalizado projections in both directions.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.TiposPersonalizado;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static class AnimalMovimentacaoProjection
    {
        /// <summary>
        /// Copies the three text fields with null replaced by empty text, and projects the custom
        /// fields through their own ProjectedAsDto.
        /// </summary>
        public static MovimentacaoAnimalDto ProjectedAsDto(this AnimalMovimentacao animalMovimentacao)
        {
            if (!animalMovimentacao.IsNull())
            {
                return new MovimentacaoAnimalDto
                {
                    Atendimento = animalMovimentacao.Atendimento.ToStringEmptyWhenNull(),
                    AnimalReferencia = animalMovimentacao.AnimalReferencia.ToStringEmptyWhenNull(),
                    AnimalNome = animalMovimentacao.AnimalNome.ToStringEmptyWhenNull(),
                    Personalizado = animalMovimentacao.CamposPersonalizados.ProjectedAsDto()
                };
            }

            return new MovimentacaoAnimalDtoNull();
        }

        public static IEnumerable<MovimentacaoAnimalDto> ProjectedAsCollectionDto(this IEnumerable<AnimalMovimentacao> objetosMovimentacao)
        {
            var animaisMovimentacao = objetosMovimentacao.ToListEmptyWhenNull();

            if (!animaisMovimentacao.Any())
            {
                // An empty list typed as the DTO sequence; its MovimentacaoAnimalDtoNull element
                // type adds no items.
                IEnumerable<MovimentacaoAnimalDto> animaisMovimentacoesDto = new List<MovimentacaoAnimalDtoNull>();
                return animaisMovimentacoesDto;
            }

            // Select is lazy, so each item is projected only when the caller enumerates the
            // result, and again on every later enumeration.
            return animaisMovimentacao.Select(ProjectedAsDto);

        }

        public static AnimalMovimentacao Morfar(this MovimentacaoAnimalDto dto)
        {
            if (!dto.Is<MovimentacaoAnimalDtoNull>())
            {
                // Custom fields are converted from dto.Personalizado.Campos before Criar builds
                // the entity.
                return FluentFactory<AnimalMovimentacaoFactory>.Init()
                    .SetarAtendimento(dto.Atendimento)
                    .SetarAnimalReferencia(dto.AnimalReferencia)
                    .SetarAnimalNome(dto.AnimalNome)
                    .SetarCamposPersonalizados(dto.Personalizado.Campos.MorfarCollection())
                    .Criar();
            }

            return null;
        }

        public static IEnumerable<AnimalMovimentacao> MorfarCollection(this IEnumerable<MovimentacaoAnimalDto> dtos)
        {
            var animaisMovimentacoesDtos = dtos.ToListEmptyWhenNull();
            if (!animaisMovimentacoesDtos.Any())
            {
                // Empty input yields null here, not an empty sequence as in
                // ProjectedAsCollectionDto, so callers must test for null before enumerating.
                return null;
            }
            return animaisMovimentacoesDtos.Select(Morfar);
        }
    }
}
