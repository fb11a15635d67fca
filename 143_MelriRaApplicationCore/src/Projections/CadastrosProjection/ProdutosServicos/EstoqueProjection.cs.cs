/*
 * Converts stock aggregates (Estoque and EstoqueMovimentacao) into DTOs and converts DTOs back
 * into Estoque. The forward projections build a DTO subtype matching the kind of stock (serial,
 * grade or lot), or fall back to a plain EstoqueDto carrying the quantity, and then copy the
 * shared fields onto that result. The reverse direction, Morfar, feeds the DTO's fields into the
 * fluent EstoqueFactory, with ObterTipo mapping the DTO subtype to a TipoEstoque. A null aggregate
 * becomes EstoqueDtoNull, and Morfar turns that marker back into default(Estoque).
 */
#region using

using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.Grades;

#endregion

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class EstoqueProjection
    {
        public static EstoqueDto ProjectedAsDto(this Estoque estoque)
        {
            // Returning the EstoqueDtoNull marker rather than null lets callers use the result
            // directly, and Morfar recognises it later.
            if (HelperObject.IsNull(estoque)) return new EstoqueDtoNull();

            // Stays null unless one of the typed callbacks below assigns it; null here selects the
            // plain EstoqueDto fallback further down.
            EstoqueDto estoqueDto = null;
            HelperObject.ToDo(estoque, (EstoqueSerial x) =>
                {
                    estoqueDto = new EstoqueSerialDto
                    {
                        Seriais = x.Seriais.ProjectedAsCollectionDto(),
                        Itens = ((EstoqueBase)x).Lista.OfType<ItemEstoqueSerial>().ProjectedAsCollectionDto()
                    };
                });

            HelperObject.ToDo(estoque, (EstoqueGrade x) =>
                {
                    estoqueDto = new EstoqueGradeDto
                    {
                        Grades = ((EstoqueBase)x).Lista.OfType<IItemEstoqueGrade>().ProjectedAsCollectionDto(estoque.PodeAdicionarEstoqueInicial),
                        LinhasColunas = ((EstoqueBase)x).LinhasColunas.ProjectedAsCollectionDto()
                    };
                });

            HelperObject.ToDo(estoque, (EstoqueLote x) =>
                {
                    estoqueDto = new EstoqueLoteDto
                    {
                        Lotes = ((EstoqueBase)x).Lista.OfType<IItemEstoqueLote>().ProjectedAsCollectionDto(estoque.PodeAdicionarEstoqueInicial)
                    };
                });

        
            // Quantidade is set only on the plain fallback DTO; the serial, grade and lot DTOs
            // built above do not get it here.
            var estoqueCasted = ((estoqueDto ?? new EstoqueDto
                {
                    Quantidade = estoque.Quantidade
                }));

            // These shared fields are copied onto whichever DTO type was chosen above.
            estoqueCasted.QuantidadeReservada = estoque.QuantidadeReservada;
            estoqueCasted.QuantidadeReservadaProducao = estoque.QuantidadeReservadaProducao;
            estoqueCasted.QuantidadeEmProducao = estoque.QuantidadeEmProducao;
            estoqueCasted.QuantidadeSaldo = estoque.QuantidadeSaldo;
            estoqueCasted.QuantidadeMaxima = estoque.QuantidadeMaxima;
            estoqueCasted.QuantidadeMinima = estoque.QuantidadeMinima;
            estoqueCasted.QuantidadeConsignada = estoque.QuantidadeConsignada;
            estoqueCasted.DataInclusao = estoque.DataInclusao;
            estoqueCasted.Id = estoque.Id.ToString();
            estoqueCasted.PodeAdicionarEstoqueInicial = estoque.PodeAdicionarEstoqueInicial;
            estoqueCasted.PermiteVendaFracionada = estoque.PermiteVendaFracionada;

            return estoqueCasted;
        }

        public static EstoqueDto ProjectedAsDto(this EstoqueMovimentacao estoque)
        {
            if (HelperObject.IsNull(estoque))
                return new EstoqueDtoNull();

            EstoqueDto estoqueDto = null;
            // Inside the callback, the three checks below run in order (serial, grade, lot), and
            // each match overwrites estoqueDto, so the last match wins. For example, a list
            // holding serial items with IsLote true ends up as an EstoqueLoteDto. A flag alone,
            // with no matching items, still selects its subtype with an empty collection.
            HelperObject.ToDo(estoque, (EstoqueBaseMovimentacao x) =>
            {
                var seriais = x.Lista.OfType<ItemEstoqueSerial>();
                if (seriais.Any() || x.IsSerial)
                {
                    estoqueDto = new EstoqueSerialDto
                    {
                        Seriais = seriais.ProjectedAsCollectionDto()
                    };
                }

                var grades = x.Lista.OfType<IItemEstoqueGrade>();
                if (grades.Any() || x.IsGrade)
                {
                    estoqueDto = new EstoqueGradeDto
                    {
                        Grades = grades.ProjectedAsCollectionDto(false)
                    };
                }

                var lotes = x.Lista.OfType<IItemEstoqueLote>();
                if (lotes.Any() || x.IsLote)
                {
                    estoqueDto = new EstoqueLoteDto
                    {
                        Lotes = lotes.ProjectedAsCollectionDto(false)
                    };
                }
            });

            var estoqueCasted = ((estoqueDto ?? new EstoqueDto
            {
                Quantidade = estoque.Quantidade
            }));

            // Only these three fields are copied for a movement; reserved, balance, minimum and
            // maximum quantities keep the DTO defaults. PodeAdicionarEstoqueInicial is forced to
            // false.
            estoqueCasted.Id = estoque.Id.ToString();
            estoqueCasted.PodeAdicionarEstoqueInicial = false;
            estoqueCasted.QuantidadeParaMontarComposicao = estoque.QuantidadeParaMontarComposicao;

            return estoqueCasted;
        }

        /// <summary>
        /// A positive quantidadeInformada overrides the DTO quantity. For example, 5 against a DTO
        /// quantity of 3 gives 5, while 0 or a negative value keeps 3. Each of lots, grades and
        /// serials is passed only when the DTO is that subtype and is null otherwise. An
        /// EstoqueDtoNull yields default(Estoque) without touching the factory.
        /// </summary>
        public static Estoque Morfar(this EstoqueDto estoqueDto, decimal quantidadeInformada = 0)
        {
            return estoqueDto.Is<EstoqueDtoNull>() ? default(Estoque) : ((((FluentFactory<EstoqueFactory>.Init()
                .SetarId(estoqueDto.Id))
                .SetarQuantidade((quantidadeInformada > 0 ? 
                                    quantidadeInformada : estoqueDto.Quantidade)))
                .SetarLotes(((estoqueDto is EstoqueLoteDto) ?
                                    ((EstoqueLoteDto)estoqueDto).Lotes.MorfarCollection() : (IEnumerable<IItemEstoqueLote>) null)))
                .SetarGrades(((estoqueDto is EstoqueGradeDto) ? 
                                    ((EstoqueGradeDto)estoqueDto).Grades.MorfarCollection() : (IEnumerable<IItemEstoqueGrade>) null)))
                .SetarSeriais(((estoqueDto is EstoqueSerialDto) ?
                                    ((EstoqueSerialDto)estoqueDto).Seriais.MorfarCollection() : 
                                    (IEnumerable<ItemEstoqueSerial>) null))
                .SetarQuantidadeMaxima(estoqueDto.QuantidadeMaxima)
                .SetarQuantidadeMinima(estoqueDto.QuantidadeMinima)
                .SetarTipo(estoqueDto.ObterTipo())
                .SetarPermiteVendaFracionada(estoqueDto.PermiteVendaFracionada)
                .SetarQuantidadeParaMontarComposicao(estoqueDto.QuantidadeParaMontarComposicao)
                .Criar();
        }

        /// <summary>
        /// Checked in the order serial, grade, lot; a plain EstoqueDto, or any other subtype, maps
        /// to TipoEstoque.Simples.
        /// </summary>
        private static TipoEstoque ObterTipo(this EstoqueDto estoqueDto)
        {
            if (estoqueDto.Is<EstoqueSerialDto>())
                return TipoEstoque.Serial;

            if (estoqueDto.Is<EstoqueGradeDto>())
                return TipoEstoque.Grade;

            return estoqueDto.Is<EstoqueLoteDto>() ?
                TipoEstoque.Lote : TipoEstoque.Simples;
        }

        /// <summary>
        /// When Is reports the sequence as IEnumerable&lt;EstoqueDtoNull&gt;, the result is
        /// default, which is null. Otherwise the sequence is mapped lazily through Morfar with the
        /// default quantidadeInformada of 0, so each DTO keeps its own quantity.
        /// </summary>
        public static IEnumerable<Estoque> MorfarCollection(this IEnumerable<EstoqueDto> estoques)
        {
            return !estoques.Is<IEnumerable<EstoqueDtoNull>>() 
                    ? estoques.Select(a => a.Morfar()) : default(IEnumerable<Estoque>);
        }
    }
}
