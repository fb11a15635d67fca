/*
 * Converts TipoAdministracao entities to DTOs, singly or in sequences, and converts DTOs back to
 * entities through TipoAdministracaoFactory. A null entity maps to TipoAdministracaoDtoNull, and
 * that null object maps back to null.
 */
using MelriRa.Application.Main.Dto.Cadastros.TipoAdministracao;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposAdministracao;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class TipoAdministracaoProjection
    {
        /// <summary>
        /// The parameter is named posologia but holds a TipoAdministracao.
        /// </summary>
        public static TipoAdministracaoDto ProjectedAsDto(this TipoAdministracao posologia)
        {
            if (HelperObject.IsNull(posologia))
                return new TipoAdministracaoDtoNull();

            var tipoAdministracaoDto = new TipoAdministracaoDto
            {
                Descricao = posologia.Descricao.ToStringEmptyWhenNull(),
            };

            // This cast throws InvalidCastException if the generic overload returns anything other
            // than a TipoAdministracaoDto.
            return (TipoAdministracaoDto)tipoAdministracaoDto.ProjectedAsDto(posologia);
        }
        public static IEnumerable<TipoAdministracaoDto> ProjectedAsCollectionDto(this IEnumerable<TipoAdministracao> tiposAdministracao)
        {
            var tiposAdministracaoList = tiposAdministracao.ToListEmptyWhenNull();

            if (!tiposAdministracaoList.Any())
                return Enumerable.Empty<TipoAdministracaoDtoNull>();

            // Select is deferred, so each enumeration of the result projects again.
            return tiposAdministracaoList.Select(ProjectedAsDto);
        }

        public static TipoAdministracao Morfar(this TipoAdministracaoDto dto)
        {
            if (dto.Is<TipoAdministracaoDtoNull>())
                return null;

            // Only Id and Descricao are carried back; unlike the FormatoAro mapping, Versao and
            // Ativo are not set.
            return FluentFactory<TipoAdministracaoFactory>
                .Init()
                .SetarId(dto.Id)
                .SetarDescricao(dto.Descricao)
                .Criar();
        }
    }
}
