/*
 * Maps the custom type aggregate to TipoPersonalizadoDto and back, using TipoValorProjection for
 * its value kind and EntityProjection for the shared entity fields. A null aggregate becomes
 * TipoPersonalizadoDtoNull, and a TipoPersonalizadoDtoNull turns back into null.
 */
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TiposPersonalizado
{
    public static class TipoPersonalizadoProjection
    {
        /// <summary>
        /// The Is* flags are computed from the aggregate up front, so DTO consumers need not
        /// inspect TipoValor. Modulo is set only when the aggregate is a TipoPersonalizadoModulo
        /// and otherwise keeps its default.
        /// </summary>
        public static TipoPersonalizadoDto ProjectedAsDto(this Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.TipoPersonalizado tipoPersonalizado)
        {
            if (tipoPersonalizado.IsNull())
            {
                return new TipoPersonalizadoDtoNull();
            }

            var tipoPersonalizadoDto = new TipoPersonalizadoDto
            {
                Descricao = tipoPersonalizado.Descricao.ToStringEmptyWhenNull(),
                TipoValor = tipoPersonalizado.TipoValor.ProjectedAsDto(),
                IsDataHora = tipoPersonalizado.IsDataHora(),
                IsNumerico = tipoPersonalizado.IsNumerico(),
                IsInteiro = tipoPersonalizado.IsInteiro(),
                IsTexto = tipoPersonalizado.IsTexto(),
                IsBooleano = tipoPersonalizado.IsBooleano()
            };

            tipoPersonalizado.ToDo<TipoPersonalizadoModulo>(x => tipoPersonalizadoDto.Modulo = x.ModuloTipoPersonalizado);

            // EntityProjection copies the base entity data onto the same DTO; the cast restores
            // the specific DTO type from its return value.
            return (TipoPersonalizadoDto)EntityProjection.ProjectedAsDto(tipoPersonalizadoDto, tipoPersonalizado);
        }

        /// <summary>
        /// A null or empty input returns an empty list typed as TipoPersonalizadoDtoNull, which
        /// fits the return type through covariance; otherwise the result is a deferred Select over
        /// the copied list.
        /// </summary>
        public static IEnumerable<TipoPersonalizadoDto> ProjectedAsCollectionDto(this IEnumerable<Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.TipoPersonalizado> tiposPersonalizado)
        {
            var tiposPersonalizadoList = tiposPersonalizado.ToListEmptyWhenNull();
            if (tiposPersonalizadoList.Any())
            {
                return tiposPersonalizadoList.Select(ProjectedAsDto);
            }

            return new List<TipoPersonalizadoDtoNull>();
        }

        public static Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.TipoPersonalizado Morfar(this TipoPersonalizadoDto tipoPersonalizadoDto)
        {
            if (tipoPersonalizadoDto.Is<TipoPersonalizadoDtoNull>() == false)
            {
                // Module and value kind travel back only as codes: the Modulo enum is cast to its
                // int value and just TipoValor.Codigo is read.
                return
                    FluentFactory<TipoPersonalizadoFactory>.Init()
                        .SetarVersao(tipoPersonalizadoDto.Versao)
                        .SetarAtivo(tipoPersonalizadoDto.Ativo)
                        .SetarId(tipoPersonalizadoDto.Id)
                        .SetarDescricao(tipoPersonalizadoDto.Descricao)
                        .SetarCodigoModulo((int)tipoPersonalizadoDto.Modulo)
                        .SetarCodigoTipoValor(tipoPersonalizadoDto.TipoValor.Codigo)
                        .Criar();
            }

            return null;
        }
    }
}
