/*
 * Converts stock grade entries to and from the mobile DTO shape, one at a time or as sequences.
 * ProjectedAsDto copies the identity, the barcode and the column and line projections, then lets a
 * type-specific block fill the Estoque part, which carries serial numbers only for serial grades.
 * Morfar goes the other way through a fluent factory and reads quantity and serials from the DTO's
 * Estoque. The collection methods apply the single-item methods to every element.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.Grades;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class GradeMobileProjection
    {
        public static GradeMobileDto ProjectedAsDto(this IItemEstoqueGrade grade)
        {
            // A null grade yields an empty DTO rather than null, so the collection method returns
            // one DTO for every element, including null ones.
            if (grade.IsNull())
                return new GradeMobileDto();

            var gradeDto = new GradeMobileDto
            {
                Id = grade.Id.ToStringEmptyWhenDefault(),
                CodigoBarras = grade.CodigoBarras.ToStringEmptyWhenNull(),
                Coluna = grade.Coluna.ProjectedAsDto(),
                Linha = grade.Linha.ProjectedAsDto()
            };

            grade.ToDo<ItemEstoqueGrade>(x =>
            {
                gradeDto.Estoque = new EstoqueMobileDto()
                {
                    _type = typeof(Estoque).Name,
                    Quantidade = x.Quantidade,
                    QuantidadeSaldo = x.QuantidadeSaldo,
                    Id = x.Id.ToStringEmptyWhenDefault()
                };
            });

            // This block runs after the plain one, so when both apply, the serial DTO with its
            // Seriais is what stays in Estoque.
            grade.ToDo<ItemEstoqueGradeSerial>(x =>
            {
                gradeDto.Estoque = new EstoqueSerialMobileDto()
                {
                    _type = typeof(EstoqueSerial).Name,
                    Quantidade = x.Quantidade,
                    QuantidadeSaldo = x.QuantidadeSaldo,
                    Id = x.Id.ToStringEmptyWhenDefault(),
                    Seriais = x.Seriais.ProjectedAsCollectionDto()
                };
            });

            return gradeDto;
        }
        
        public static IEnumerable<GradeMobileDto> ProjectedAsCollectionDto(this IEnumerable<IItemEstoqueGrade> grades)
        {
            var gardesList = grades.ToListEmptyWhenNull();
            if (gardesList.Any())
            {
                var dtos = gardesList.Select(x =>
                {
                    return x.ProjectedAsDto();
                }).ToList();

                return dtos;
            }

            return Enumerable.Empty<GradeMobileDto>();
        }

        public static IItemEstoqueGrade Morfar(this GradeMobileDto gradeDto)
        {
            if (gradeDto.IsNull()) return null;

            // Estoque must be non-null here, and the grade Id comes from Estoque.Id, not from the
            // DTO's own Id. A positive QuantidadeInformada wins over Quantidade: informed 3 with
            // quantity 5 gives 3, and informed 0 gives 5. For a non-serial Estoque, the To cast
            // yields null, so SetarSeriais receives null.
            return FluentFactory<ItemEstoqueGradeFactory>.Init()
                .SetarBarras(gradeDto.CodigoBarras)
                .SetarId(gradeDto.Estoque.Id)
                .SetarColuna(gradeDto.Coluna.Morfar())
                .SetarLinha(gradeDto.Linha.Morfar())
                .SetarQuantidade(gradeDto.Estoque.QuantidadeInformada > 0 ? gradeDto.Estoque.QuantidadeInformada : gradeDto.Estoque.Quantidade)
                .SetarUsaSerial(gradeDto.Estoque.Is<EstoqueSerialMobileDto>())
                .SetarSeriais(gradeDto.Estoque.To<EstoqueSerialMobileDto>()?.Seriais.MorfarCollection())
                .Criar();
        }

        public static IEnumerable<IItemEstoqueGrade> MorfarCollection(this IEnumerable<GradeMobileDto> gradesDto)
        {
            if (gradesDto.ToListEmptyWhenNull().Any())
                return gradesDto.Select(Morfar);

            return Enumerable.Empty<IItemEstoqueGrade>();
        }
    }
}
