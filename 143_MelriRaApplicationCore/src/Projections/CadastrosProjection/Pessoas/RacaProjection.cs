/*
 * Maps Raca entities to RacaDto, returning a RacaDtoNull for a null entity. It recreates an entity
 * from a DTO by passing only its Codigo to RacaFactory.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Racas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class RacaProjection
    {
        public static RacaDto ProjectedAsDto(this Raca raca)
        {
            return HelperObject.IsNull(raca) ? (new RacaDtoNull()) : (new RacaDto
            {
                Codigo = raca.Codigo,
                Descricao = raca.Descricao
            });
        }

        /// <summary>
        /// Only Codigo reaches the factory; the DTO's Descricao is ignored.
        /// </summary>
        public static Raca Morfar(this RacaDto racaDto)
        {
            return FluentFactory<RacaFactory>
                .Init()
                .Criar(racaDto.Codigo);
        }
    }
}
