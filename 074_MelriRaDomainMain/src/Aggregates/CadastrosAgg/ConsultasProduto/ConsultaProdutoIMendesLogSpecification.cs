/*
 * Provides filters for IMendes product query logs, by product/service reference and by state. Each
 * filter comes in two forms. One overload builds a single DirectSpecification predicate. The
 * extension overload ANDs that predicate onto an existing specification, so calls can be chained.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;


namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ConsultasProduto
{
    public  static  class ConsultaProdutoIMendesLogSpecification
    {
        /// <summary>
        /// Chaining wraps the filters in nested AndSpecification objects:
        /// spec.PorProdutoServicoEmpresaReferencia(id).PorCodigoIbgeUf(uf) gives And(And(spec,
        /// refFilter), ufFilter).
        /// </summary>
        public static ISpecification<ConsultaProdutoIMendesLog> PorProdutoServicoEmpresaReferencia(this ISpecification<ConsultaProdutoIMendesLog> specification,
          ObjectId produtoServicoEmpresaReferencia)
        {
            return new AndSpecification<ConsultaProdutoIMendesLog>(specification, PorProdutoServicoEmpresaReferencia(produtoServicoEmpresaReferencia));
        }
        public static ISpecification<ConsultaProdutoIMendesLog> PorProdutoServicoEmpresaReferencia(ObjectId produtoServicoEmpresaReferencia)
        {
            // The match compares the log's ProdutoEmpresaReferencia with the given ObjectId
            // through Equals.
            return new DirectSpecification<ConsultaProdutoIMendesLog>(x => x.ProdutoEmpresaReferencia.Equals(produtoServicoEmpresaReferencia));

        }
        public static ISpecification<ConsultaProdutoIMendesLog> PorCodigoIbgeUf(this ISpecification<ConsultaProdutoIMendesLog> specification,
      string uf)
        {
            return new AndSpecification<ConsultaProdutoIMendesLog>(specification, PorCodigoIbgeUf(uf));
        }
        public static ISpecification<ConsultaProdutoIMendesLog> PorCodigoIbgeUf(string uf)
        {
            // Uf is matched with string Equals against the argument exactly as passed. That
            // comparison is case-sensitive, so the caller must supply the same form that is
            // stored.
            return new DirectSpecification<ConsultaProdutoIMendesLog>(x => x.Uf.Equals(uf));

        }
    }
}
