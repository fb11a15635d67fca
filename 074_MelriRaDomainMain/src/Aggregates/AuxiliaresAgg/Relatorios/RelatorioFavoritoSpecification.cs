/*
 * Builds query specifications over favourite reports: PorUsuario starts a filter on the
 * referencing user, and the two extension methods each wrap an existing specification in an
 * AndSpecification with one more equality test. For example,
 * PorUsuario(u).PorNomeRelatorio(n).PorIdentificacaoModuloRelatorio(m) matches only favourites
 * whose three fields equal u, n and m.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Relatorios
{
    public static class RelatorioFavoritoSpecification
    {
        public static Specification<RelatorioFavorito> PorUsuario(string usuarioReferencia)
        {
            // String Equals compares ordinally, so the match is exact and case-sensitive.
            return new DirectSpecification<RelatorioFavorito>(x => x.UsuarioReferencia.Equals(usuarioReferencia));
        }

        public static ISpecification<RelatorioFavorito> PorNomeRelatorio(this ISpecification<RelatorioFavorito> specification, string nomeRelatorio)
        {
            return new AndSpecification<RelatorioFavorito>(specification,
                new DirectSpecification<RelatorioFavorito>(x => x.NomeRelatorio.Equals(nomeRelatorio)));
        }

        public static ISpecification<RelatorioFavorito> PorIdentificacaoModuloRelatorio(this ISpecification<RelatorioFavorito> specification, string identificacaoModuloRelatorio)
        {
            return new AndSpecification<RelatorioFavorito>(specification,
                new DirectSpecification<RelatorioFavorito>(x => x.IdentificacaoModuloRelatorio.Equals(identificacaoModuloRelatorio)));
        }
    }
}
