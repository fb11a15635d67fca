/*
 * Converts iFood order options into PedidoIfoodSubItemDto objects, each carrying its
 * customizations mapped to PedidoIfoodCustomizacaoDto. The collection method sends every element
 * through the single-option overload. That overload in turn calls the customization overload, so
 * one call walks the whole option tree.
 */
using System.Collections.Generic;
using System.Linq;

using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Extensions;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosIfood
{
    public static class PedidoIfoodOpcionalProjection
    {
        public static IEnumerable<PedidoIfoodSubItemDto> ProjectedAsCollectionDto(this IEnumerable<Option> itens)
        {
            // ToList projects every option once, here, rather than again on each later enumeration
            // of the result.
            return HelperIEnumerable.ToListEmptyWhenNull(itens)
                                    .Select(ProjectedAsDto)
                                    .ToList();
        }

        public static PedidoIfoodSubItemDto ProjectedAsDto(this Option ifoodSubitem)
        {
            return new PedidoIfoodSubItemDto()
            {
                Descricao = HelperString.ToStringEmptyWhenNull(ifoodSubitem.name),
                Total = ifoodSubitem.price,
                Preco = ifoodSubitem.unitPrice,
                Quantidade = ifoodSubitem.quantity,
                ItemReferencia = ifoodSubitem.externalCode,
                Customizacoes = ProjectedAsDto(ifoodSubitem.customizations)
            };
        }

        public static IEnumerable<PedidoIfoodCustomizacaoDto> ProjectedAsDto(this IEnumerable<Customizations> customizacoes)
        {
            if (!HelperObject.IsNull(customizacoes))
            {
                // Field-for-field copy; ToList fixes the projected values at this point.
                var customizacoesDto = customizacoes.Select(x => new PedidoIfoodCustomizacaoDto
                {
                    id = x.id,
                    codigoExterno = x.externalCode,
                    nome = x.name,
                    nomeGrupo = x.groupName,
                    tipo = x.type,
                    quantidade = x.quantity,
                    precoUnitario = x.unitPrice,
                    adicao = x.addition,
                    preco = x.price
                }).ToList();

                return customizacoesDto;
            }
            else
            {
                return Enumerable.Empty<PedidoIfoodCustomizacaoDto>();
            }
        }
    }
}
