/*
 * Maps MotivoViagem entities to MotivoViagemDto, returning a MotivoViagemDtoNull for a null
 * entity. It rebuilds an entity from a DTO by passing only its Codigo to a factory.
 */
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.Motivos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class MotivoViagemProjection
    {
        public static MotivoViagemDto ProjectedAsDto(this MotivoViagem motivo)
        {
            return HelperObject.IsNull(motivo) ? (new MotivoViagemDtoNull()) : (new MotivoViagemDto
            {
                Codigo = motivo.Codigo,
                Descricao = motivo.Descricao
            });
        }

        public static MotivoViagem Morfar(this MotivoViagemDto motivoDto)
        {
            // The factory here is MotivoFactory, and it receives only Codigo; the DTO's Descricao
            // is dropped.
            return FluentFactory<MotivoFactory>
                .Init()
                .Criar(motivoDto.Codigo);
        }
    }
}
