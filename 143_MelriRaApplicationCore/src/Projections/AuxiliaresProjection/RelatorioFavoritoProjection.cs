/*
 * Converts favourite-report entries between RelatorioFavorito and RelatorioFavoritoDto. Morfar
 * builds the entity through RelatorioFavoritoFactory with a user identifier from the caller and
 * maps a RelatorioFavoritoDtoNull to null. ProjectedAsDto copies the report name and module
 * identification, turning null into empty text.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Relatorios;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Relatorios;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class RelatorioFavoritoProjection
    {
        /// <summary>
        /// The DTO carries no user, so idUsuario becomes the entity's UsuarioReferencia.
        /// </summary>
        public static RelatorioFavorito Morfar(this RelatorioFavoritoDto relatorioFavoritoDto, string idUsuario)
        {
            return relatorioFavoritoDto.Is<RelatorioFavoritoDtoNull>() ? null : FluentFactory<RelatorioFavoritoFactory>.Init()
                .SetarNomeRelatorio(relatorioFavoritoDto.NomeRelatorio)
                .SetarIdentificacaoModuloRelatorio(relatorioFavoritoDto.IdentificacaoModuloRelatorio)
                .SetarUsuarioReferencia(idUsuario)
                .Criar();
        }

        public static RelatorioFavoritoDto ProjectedAsDto(this RelatorioFavorito relatorioFavorito)
        {
            return new RelatorioFavoritoDto
            {
                NomeRelatorio = relatorioFavorito.NomeRelatorio.ToStringEmptyWhenNull(),
                IdentificacaoModuloRelatorio = relatorioFavorito.IdentificacaoModuloRelatorio.ToStringEmptyWhenNull()
            };
        }

        /// <summary>
        /// An input that ToListEmptyWhenNull turns into an empty list yields Enumerable.Empty.
        /// Otherwise the list is projected lazily, once per enumeration.
        /// </summary>
        public static IEnumerable<RelatorioFavoritoDto> ProjectedAsCollectionDto(this IEnumerable<RelatorioFavorito> relatoriosFavoritos)
        {
            var lista = relatoriosFavoritos.ToListEmptyWhenNull();

            return !lista.Any() ? Enumerable.Empty<RelatorioFavoritoDto>() : lista.Select(ProjectedAsDto);
        }
    }
}
