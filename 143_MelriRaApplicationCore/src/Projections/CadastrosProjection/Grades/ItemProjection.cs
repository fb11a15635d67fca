/*
 * Converts Item entities to ItemDto and back. Each Item carries a Coluna and a Linha, and each of
 * those is projected and rebuilt by its own extension method. A missing value maps to ItemDtoNull
 * on the way out and to null on the way back, and an empty list maps to an empty
 * List<ItemDtoNull>.
 */
using MelriRa.Application.Main.Dto.Cadastros.Grades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Grades
{
    public static class ItemProjection
    {
        public static ItemDto ProjectedAsDto(this Item item)
        {
            if (item.IsNotNull())
            {
                return new ItemDto
                {
                    Coluna = item.Coluna.ProjectedAsDto(),
                    Linha = item.Linha.ProjectedAsDto()

                };
            }
            else
                return new ItemDtoNull();
        }

        public static IEnumerable<ItemDto> ProjectedAsCollectionDto(this IEnumerable<Item> itens)
        {
            var itensList = itens.ToListEmptyWhenNull();

            if (itensList.Any())
                return itensList.Select(x=>x.ProjectedAsDto());
            else
                return new List<ItemDtoNull>();
        }

        /// <summary>
        /// Select is deferred, so Morfar and the factory run only when the result is enumerated,
        /// and they run again on each enumeration. A sequence matching
        /// IEnumerable&lt;ItemDtoNull&gt;, such as the empty List&lt;ItemDtoNull&gt; from
        /// ProjectedAsCollectionDto, yields null instead of an empty sequence.
        /// </summary>
        public static IEnumerable<Item> MorfarCollection(this IEnumerable<ItemDto> itens)
        {
            if (!itens.Is<IEnumerable<ItemDtoNull>>())
            {
                return itens.Select(x=>x.Morfar());
            }
            else
                return null;
        }

        public static Item Morfar(this ItemDto itemDto)
        {
            if (!itemDto.Is<ItemDtoNull>())
            {
                return FluentFactory<ItemFactory>.Init()
                                                  .SetarColuna(itemDto.Coluna.Morfar())
                                                  .SetarLinha(itemDto.Linha.Morfar())
                                                  .Criar();
            }
            else
                return null;
        }
    }
}
