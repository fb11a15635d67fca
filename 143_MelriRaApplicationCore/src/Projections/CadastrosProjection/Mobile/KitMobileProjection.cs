/*
 * Builds mobile DTOs for kits: the kit's items are projected first with the kit's item-price flag,
 * their totals are summed into the kit total, and the DTO is passed with the kit through
 * EntityProjection.ProjectedAsDto and cast back.
 */
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    public static class KitMobileProjection
    {
        public static KitMobileDto ProjectedAsMobileDto(this Kit kit)
        {
            if (HelperObject.IsNull(kit))
                return new KitMobileDto();

            var itens = kit.Itens.ProjectedAsCollectionMobileDto(kit.UtilizarPrecoDosItensAoVender);

            return (KitMobileDto)EntityProjection.ProjectedAsDto(new KitMobileDto()
            {
                Descricao = kit.Descricao.ToStringEmptyWhenNull(),
                UtilizarPrecoDosItensAoVender = kit.UtilizarPrecoDosItensAoVender,
                Total = itens.Sum(x => x.Total),
                Itens = itens
            }, kit);

        }

        public static IEnumerable<KitMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<Kit> kits)
        {
            var kitsEncontrados = kits.ToListEmptyWhenNull();

            if (!kitsEncontrados.Any())
                return Enumerable.Empty<KitMobileDto>();

            // Unlike the other projections here, the result is materialized with ToList, so each
            // kit is projected once however often it is enumerated.
            return kitsEncontrados.Select(ProjectedAsMobileDto).ToList();
        }
    }

}
