/*
 * Converts custom field domain objects to DTOs and back, and builds the print views of a field
 * set. The single-field projection is the core: the collection and report projections call it per
 * field, and it calls TipoPersonalizadoProjection for each field's type. Missing inputs become
 * null-object DTOs going out, while null-object DTOs become plain null coming back.
 */
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TiposPersonalizado
{
    public static class CampoPersonalizadoProjection
    {
        public static CampoPersonalizadoDto ProjectedAsDto(this ICampoPersonalizado campoPersonalizado)
        {
            if (campoPersonalizado.IsNull())
            {
                return new CampoPersonalizadoDtoNull();
            }

            var campoPersonalizadoDto = new CampoPersonalizadoDto
            {
                TipoPersonalizado = campoPersonalizado.TipoPersonalizado.ProjectedAsDto(),
                ExibirImpressao = campoPersonalizado.ExibirImpressao,
                ValorParaImpressao = campoPersonalizado.ValorParaImpressao
            };

            campoPersonalizado.ToDo<CampoPersonalizadoDataHora>(x => campoPersonalizadoDto.ValorDataHora = x.Valor);
            // Text is the only value normalized here, so a null text reaches the DTO as an empty
            // string.
            campoPersonalizado.ToDo<CampoPersonalizadoTexto>(x => campoPersonalizadoDto.ValorTexto = x.Valor.ToStringEmptyWhenNull());
            campoPersonalizado.ToDo<CampoPersonalizadoInteiro>(x => campoPersonalizadoDto.ValorInteiro = x.Valor);
            campoPersonalizado.ToDo<CampoPersonalizadoNumerico>(x => campoPersonalizadoDto.ValorNumerico = x.Valor);
            campoPersonalizado.ToDo<CampoPersonalizadoBooleano>(x => campoPersonalizadoDto.ValorBooleano = x.Valor);

            return campoPersonalizadoDto;
        }

        /// <summary>
        /// Always returns a PersonalizadoDto with a non-null, materialized Campos list; a null or
        /// empty input gives an empty list.
        /// </summary>
        public static PersonalizadoDto ProjectedAsDto(this IEnumerable<ICampoPersonalizado> camposPersonalizado)
        {
            var camposPersonalizadoList = camposPersonalizado.ToListEmptyWhenNull();
            if (camposPersonalizadoList.Any())
            {
                return new PersonalizadoDto
                {
                    Campos = camposPersonalizadoList.Select(ProjectedAsDto).ToList()
                };
            }

            return new PersonalizadoDto
            {
                Campos = new List<CampoPersonalizadoDto>()
            };
        }

        /// <summary>
        /// Rebuilds the domain field through the fluent factory from all five value slots, the
        /// print flag and the rebuilt type. A CampoPersonalizadoDtoNull yields null rather than a
        /// null object.
        /// </summary>
        public static ICampoPersonalizado Morfar(this CampoPersonalizadoDto campoPersonalizadoDto)
        {
            if (campoPersonalizadoDto.Is<CampoPersonalizadoDtoNull>() == false)
            {
                return
                    FluentFactory<CampoPersonalizadoFactory>.Init()
                        .SetarTipoPersonalizado(campoPersonalizadoDto.TipoPersonalizado.Morfar())
                        .SetarValorTexto(campoPersonalizadoDto.ValorTexto)
                        .SetarValorDataHora(campoPersonalizadoDto.ValorDataHora)
                        .SetarValorNumerico(campoPersonalizadoDto.ValorNumerico)
                        .SetarValorInteiro(campoPersonalizadoDto.ValorInteiro)
                        .SetarValorBooleano(campoPersonalizadoDto.ValorBooleano)
                        .SetarExibirImpressao(campoPersonalizadoDto.ExibirImpressao)
                        .Criar();
            }

            return null;
        }

        public static IEnumerable<ICampoPersonalizado> MorfarCollection(this IEnumerable<CampoPersonalizadoDto> camposPersonalizadoDto)
        {
            // The test is on the sequence's own type, not on its elements; any other sequence is
            // projected eagerly with ToList, and each CampoPersonalizadoDtoNull element becomes a
            // null entry.
            if (camposPersonalizadoDto.Is<IEnumerable<CampoPersonalizadoDtoNull>>() == false)
            {
                return camposPersonalizadoDto.Select(Morfar).ToList();
            }

            return null;
        }

        /// <summary>
        /// Builds one description/text pair per field whose ExibirImpressao is set. The result is a
        /// deferred LINQ query over the copied list, so the formatting reruns on every enumeration.
        /// </summary>
        public static IEnumerable<CampoPersonalizadoListaDto> ProjectedAsDtoReport(this IEnumerable<ICampoPersonalizado> camposPersonalizado)
        {
            var camposPersonalizadoList = camposPersonalizado.ToListEmptyWhenNull();
            if (camposPersonalizadoList.Any() == false)
                return Enumerable.Empty<CampoPersonalizadoListaDto>();

            return camposPersonalizadoList.Where(x => x.ExibirImpressao).Select((personalizado, i) =>
            {
                var campoPersonalizado = new CampoPersonalizadoListaDto
                {
                    Descricao = personalizado.TipoPersonalizado.Descricao
                };

                personalizado.ToDo<CampoPersonalizadoDataHora>(x =>
                {
                    // Day-first order with 24-hour time and seconds.
                    campoPersonalizado.Informacao = x.Valor.ToString("dd/MM/yyyy HH:mm:ss");
                });

                personalizado.ToDo<CampoPersonalizadoTexto>(x =>
                {
                    campoPersonalizado.Informacao = x.Valor.ToStringEmptyWhenNull();
                });

                personalizado.ToDo<CampoPersonalizadoInteiro>(x =>
                {
                    campoPersonalizado.Informacao = x.Valor.ToString();
                });

                personalizado.ToDo<CampoPersonalizadoNumerico>(x =>
                {
                    // N2 gives two decimals with the current culture's group separator, e.g.
                    // 1234.5 prints as 1,234.50 under an English culture.
                    campoPersonalizado.Informacao = x.Valor.ToString("N2");
                });

                personalizado.ToDo<CampoPersonalizadoBooleano>(x =>
                {
                    // Booleans print as the Portuguese words Sim or Não.
                    campoPersonalizado.Informacao = x.Valor ? "Sim" : "Não";
                });

                return campoPersonalizado;
            });
        }

        /// <summary>
        /// Unlike the PersonalizadoDto projection, an empty or null input gives the null object
        /// PersonalizadoRelatorioDtoNull. Otherwise Campos is a deferred query over printable
        /// fields only, so it can still be empty.
        /// </summary>
        public static PersonalizadoRelatorioDto ProjectedAsRelatorioDto(this IEnumerable<ICampoPersonalizado> camposPersonalizado)
        {
            var camposPersonalizadoList = camposPersonalizado.ToListEmptyWhenNull();
            if (camposPersonalizadoList.Any())
            {
                return new PersonalizadoRelatorioDto
                {
                    Campos = camposPersonalizadoList.Where(x => x.ExibirImpressao).Select(ProjectedAsDto)
                };
            }

            return new PersonalizadoRelatorioDtoNull();
        }
    }
}
