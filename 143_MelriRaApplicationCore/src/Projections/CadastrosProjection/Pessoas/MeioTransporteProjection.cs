/*
 * Maps MeioTransporte entities to MeioTransporteDto, returning a MeioTransporteDtoNull for a null
 * entity. It rebuilds an entity from a DTO by passing only its Codigo to MeioTransporteFactory.
 */
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.MeiosTransporte;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class MeioTransporteProjection
    {
        public static MeioTransporteDto ProjectedAsDto(this MeioTransporte raca)
        {
            return HelperObject.IsNull(raca) ? (new MeioTransporteDtoNull()) : (new MeioTransporteDto
            {
                Codigo = raca.Codigo,
                Descricao = raca.Descricao
            });
        }

        /// <summary>
        /// The DTO's Descricao is not passed on, so the entity is created from the code alone.
        /// </summary>
        public static MeioTransporte Morfar(this MeioTransporteDto racaDto)
        {
            return FluentFactory<MeioTransporteFactory>
                .Init()
                .Criar(racaDto.Codigo);
        }
    }
}
