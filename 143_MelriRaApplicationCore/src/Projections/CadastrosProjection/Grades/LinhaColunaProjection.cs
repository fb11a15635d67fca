/*
 * Converts LinhaColuna entities to LinhaColunaDto objects and back, one at a time or as
 * collections. A null entity becomes a LinhaColunaDtoNull, and a LinhaColunaDtoNull becomes a null
 * entity. The collection methods call the single-item methods for each element and return an empty
 * sequence when there are no items.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Grades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Grades
{
    public static class LinhaColunaProjection
    {
        public static LinhaColunaDto ProjectedAsDto(this LinhaColuna linhaColuna)
        {
            // Only Descricao is set here, with null turned into an empty string.
            // EntityProjection.ProjectedAsDto then gets the DTO together with the entity, and its
            // result is cast back to LinhaColunaDto.
            return HelperObject.IsNull(linhaColuna) ?
                new LinhaColunaDtoNull() as LinhaColunaDto :
                EntityProjection.ProjectedAsDto(new LinhaColunaDto()
                {
                    Descricao = linhaColuna.Descricao.ToStringEmptyWhenNull()
                }, linhaColuna) as LinhaColunaDto;
        }

        public static IEnumerable<LinhaColunaDto> ProjectedAsCollectionDto(this IEnumerable<LinhaColuna> linhasColunas)
        {
            var linhasColunasList = linhasColunas.ToListEmptyWhenNull();
            // ToList maps each entity once, here, and not again on every enumeration of the
            // result.
            return linhasColunasList.Any() ?
                linhasColunasList.Select(ProjectedAsDto).ToList() :
                Enumerable.Empty<LinhaColunaDto>();
        }

        public static LinhaColuna Morfar(this LinhaColunaDto linhaColunaDto)
        {
            return linhaColunaDto.Is<LinhaColunaDtoNull>() ?
                null as LinhaColuna :
                FluentFactory<LinhaColunaFactory>.Init()
                    .SetarDescricao(linhaColunaDto.Descricao)
                    .SetarAtivo(linhaColunaDto.Ativo)
                    .SetarId(linhaColunaDto.Id)
                    .SetarVersao(linhaColunaDto.Versao)
                    .Criar();
        }

        public static IEnumerable<LinhaColuna> MorfarCollection(this IEnumerable<LinhaColunaDto> linhasColunas)
        {
            // The emptiness test uses the list from ToListEmptyWhenNull, but the query reads the
            // original sequence and is deferred, so Morfar runs again on each enumeration.
            return linhasColunas.ToListEmptyWhenNull().Any() ?
                from linhaColunaDto in linhasColunas
                select
                    linhaColunaDto.Morfar() :
                Enumerable.Empty<LinhaColuna>();
        }
    }
}
