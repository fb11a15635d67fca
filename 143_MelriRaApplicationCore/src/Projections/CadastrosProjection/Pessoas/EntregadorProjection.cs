/*
 * Maps Entregador between domain and DTO form, although neither direction carries fields. The DTO
 * is empty, and Morfar builds the entity through EntregadorFactory with no setters.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class EntregadorProjection
    {
        public static EntregadorDto ProjectedAsDto(this Entregador entregador)
        {
            if (HelperObject.IsNull(entregador))
                return new EntregadorDtoNull();

            return new EntregadorDto()
            {
            };
        }

        public static Entregador Morfar(this EntregadorDto entregadorDto)
        {
            // Presence is the only information kept across the round trip: EntregadorDtoNull
            // becomes null, and any other DTO becomes a fresh entity.
            if (HelperObject.Is<EntregadorDtoNull>(entregadorDto))
                return null;

            return FluentFactory<EntregadorFactory>
                .Init()
                .Criar();

        }
    }
}
