/*
 * Converts Posologia entities to PosologiaDto, alone or in sequences, and back. A null entity
 * becomes a PosologiaDtoNull, and that null object comes back as null. The reverse path uses the
 * entity's own builder rather than a factory and copies Id, Versao, Ativo and Descricao.
 */
using MelriRa.Application.Main.Dto.Cadastros.Posologia;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Posologias;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class PosologiaProjection
    {
        public static PosologiaDto ProjectedAsDto(this Posologia posologia)
        {
            if (HelperObject.IsNull(posologia))
                return new PosologiaDtoNull();

            var posologiaDto = new PosologiaDto
            {
                Descricao = posologia.Descricao.ToStringEmptyWhenNull()
            };

            // The generic overload adds the shared entity fields; this cast throws
            // InvalidCastException if it returns anything other than a PosologiaDto.
            return (PosologiaDto)posologiaDto.ProjectedAsDto(posologia);
        }
        public static IEnumerable<PosologiaDto> ProjectedAsCollectionDto(this IEnumerable<Posologia> posologias)
        {
            var posologiasList = posologias.ToListEmptyWhenNull();

            if (!posologiasList.Any())
                return Enumerable.Empty<PosologiaDtoNull>();

            return posologiasList.Select(ProjectedAsDto);
        }

        public static Posologia Morfar(this PosologiaDto dto)
        {
            if (dto.Is<PosologiaDtoNull>())
                return null;

            return Posologia.Criar()
                .ComId(dto.Id)
                .ComVersao(dto.Versao)
                .ComAtivo(dto.Ativo)
                .ComDescricao(dto.Descricao)
                .Build();
        }
    }
}
