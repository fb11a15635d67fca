/*
 * Converts Localizacao entities to LocalizacaoDto and back. A missing entity becomes a
 * LocalizacaoDtoNull instance rather than null. Morfar turns that null object back into null, so
 * an absent value survives a round trip. ProjectedAsDto sets Descricao itself, then passes the DTO
 * and the entity to EntityProjection.ProjectedAsDto and casts what comes back.
 */
using System.Collections.Generic;
using System.Linq;

using MelriRa.Infrastructure.Crosscutting.Helper;

using MelriRa.Application.Main.Dto.Cadastros.Localizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Localizacoes;

namespace MelriRa.Application.Core.Projections.CadastrosProjection
{
    public static class LocalizacaoProjection
    {
        /// <summary>
        /// Descricao is set to an empty string when the entity's value is missing, before the
        /// shared entity projection runs on the same new DTO.
        /// </summary>
        public static LocalizacaoDto ProjectedAsDto(this Localizacao localizacao)
        {
            return (localizacao.IsNull() ? new LocalizacaoDtoNull()
                                         : (LocalizacaoDto)EntityProjection.ProjectedAsDto(new LocalizacaoDto
                                                                                           {
                                                                                               Descricao = localizacao.Descricao.ToStringEmptyWhenNull()
                                                                                           },
                                                                                           localizacao));
        }

        /// <summary>
        /// A null or empty source gives an empty sequence, typed as LocalizacaoDtoNull and accepted
        /// through covariance. Otherwise the result is a deferred Select, so entities are projected
        /// again each time it is enumerated.
        /// </summary>
        public static IEnumerable<LocalizacaoDto> ProjectedAsCollectionDto(this IEnumerable<Localizacao> localizacoes)
        {
            var localizacoesList = localizacoes.ToListEmptyWhenNull();
            return (localizacoesList.Any() ? localizacoesList.Select(ProjectedAsDto) : Enumerable.Empty<LocalizacaoDtoNull>());
        }

        /// <summary>
        /// A LocalizacaoDtoNull maps to null. Any other DTO is rebuilt through the entity builder
        /// from Id, Versao, Ativo and Descricao.
        /// </summary>
        public static Localizacao Morfar(this LocalizacaoDto dto)
        {
            return (dto.Is<LocalizacaoDtoNull>() ? null
                                                 : Localizacao.Criar().ComId(dto.Id)
                                                                      .ComVersao(dto.Versao)
                                                                      .ComAtivo(dto.Ativo)
                                                                      .ComDescricao(dto.Descricao)
                                                                      .Build());
        }
    }
}
