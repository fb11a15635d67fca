/*
 * Projects iFood benefits into VoucherIfoodDto objects, classifying each by its target flags and
 * listing the sponsors that share its value. An empty input becomes an empty sequence. A non-empty
 * input is projected lazily, so each enumeration of the result repeats the mapping.
 */
using System.Linq;
using System.Collections.Generic;

using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosIfood
{
    public static class PedidoIfoodVoucherProjection
    {
        public static IEnumerable<VoucherIfoodDto> ProjectedAsCollectionDto(this IEnumerable<Benefit> benefits, IEnumerable<Item> itens)
        {
            var benefitsList = HelperIEnumerable.ToListEmptyWhenNull(benefits);

            if (!benefitsList.Any())
            {
                return Enumerable.Empty<VoucherIfoodDto>();
            }
            else
            {
                var vouchers = benefitsList.Select(benefit => ProjectedAsDto(benefit, itens));

                return vouchers;
            }
        }

        public static VoucherIfoodDto ProjectedAsDto(this Benefit benefit, IEnumerable<Item> itens)
        {
            var dto = new VoucherIfoodDto
            {
                Valor = benefit.value,
                TipoVoucher = benefit.IsTargetCart ? TipoVoucherIfood.Carrinho : (benefit.IsTargetItem ? TipoVoucherIfood.Item : (benefit.IsTargetProgressiveDiscountItem ? TipoVoucherIfood.ProgressivoItem : TipoVoucherIfood.DeliveryFee)),
                ItemId = HelperString.ToStringEmptyWhenNull(benefit.targetId),
                Patrocinadores = HelperObject.IsNull(benefit.sponsorshipValues) ? Enumerable.Empty<PatrocinadorVoucherIfoodDto>() : benefit.sponsorshipValues.Select(x => new PatrocinadorVoucherIfoodDto { Valor = x.value, Nome = HelperString.ToStringEmptyWhenNull(x.ObterNome())})
            };
            return dto;
        }
    }
}
