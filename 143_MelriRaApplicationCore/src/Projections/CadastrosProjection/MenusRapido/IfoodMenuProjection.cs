/*
 * Maps a quick menu's iFood settings to and from IfoodMenuRapidoDto, with the price table
 * projected by its own extension. The caller's usaIfood flag decides whether a missing entity
 * becomes an empty DTO or the IfoodMenuRapidoDtoNull sentinel. Morfar turns that sentinel back
 * into null.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.MenusRapido
{
    public static class IfoodMenuProjection
    {
        public static IfoodMenuRapidoDto ProjectedAsDto(this IfoodMenuRapido ifood, bool usaIfood)
        {
            if (ifood is null)
            {
                // With usaIfood set, absence still yields a real DTO with default values, which
                // Morfar would turn into an entity; without it, the sentinel makes Morfar return
                // null.
                return usaIfood ? new IfoodMenuRapidoDto() : new IfoodMenuRapidoDtoNull();
            }

            return new IfoodMenuRapidoDto()
            {
                ConsumoInterno = ifood.ConsumoInterno,
                Delivery = ifood.Delivery,
                Retirada = ifood.Retirada,
                TabelaPreco = ifood.ObterTabelaPreco().ProjectedAsDto()
            };
        }

        public static IfoodMenuRapido Morfar(this IfoodMenuRapidoDto dto)
        {
            return dto.Is<IfoodMenuRapidoDtoNull>()
                ? null
                : IfoodMenuRapido.Criar()
                .ComConsumoInterno(dto.ConsumoInterno)
                .ComDelivery(dto.Delivery)
                .ComRetirada(dto.Retirada)
                .ComTabelaPrecoReferencia(dto.TabelaPreco.Id.TryParseReferencia());
        }
    }
}
