/*
 * Maps kits between entity and DTO form, including their item lists, which are projected and
 * rebuilt through collection helpers. A null Kit yields a KitDtoNull marker, and Morfar returns
 * null for that marker.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Kits
{
    public static class KitProjection
    {
        public static KitDto ProjectedAsDto(this Kit kit)
        {
            // Casting the new KitDto to EntityDto makes overload resolution pick the
            // ProjectedAsDto extension applicable to EntityDto; the outer cast then restores
            // KitDto as the static type.
            return HelperObject.IsNull(kit) ? 
                new KitDtoNull() : 
                ((KitDto)((EntityDto)new KitDto
                {
                    UtilizarPrecoDosItensAoVender = kit.UtilizarPrecoDosItensAoVender,
                    Descricao = kit.Descricao.ToStringEmptyWhenNull(),
                    CodigoInterno = kit.CodigoInterno.ToStringEmptyWhenNull(),
                    Itens = kit.Itens.ProjectedAsCollectionDto(),
                    EnviarParaBalanca = kit.EnviarParaBalanca
                }).ProjectedAsDto(kit));
        }

        public static IEnumerable<KitDto> ProjectedAsCollectionDto(this IEnumerable<Kit> kits)
        {
            List<Kit> _kits = kits.ToListEmptyWhenNull();
            if (_kits.Any())
                return _kits.Select(kit => kit.ProjectedAsDto());

            return new List<KitDtoNull>();
        }

        public static Kit Morfar(this KitDto kitDto)
        {
            if (!HelperObject.Is<KitDtoNull>(kitDto))
            {
                return FluentFactory<KitFactory>
                    .Init()
                    .SetarId(kitDto.Id)
                    .SetarAtivo(kitDto.Ativo)
                    .SetarVersao(kitDto.Versao)
                    .SetarUtilizarPrecoDosItensAoVender(kitDto.UtilizarPrecoDosItensAoVender)
                    .SetarDescricao(kitDto.Descricao)
                    .SetarCodigoInterno(kitDto.CodigoInterno)
                    .SetarEnviarParaBalanca(kitDto.EnviarParaBalanca)
                    .AdicionarItens(kitDto.Itens.MorfarCollection()).Criar();
            }

            return null;
        }
    }
}
