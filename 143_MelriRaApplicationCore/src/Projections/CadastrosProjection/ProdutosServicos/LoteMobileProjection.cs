/*
 * Converts stock-lot data between the mobile DTO and the domain model, in both directions. Morfar
 * feeds a LoteMobileDto through ItemEstoqueLoteFactory and reads serial and grade details only
 * when the nested Estoque DTO is of the matching subtype. ProjectedAsDto flattens a lote back into
 * a DTO whose Estoque subtype follows the lote's runtime type. The collection helpers wrap the
 * single-item methods and turn null or empty input into an empty sequence.
 */
namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    using System.Collections.Generic;
    using System.Linq;

    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public static class LoteMobileProjection
    {
        #region Morfar / Montar a entidade

        /// <summary>
        /// A null DTO returns null. The factory's id is taken from the nested Estoque, not from the
        /// lote DTO itself.
        /// </summary>
        public static IItemEstoqueLote Morfar(this LoteMobileDto loteDto)
        {
            if (HelperObject.IsNull(loteDto))
                return null;

            var factory = ItemEstoqueLoteFactory.Init()
                                        .SetarId(loteDto.Estoque.Id);

            // When To yields null because the Estoque is not serial, the null-conditional passes
            // null to SetarSeriais instead of dereferencing it.
            var itemEstoqueSerial = HelperObject.To<EstoqueSerialMobileDto>(loteDto.Estoque);
            factory.SetarSeriais(itemEstoqueSerial?.Seriais.MorfarCollection());

            // An informed quantity above zero wins over the stored one. Informed 3 with Quantidade
            // 10 gives 3, while informed 0 or a negative value with Quantidade 10 gives 10.
            // UsaSerial is true only for a serial Estoque DTO.
            factory.SetarQuantidade(loteDto.Estoque.QuantidadeInformada > 0 ? loteDto.Estoque.QuantidadeInformada : loteDto.Estoque.Quantidade)
                    .SetarUsaSerial(loteDto.Estoque.Is<EstoqueSerialMobileDto>())
                    .SetarNumero(loteDto.Numero)
                    .SetarDataFabricacao(loteDto.DataFabricacao.TryToDateTime())
                    .SetarDataValidade(loteDto.DataValidade.TryToDateTime());

            // Grades are read the same way as serials, so for a non-grade Estoque the
            // null-conditional hands null to AdicionarGrade.
            var itemEstoqueGrade = HelperObject.To<EstoqueGradeMobileDto>(loteDto.Estoque);
            return factory.AdicionarGrade(itemEstoqueGrade?.Grades.MorfarCollection().ToArray())
                           .Criar();

        }

        /// <summary>
        /// Null or empty input gives an empty sequence. Otherwise Select is lazy, so each Morfar
        /// runs only when the result is enumerated.
        /// </summary>
        public static IEnumerable<IItemEstoqueLote> MorfarCollection(this IEnumerable<LoteMobileDto> lotesDto)
        {
            var loteDtos = lotesDto.ToListEmptyWhenNull();
            return loteDtos.Any()
                        ? lotesDto.Select(Morfar)
                        : Enumerable.Empty<IItemEstoqueLote>();
        }

        #endregion

        #region ProjectedAsDto / Montar o Dto

        /// <summary>
        /// A null lote yields a blank DTO rather than null, unlike Morfar. Both dates are formatted
        /// as day/month/four-digit year.
        /// </summary>
        public static LoteMobileDto ProjectedAsDto(this IItemEstoqueLote lote)
        {
            if (HelperObject.IsNull(lote))
                return new LoteMobileDto();

            var loteDto = new LoteMobileDto
            {
                Id = lote.Id.ToStringEmptyWhenDefault(),
                Numero = lote.Numero.ToStringEmptyWhenNull(),
                DataFabricacao = lote.DataFabricacao.ToString("dd/MM/yyyy"),
                DataValidade = lote.DataValidade.ToString("dd/MM/yyyy"),
                Bloqueado = lote.Bloqueado,
            };

            lote.ToDo((ItemEstoqueLote x) =>
            {
                loteDto.Estoque = new EstoqueMobileDto()
                {
                    _type = typeof(Estoque).Name,
                    Quantidade = x.Quantidade,
                    QuantidadeSaldo = x.QuantidadeSaldo,
                    Id = x.Id.ToStringEmptyWhenDefault()
                };
            });

            lote.ToDo((ItemEstoqueLoteGrade x) =>
            {
                loteDto.Estoque = new EstoqueGradeMobileDto()
                {
                    _type = typeof(EstoqueGrade).Name,
                    Quantidade = x.Quantidade,
                    QuantidadeSaldo = x.QuantidadeSaldo,
                    Id = x.Id.ToStringEmptyWhenDefault(),
                    Grades = x.Lista.OfType<IItemEstoqueGrade>().ProjectedAsCollectionDto()
                };
            });

            lote.ToDo((ItemEstoqueLoteSerial x) =>
            {
                loteDto.Estoque = new EstoqueSerialMobileDto()
                {
                    _type = typeof(EstoqueSerial).Name,
                    Quantidade = x.Quantidade,
                    QuantidadeSaldo = x.QuantidadeSaldo,
                    Id = x.Id.ToStringEmptyWhenDefault(),
                    Seriais = x.Seriais.ProjectedAsCollectionDto()
                };
            });

            return loteDto;
        }

        /// <summary>
        /// Unlike MorfarCollection, the result is materialized with ToList, so every lote is
        /// projected immediately.
        /// </summary>
        public static IEnumerable<LoteMobileDto> ProjectedAsCollectionDto(this IEnumerable<IItemEstoqueLote> lotes)
        {
            var listLotes = lotes.ToListEmptyWhenNull();
            return listLotes.Any()
                        ? listLotes.Select(ProjectedAsDto).ToList()
                        : Enumerable.Empty<LoteMobileDto>();
        }

        #endregion
    }
}
