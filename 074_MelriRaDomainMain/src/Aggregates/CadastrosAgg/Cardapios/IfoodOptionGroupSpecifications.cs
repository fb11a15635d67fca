/*
 * Extension methods that narrow an existing IfoodOptionGroup specification by AND-combining it
 * with one extra predicate, so calls can be chained, for example spec.Adicional().PorIdIfood(id).
 * Each call leaves its input unchanged and wraps it in a new AndSpecification.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios
{
    public static class IfoodOptionGroupSpecifications
    {
        /// <summary>
        /// Matches groups whose runtime type is Adicional or derives from it; Observacao below does
        /// the same for its own type.
        /// </summary>
        public static ISpecification<IfoodOptionGroup> Adicional(this ISpecification<IfoodOptionGroup> specification)
        {
            return new AndSpecification<IfoodOptionGroup>(specification, new DirectSpecification<IfoodOptionGroup>(x => x is Adicional));
        }
        
        public static ISpecification<IfoodOptionGroup> Observacao(this ISpecification<IfoodOptionGroup> specification)
        {
            return new AndSpecification<IfoodOptionGroup>(specification, new DirectSpecification<IfoodOptionGroup>(x => x is Observacao));
        }

        /// <summary>
        /// The parameter value is captured in the expression, so each call's spec compares against
        /// the reference given at that call.
        /// </summary>
        public static ISpecification<IfoodOptionGroup> PorProdutoEmpresaReferencia(this ISpecification<IfoodOptionGroup> specification, ObjectId produtoEmpresaReferencia)
        {
            return new AndSpecification<IfoodOptionGroup>(specification,
                new DirectSpecification<IfoodOptionGroup>(x => x.ProdutoEmpresaReferencia.Equals(produtoEmpresaReferencia)));
        }

        public static ISpecification<IfoodOptionGroup> PorIdIfood(this ISpecification<IfoodOptionGroup> specification, string idIfood)
        {
            return new AndSpecification<IfoodOptionGroup>(specification,
                new DirectSpecification<IfoodOptionGroup>(x => x.IdIfood.Equals(idIfood)));
        }
    }
}
