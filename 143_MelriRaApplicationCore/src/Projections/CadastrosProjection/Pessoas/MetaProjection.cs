/*
 * Maps Meta entities, which carry a description and one value per month, to MetaDto and back. A
 * null entity becomes a MetaDtoNull, and Morfar turns that DTO back into null. Collections are
 * projected element by element.
 */
namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    using Application.Main.Dto.Cadastros.Metas;
    using Domain.Main.Aggregates.CadastrosAgg.Metas;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting;
    using System.Collections.Generic;
    using System.Linq;

    public static class MetaProjection
    {
        public static MetaDto ProjectedAsDto(this Meta meta)
        {
            if (meta.IsNull())
                return new MetaDtoNull();

            var dto = new MetaDto
            {
                Descricao = meta.Descricao.ToStringEmptyWhenNull(),
                Janeiro = meta.Janeiro,
                Fevereiro = meta.Fevereiro,
                Marco = meta.Marco,
                Abril = meta.Abril,
                Maio = meta.Maio,
                Junho = meta.Junho,
                Julho = meta.Julho,
                Agosto = meta.Agosto,
                Setembro = meta.Setembro,
                Outubro = meta.Outubro,
                Novembro = meta.Novembro,
                Dezembro = meta.Dezembro
            };

            // Only Descricao and the twelve months are set directly. The DTO and the entity then
            // go to the dto.ProjectedAsDto overload, and its result must be a MetaDto for the cast
            // to succeed.
            return (MetaDto)dto.ProjectedAsDto(meta);
        }

        public static IEnumerable<MetaDto> ProjectedAsCollectionDto(this IEnumerable<Meta> metas)
        {
            var metasEmpty = metas.ToListEmptyWhenNull();

            // Empty input yields a new List<MetaDtoNull>, which can be used as
            // IEnumerable<MetaDto> through covariance. Non-empty input is projected lazily, so
            // ProjectedAsDto runs on every enumeration.
            return metasEmpty.Any()
                ? metasEmpty.Select(ProjectedAsDto)
                : new List<MetaDtoNull>();
        }

        public static Meta Morfar(this MetaDto metaDto)
        {
            if (metaDto.Is<MetaDtoNull>())
                return null;

            // Besides Descricao and the twelve months, rebuilding reads Id, Ativo and Versao from
            // the DTO. Each value goes to its own factory setter before Criar builds the entity.
            return FluentFactory<MetaFactory>.Init()
                .SetarId(metaDto.Id)
                .SetarAtivo(metaDto.Ativo)
                .SetarVersao(metaDto.Versao)
                .SetarDescricao(metaDto.Descricao)
                .SetarJaneiro(metaDto.Janeiro)
                .SetarFevereiro(metaDto.Fevereiro)
                .SetarMarco(metaDto.Marco)
                .SetarAbril(metaDto.Abril)
                .SetarMaio(metaDto.Maio)
                .SetarJunho(metaDto.Junho)
                .SetarJulho(metaDto.Julho)
                .SetarAgosto(metaDto.Agosto)
                .SetarSetembro(metaDto.Setembro)
                .SetarOutubro(metaDto.Outubro)
                .SetarNovembro(metaDto.Novembro)
                .SetarDezembro(metaDto.Dezembro)
                .Criar();
        }
    }
}
