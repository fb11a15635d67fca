/*
 * Converts between Shopee category DTOs and the Shopee API Category objects as extension methods,
 * in both directions and for single items or sequences. Single items are mapped field by field,
 * and the collection methods reuse those single-item mappings through a deferred Select.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Categorias;

namespace Otus.Infraestrutura.Services
{
    public static class CategoryShopeeService
    {
        /// <summary>
        /// Copies each DTO field into the builder chain as it stands, so null names stay null here.
        /// </summary>
        public static Category Morfar(this CategoryDto dto)
        {
            return Category.Criar()
                .ComCategoryId(dto.category_id)
                .ComParentCategoryId(dto.parent_category_id)
                .ComOriginalCategoryName(dto.original_category_name)
                .ComDisplayCategoryName(dto.display_category_name)
                .ComHasChildren(dto.has_children);
        }

        /// <summary>
        /// Copies ids and has_children unchanged, but passes both names through
        /// HelperString.ToStringEmptyWhenNull, so the DTO never carries null names.
        /// </summary>
        public static CategoryDto ProjectedAsDto(this Category category)
        {
            return new CategoryDto()
            {
                category_id = category.category_id,
                parent_category_id = category.parent_category_id,
                original_category_name = HelperString.ToStringEmptyWhenNull(category.original_category_name),
                display_category_name = HelperString.ToStringEmptyWhenNull(category.display_category_name),
                has_children = category.has_children,
            };
        }

        public static IEnumerable<Category> MorfarCollection(this IEnumerable<CategoryDto> listCategoryDto)
        {
            // The helper only decides between the mapped sequence and an empty one; the result is
            // lazy, so Morfar runs for each item only when the caller enumerates it.
            if (HelperIEnumerable.ToListEmptyWhenNull(listCategoryDto).Any())
                return listCategoryDto.Select(Morfar);

            return Enumerable.Empty<Category>();
        }

        public static IEnumerable<CategoryDto> ProjectedAsCollectionDto(this IEnumerable<Category> ListCategory)
        {
            // A null input yields an empty sequence instead of a null; otherwise each Category is
            // projected lazily when enumerated.
            if (!HelperObject.IsNull(ListCategory))
                return ListCategory.Select(ProjectedAsDto);

            return Enumerable.Empty<CategoryDto>();
        }
    }
}
