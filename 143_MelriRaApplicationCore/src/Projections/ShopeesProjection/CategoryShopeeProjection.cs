/*
 * Converts Shopee category records between CategoryDto, whose snake_case fields are copied one to
 * one, and the Category domain object, which is built through a Com* chain that also stamps the
 * caller's company reference.
 */
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Domain.Main.Aggregates.ShopeesAgg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.ShopeesProjection
{
    public static class CategoryShopeeProjection
    {
        public static Category Morfar(this CategoryDto dto, string empresaReferencia)
        {
            return
                Category.Criar()
                    .ComEmpresaReferencia(empresaReferencia)
                    .ComCategoryId(dto.category_id)
                    .ComParentCategoryId(dto.parent_category_id)
                    .ComOriginalCategoryName(dto.original_category_name)
                    .ComDisplayCategoryName(dto.display_category_name)
                    .ComHasChildren(dto.has_children);
        }

        /// <summary>
        /// Only the two name fields go through ToStringEmptyWhenNull; the ids and has_children are
        /// copied unchanged.
        /// </summary>
        public static CategoryDto ProjectedAsDto(this Category category)
        {
            return
                new CategoryDto()
                {
                    category_id = category.category_id,
                    parent_category_id = category.parent_category_id,
                    original_category_name = category.original_category_name.ToStringEmptyWhenNull(),
                    display_category_name = category.display_category_name.ToStringEmptyWhenNull(),
                    has_children = category.has_children,
                };
        }

        public static IEnumerable<Category> MorfarCollection(this IEnumerable<CategoryDto> listCategoryDto, string empresaReferencia)
        {
            var dtos = listCategoryDto.ToListEmptyWhenNull();

            if (!dtos.Any()) return Enumerable.Empty<Category>();

            // The emptiness check uses the list, but Select runs over the original
            // listCategoryDto, so that source is enumerated again, lazily, when the result is
            // consumed.
            return listCategoryDto.Select(x => x.Morfar(empresaReferencia));
        }

        public static IEnumerable<CategoryDto> ProjectedAsCollectionDto(this IEnumerable<Category> ListCategory)
        {
            // Only a null input is special-cased; an empty one simply projects to an empty
            // sequence.
            if (!ListCategory.IsNull())
                return
                    ListCategory.Select(ProjectedAsDto);

            return Enumerable.Empty<CategoryDto>();
        }
    }
}
