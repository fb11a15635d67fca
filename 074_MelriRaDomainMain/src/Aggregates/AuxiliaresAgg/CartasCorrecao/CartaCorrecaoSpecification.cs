/*
 * Builds query filters for correction letters. An active-by-movement filter is created directly,
 * and the two extension methods AND one extra condition onto an existing specification, so calls
 * can be chained in any order, for example AtivoPorMovimentacao-style base, then PorCnpjEmpresa,
 * then PorData.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CartasCorrecao
{
    public static class CartaCorrecaoSpecification
    {
        public static ISpecification<CartaCorrecao> AtivoPorMovimentacao(bool ativo, ObjectId idMovimentacao)
        {
            return new DirectSpecification<CartaCorrecao>(x => x.MovimentacaoReferencia.Equals(idMovimentacao)
                                                            && x.Ativo == ativo);
        }

        /// <summary>
        /// Combines the incoming specification with an exact match on the issuer's document number;
        /// the comparison is ordinal string equality, so formatting differences do not match.
        /// </summary>
        public static ISpecification<CartaCorrecaoBase> PorCnpjEmpresa(this ISpecification<CartaCorrecaoBase> specification,
                                                            string cnpj)
        {
            return new AndSpecification<CartaCorrecaoBase>(specification, new DirectSpecification<CartaCorrecaoBase>(x => x.CpfCnpjEmitente.Equals(cnpj)));
        }

        public static ISpecification<CartaCorrecaoBase> PorData(this ISpecification<CartaCorrecaoBase> specification,
                                                                     DateTime dataInicial,
                                                                     DateTime dataFinal)
        {
            // The date range is applied to Id rather than a date field because a MongoDB ObjectId
            // starts with its creation timestamp; the lower bound uses midnight of dataInicial,
            // since Date drops the time part.
            var idInicial = ObjectId.GenerateNewId(dataInicial.Date);
            var idFinal = ObjectId.GenerateNewId(dataFinal.ToFinalDia());

            return new AndSpecification<CartaCorrecaoBase>(specification, new DirectSpecification<CartaCorrecaoBase>(x => x.Id >= idInicial && x.Id <= idFinal));
        }
    }
}
