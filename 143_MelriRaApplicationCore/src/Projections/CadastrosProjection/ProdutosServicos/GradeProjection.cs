/*
 * Converts stock grade entries to GradeDto objects and rebuilds grade entries from those DTOs.
 * ProjectedAsDto copies the barcode, column and row, then picks an EstoqueDto or an
 * EstoqueSerialDto by the runtime stock type. Morfar reverses this through
 * ItemEstoqueGradeFactory. In both directions a GradeDtoNull marker stands in for a missing grade.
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
    public static class GradeProjection
    {
        public static GradeDto ProjectedAsDto(this IItemEstoqueGrade grade, bool podeAdicionarEstoqueInicial)
        {
            // A null grade yields the GradeDtoNull marker. Morfar later maps that marker back to
            // the default grade without calling the factory.
            if (grade.IsNull()) return new GradeDtoNull();

            var gradeDto = new GradeDto
            {
                CodigoBarras = grade.CodigoBarras.ToStringEmptyWhenNull(),
                Coluna = grade.Coluna.ProjectedAsDto(),
                Linha = grade.Linha.ProjectedAsDto()
            };

            // Estoque is assigned by type, and a plain grade gets an EstoqueDto here. The serial
            // call below runs second, so where both match, its DTO is the one that remains.
            grade.ToDo<ItemEstoqueGrade>(x => gradeDto.Estoque = new EstoqueDto
            {
                Id = x.Id.ToStringEmptyWhenDefault(),
                Quantidade = x.Quantidade,
                QuantidadeReservada = x.QuantidadeReservada,
                QuantidadeSaldo = x.QuantidadeSaldo,
                PodeAdicionarEstoqueInicial = podeAdicionarEstoqueInicial
            });

            // Serial stock also carries the serial numbers and the per-serial items. Only Lista
            // entries that are ItemEstoqueSerial are kept.
            grade.ToDo<ItemEstoqueGradeSerial>(x => gradeDto.Estoque = new EstoqueSerialDto
            {
                Id = x.Id.ToStringEmptyWhenDefault(),
                Quantidade = x.Quantidade,
                QuantidadeReservada = x.QuantidadeReservada,
                QuantidadeSaldo = x.QuantidadeSaldo,
                Seriais = x.Seriais.ProjectedAsCollectionDto(),
                PodeAdicionarEstoqueInicial = podeAdicionarEstoqueInicial,
                Itens = x.Lista.OfType<ItemEstoqueSerial>().ProjectedAsCollectionDto()
            });

            return gradeDto;
        }

        public static IEnumerable<GradeDto> ProjectedAsCollectionDto(this IEnumerable<IItemEstoqueGrade> grades, bool podeAdicionarEstoqueInicial)
        {
            var listaGrades = grades.ToListEmptyWhenNull();

            // The projection is materialised with ToList, so each GradeDto is built once. An empty
            // input returns Enumerable.Empty.
            return listaGrades.Any()
                   ? listaGrades.Select(x => x.ProjectedAsDto(podeAdicionarEstoqueInicial)).ToList()
                   : Enumerable.Empty<GradeDto>();
        }

        public static IItemEstoqueGrade Morfar(this GradeDto gradeDto)
        {
            // Only serial stock carries serials back: for a plain EstoqueDto,
            // To<EstoqueSerialDto>() with ?. passes null to SetarSeriais. UsaSerial is set from
            // the same type test. Reserved and balance quantities are not sent to the factory.
            return !gradeDto.Is<GradeDtoNull>()
                   ? FluentFactory<ItemEstoqueGradeFactory>.Init()
                                                           .SetarBarras(gradeDto.CodigoBarras)
                                                           .SetarColuna(gradeDto.Coluna.Morfar())
                                                           .SetarLinha(gradeDto.Linha.Morfar())
                                                           .SetarId(gradeDto.Estoque.Id)
                                                           .SetarQuantidade(gradeDto.Estoque.Quantidade)
                                                           .SetarUsaSerial(gradeDto.Estoque.Is<EstoqueSerialDto>())
                                                           .SetarSeriais(gradeDto.Estoque.To<EstoqueSerialDto>()?.Seriais.MorfarCollection())
                                                           .Criar()
                   : default(ItemEstoqueGrade);
        }

        public static IEnumerable<IItemEstoqueGrade> MorfarCollection(this IEnumerable<GradeDto> gradesDto)
        {
            var listaGrades = gradesDto.ToListEmptyWhenNull();

            // The Select over gradesDto is left lazy, so Morfar runs again on every enumeration of
            // the result.
            return listaGrades.Any()
                   ? gradesDto.Select(x => x.Morfar())
                   : Enumerable.Empty<IItemEstoqueGrade>();
        }
    }
}
