/*
 * Extension methods that narrow an existing option-group specification. Each one wraps the given
 * specification in an AndSpecification with one extra DirectSpecification, so calls chain. For
 * example, spec.Adicional().PorIdIfood(id) matches only AdicionalMenuRapido instances whose
 * IdIfood equals id.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido
{
    public static class IfoodOptionGroupMenuRapidoSpecifications
    {
        public static ISpecification<IfoodOptionGroupMenuRapido> Adicional(this ISpecification<IfoodOptionGroupMenuRapido> specification)
        {
            return new AndSpecification<IfoodOptionGroupMenuRapido>(specification, new DirectSpecification<IfoodOptionGroupMenuRapido>(x => x is AdicionalMenuRapido));
        }

        /// <summary>
        /// Matches groups of type Predefinicao, which is the type the factory creates for any tipo
        /// other than Adicional or Bonificacao.
        /// </summary>
        public static ISpecification<IfoodOptionGroupMenuRapido> Observacao(this ISpecification<IfoodOptionGroupMenuRapido> specification)
        {
            return new AndSpecification<IfoodOptionGroupMenuRapido>(specification, new DirectSpecification<IfoodOptionGroupMenuRapido>(x => x is Predefinicao));
        }

        public static ISpecification<IfoodOptionGroupMenuRapido> PorProdutoEmpresaReferencia(this ISpecification<IfoodOptionGroupMenuRapido> specification, ObjectId produtoEmpresaReferencia)
        {
            return new AndSpecification<IfoodOptionGroupMenuRapido>(specification, new DirectSpecification<IfoodOptionGroupMenuRapido>(x => x.ProdutoEmpresaReferencia.Equals(produtoEmpresaReferencia)));
        }

        public static ISpecification<IfoodOptionGroupMenuRapido> PorIdIfood(this ISpecification<IfoodOptionGroupMenuRapido> specification, string idIfood)
        {
            // string.Equals is ordinal and case-sensitive here, so "AB" and "ab" do not match.
            return new AndSpecification<IfoodOptionGroupMenuRapido>(specification, new DirectSpecification<IfoodOptionGroupMenuRapido>(x => x.IdIfood.Equals(idIfood)));
        }
    }
}
