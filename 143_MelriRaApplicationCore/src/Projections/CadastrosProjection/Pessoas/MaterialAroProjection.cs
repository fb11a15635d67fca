/*
 * Maps MaterialAro entities to MaterialAroDto and back. A null entity becomes a
 * MaterialAroDtoNull, and Morfar turns that DTO back into null.
 */
namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    using Application.Main.Dto.Cadastros.MateriaisAro;
    using Domain.Main.Aggregates.CadastrosAgg.MateriaisAro;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting;
    using System.Collections.Generic;
    using System.Linq;

    public static class MaterialAroProjection
    {
        public static MaterialAroDto ProjectedAsDto(this MaterialAro materialAro)
        {
            if (materialAro.IsNull())
                return new MaterialAroDtoNull();

            var dto = new MaterialAroDto
            {
                Descricao = materialAro.Descricao.ToStringEmptyWhenNull()
            };

            // After Descricao is set (an empty string when null), the DTO and the entity go to the
            // dto.ProjectedAsDto overload. The cast only succeeds if that call returns a
            // MaterialAroDto.
            return (MaterialAroDto)dto.ProjectedAsDto(materialAro);
        }

        public static IEnumerable<MaterialAroDto> ProjectedAsCollectionDto(this IEnumerable<MaterialAro> materiaisAro)
        {
            var materiaisAroEmpty = materiaisAro.ToListEmptyWhenNull();

            // The empty result is typed as MaterialAroDtoNull and is accepted through IEnumerable
            // covariance. Non-empty input is projected lazily.
            if (!materiaisAroEmpty.Any())
                return Enumerable.Empty<MaterialAroDtoNull>();

            return materiaisAroEmpty.Select(ProjectedAsDto);
        }

        public static MaterialAro Morfar(this MaterialAroDto dto)
        {
            if (dto.Is<MaterialAroDtoNull>())
                return null;

            return FluentFactory<MaterialAroFactory>.Init()
                .SetarId(dto.Id)
                .SetarDescricao(dto.Descricao)
                .Criar();
        }
    }
}
