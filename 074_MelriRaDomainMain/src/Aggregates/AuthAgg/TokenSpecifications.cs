/*
 * Extension methods that narrow a token specification by access token, user reference or company
 * reference. Each one wraps the incoming specification and a new DirectSpecification predicate in
 * an AndSpecification, so calls can be chained and every added filter must hold together with the
 * earlier ones.
 */
namespace MelriRa.Domain.Main.Aggregates.AuthAgg
{
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MelriRa.Infrastructure.Data.Core.Specification;
    using MongoDB.Bson;

    public static class TokenSpecifications
    {
        public static ISpecification<Token> PorToken(this ISpecification<Token> specification, string token)
        {
            // string.Equals(string) is an ordinal, case-sensitive comparison of the stored access
            // token with the given value.
            return new AndSpecification<Token>(specification, new DirectSpecification<Token>(t => t.AccessToken.Equals(token)));
        }

        public static ISpecification<Token> PorUsuarioReferencia(this ISpecification<Token> specification, ObjectId usuarioReferencia)
        {
            return new AndSpecification<Token>(specification, new DirectSpecification<Token>(token => token.UsuarioReferencia.Equals(usuarioReferencia)));
        }

        public static ISpecification<Token> PorEmpresaReferencia(this ISpecification<Token> specification, ObjectId empresaReferencia)
        {
            return new AndSpecification<Token>(specification, new DirectSpecification<Token>(token => token.EmpresaReferencia.Equals(empresaReferencia)));
        }
    }
}
