/*
 * Converts stock and stock-movement domain objects into mobile DTOs and back. Both projections
 * pick a DTO subclass (serial, grade or lot) according to what the source holds, fall back to the
 * plain EstoqueMobileDto, and only then fill the common fields so they land on whichever instance
 * was chosen. Morfar goes the other way through EstoqueFactory, using the DTO's runtime subtype,
 * via ObterTipo, to choose the stock type and which item collection to pass.
 */
namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using System.Linq;

    public static class EstoqueMobileProjection
    {
        public static EstoqueMobileDto ProjectedAsMobileDto(this Estoque estoque)
        {
            EstoqueMobileDto estoqueDto = new EstoqueMobileDto();

            estoque.ToDo<EstoqueSerial>(
                x => estoqueDto = new EstoqueSerialMobileDto
                {
                    Seriais = x.Seriais.ProjectedAsCollectionDto()
                });

            estoque.ToDo<EstoqueGrade>(
                x => estoqueDto = new EstoqueGradeMobileDto
                {
                    Grades = x.Lista.OfType<IItemEstoqueGrade>().ProjectedAsCollectionDto()
                });

            estoque.ToDo<EstoqueLote>(
                x => estoqueDto = new EstoqueLoteMobileDto
                {
                    Lotes = x.Lista.OfType<IItemEstoqueLote>().ProjectedAsCollectionDto()
                });

            // Common fields are set after the subtype choice because the lambdas above replace the
            // instance, and values set earlier would be lost. _type carries the runtime class name
            // of the domain object, not of the DTO.
            estoqueDto._type = estoque.GetType().Name;
            estoqueDto.Id = estoque.Id.ToStringEmptyWhenDefault();
            estoqueDto.QuantidadeSaldo = estoque.QuantidadeSaldo;
            estoqueDto.Quantidade = estoque.Quantidade;
            estoqueDto.PermiteVendaFracionada = estoque.PermiteVendaFracionada;
            return estoqueDto;
        }

        public static EstoqueMobileDto ProjectedAsMobileDto(this EstoqueMovimentacao estoqueMovimentacao)
        {
            // A null movement yields an empty plain DTO rather than null.
            if (estoqueMovimentacao.IsNull())
            {
                return new EstoqueMobileDto();
            }

            // Stays null unless one of the three checks below assigns it, which is what the
            // fallback after the lambda detects.
            EstoqueMobileDto estoqueDto = null;

            estoqueMovimentacao.ToDo<EstoqueBaseMovimentacao>(
                x =>
                {
                    var seriais = x.Lista.OfType<ItemEstoqueSerial>();
                    // A kind is chosen either when the list holds items of it or when the
                    // movement's flag marks it, so an empty list still gives a typed DTO with an
                    // empty collection.
                    if (seriais.Any() || x.IsSerial)
                    {
                        estoqueDto =
                            new EstoqueSerialMobileDto
                            {
                                Seriais = seriais.ProjectedAsCollectionDto()
                            };
                    }

                    var grades = x.Lista.OfType<IItemEstoqueGrade>();
                    if (grades.Any() || x.IsGrade)
                    {
                        estoqueDto =
                            new EstoqueGradeMobileDto
                            {
                                Grades = grades.ProjectedAsCollectionDto()
                            };
                    }

                    // Checked last, so it overrides earlier matches: a list holding both grade and
                    // lot items ends up as EstoqueLoteMobileDto.
                    var lotes = x.Lista.OfType<IItemEstoqueLote>();
                    if (lotes.Any() || x.IsLote)
                    {
                        estoqueDto =
                            new EstoqueLoteMobileDto
                            {
                                Lotes = lotes.ProjectedAsCollectionDto()
                            };
                    }
                });

            // Reached when no kind matched or when the lambda never assigned a DTO; Quantidade is
            // assigned again below in every case anyway.
            estoqueDto = estoqueDto ?? new EstoqueMobileDto
            {
                Quantidade = estoqueMovimentacao.Quantidade
            };

            estoqueDto._type = estoqueMovimentacao.GetType().Name;
            estoqueDto.Id = estoqueMovimentacao.Id.ToStringEmptyWhenDefault();
            estoqueDto.Quantidade = estoqueMovimentacao.Quantidade;
            return estoqueDto;
        }

        public static Estoque Morfar(this EstoqueMobileDto dto)
        {
            var estoque = dto.IsNull() ? null : FluentFactory<EstoqueFactory>.Init()
                .SetarId(dto.Id)
                .SetarQuantidade(dto.QuantidadeInformada > 0 ? dto.QuantidadeInformada : dto.Quantidade)
                .SetarLotes(dto is EstoqueLoteMobileDto ? ((EstoqueLoteMobileDto)dto).Lotes.MorfarCollection() : null)
                .SetarGrades(dto is EstoqueGradeMobileDto ? ((EstoqueGradeMobileDto)dto).Grades.MorfarCollection() : null)
                .SetarSeriais(dto is EstoqueSerialMobileDto ? ((EstoqueSerialMobileDto)dto).Seriais.MorfarCollection() : null)
                .SetarTipo(dto.ObterTipo())
                .SetarPermiteVendaFracionada(dto.PermiteVendaFracionada)
                .Criar();
            return estoque;
        }

        private static TipoEstoque ObterTipo(this EstoqueMobileDto estoqueDto)
        {
            // Tests subtypes in the order serial, grade, lot; a DTO of none of them maps to
            // TipoEstoque.Quantidade.
            return
                estoqueDto.Is<EstoqueSerialMobileDto>()
                    ? TipoEstoque.Serial
                    : estoqueDto.Is<EstoqueGradeMobileDto>()
                        ? TipoEstoque.Grade
                        : estoqueDto.Is<EstoqueLoteMobileDto>()
                            ? TipoEstoque.Lote
                            : TipoEstoque.Quantidade;
        }
    }
}
