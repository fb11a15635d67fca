/*
 * Converts between report parameter template DTOs and domain entities in both directions. Morfar
 * builds an entity through the fluent factory, ProjectedAsDto copies an entity back into a DTO,
 * and ProjectedAsCollectionDto applies ProjectedAsDto to each item of a sequence.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Relatorios;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Relatorios;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class RelatorioParametroTemplateProjection
    {
        public static RelatorioParametroTemplate Morfar(this RelatorioParametroTemplateDto dto)
        {
            // A RelatorioParametroTemplateDtoNull input means there is nothing to convert, so it
            // falls through and yields null. Any other DTO is built into an entity.
            if (!HelperObject.Is<RelatorioParametroTemplateDtoNull>(dto))
            {
                return FluentFactory<RelatorioParametroTemplateFactory>.Init()
                    .SetarIdentificacaoModuloRelatorio(dto.IdentificacaoModuloRelatorio)
                    .SetarNome(dto.Nome)
                    .SetarDataUltimoUso(dto.DataUltimoUso)
                    .SetarParametros(dto.Parametros.ToListEmptyWhenNull().Select(p => new RelatorioParametroTemplateValor(p.Titulo, p.Valor)))
                    .Criar();
            }

            return null;
        }

        public static RelatorioParametroTemplateDto ProjectedAsDto(this RelatorioParametroTemplate entity)
        {
            return new RelatorioParametroTemplateDto()
            {
                IdentificacaoModuloRelatorio = entity.IdentificacaoModuloRelatorio.ToStringEmptyWhenNull(),
                Nome = entity.NomeOuPadrao,
                DataUltimoUso = entity.DataUltimoUso,
                Parametros = entity.Parametros.ToListEmptyWhenNull().Select(p => new RelatorioParametroValorDto()
                {
                    Titulo = p.Titulo.ToStringEmptyWhenNull(),
                    Valor = p.Valor.ToStringEmptyWhenNull()
                }).ToList()
            };
        }

        public static IEnumerable<RelatorioParametroTemplateDto> ProjectedAsCollectionDto(this IEnumerable<RelatorioParametroTemplate> entities)
        {
            var _entities = entities.ToListEmptyWhenNull();

            // A null or empty input returns an empty sequence, never null.
            if (!_entities.Any())
                return Enumerable.Empty<RelatorioParametroTemplateDto>();

            // Select is deferred: each enumeration projects the entities again.
            return _entities.Select(ProjectedAsDto);
        }
    }
}
