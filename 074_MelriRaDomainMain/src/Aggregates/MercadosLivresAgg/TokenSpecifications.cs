/*
 * Narrows an existing Token specification by AND-combining it with a match on UsuarioReferencia.
 * The given string is parsed with HelperObjectId.TryParseReferencia inside the filter expression.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;
using System.Linq.Expressions;

namespace MelriRa.Domain.Main.Aggregates.MercadosLivresAgg
{
    public static class TokenSpecifications
    {
        public static ISpecification<Token> PorUsuarioReferencia(this ISpecification<Token> specification, string usuarioReferencia)
        {
            ISpecification<Token> result = new AndSpecification<Token>(specification,
                new DirectSpecification<Token>(token => token.UsuarioReferencia.Equals(HelperObjectId.TryParseReferencia(usuarioReferencia))));

            return result;
        }
    }
}
