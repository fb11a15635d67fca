/*
 * Maps Transportadora to TransportadoraDto and back without copying any fields. The only thing
 * carried across is whether a value is present: null becomes TransportadoraDtoNull, and a
 * TransportadoraDtoNull becomes null again.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class TransportadoraProjection
    {
        public static TransportadoraDto ProjectedAsDto(this Transportadora transportadora)
        {
            if (HelperObject.IsNull(transportadora))
                return new TransportadoraDtoNull();

            var transportadoraDto = new TransportadoraDto();

            return transportadoraDto;
        }

        public static Transportadora Morfar(this TransportadoraDto transportadoraDto)
        {
            if (HelperObject.Is<TransportadoraDtoNull>(transportadoraDto))
                return null;

            // No setter is called before Criar, so the entity holds whatever TransportadoraFactory
            // produces by default.
            var transportadora = FluentFactory<TransportadoraFactory>.Init().Criar();

            return transportadora;
        }
    }
}
