/*
 * Maps a Grade aggregate to its DTO and back, and hands its Itens to ItemProjection in both
 * directions. A missing grade becomes GradeDtoNull, and an empty grade list becomes an empty
 * List<GradeDtoNull>. Morfar reverses this and turns a GradeDtoNull back into null.
 */
using MelriRa.Application.Main.Dto.Cadastros.Grades;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Grades
{
    public static class GradeProjection
    {
        public static GradeDto ProjectedAsDto(this Grade grade)
        {
            if (grade.IsNotNull())
            {
                // The ProjectedAsDto overload that takes the entity receives this partly filled
                // DTO. Its result is cast back to GradeDto, so the cast throws
                // InvalidCastException if that overload returns anything that is not a GradeDto.
                return (GradeDto)new GradeDto
                {
                    Descricao = grade.Descricao.ToStringEmptyWhenNull(),
                    Itens= grade.Itens.ProjectedAsCollectionDto()
                }.ProjectedAsDto(grade);
            }
            else
                return new GradeDtoNull();
        }

        public static IEnumerable<GradeDto> ProjectedAsCollectionDto(this IEnumerable<Grade> grades)
        {
            var entities = grades.ToListEmptyWhenNull();

            if (entities.Any())
                return entities.Select(item=> item.ProjectedAsDto());
            else
                return new List<GradeDtoNull>();
        }

        public static Grade Morfar(this GradeDto gradeDto)
        {
            if (!gradeDto.Is<GradeDtoNull>())
            {
                // Id, Ativo and Versao are read from the DTO, so the rebuilt Grade keeps its
                // identity and version. Items are rebuilt through ItemProjection.MorfarCollection
                // before the factory builds the aggregate.
                return FluentFactory<GradeFactory>.Init()
                                                      .SetarId(gradeDto.Id)
                                                      .SetarAtivo(gradeDto.Ativo)
                                                      .SetarVersao(gradeDto.Versao)
                                                      .SetarDescricao(gradeDto.Descricao)
                                                      .AdicionarItens(gradeDto.Itens.MorfarCollection())
                                                      .Criar();
            }
            else
                return null;
        }
    }
}
