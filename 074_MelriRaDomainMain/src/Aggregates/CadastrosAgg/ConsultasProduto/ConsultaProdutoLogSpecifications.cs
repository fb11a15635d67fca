/*
 * Provides one filter for product query logs, matching on their product/service reference, in two
 * forms. One builds the predicate on its own, and the extension form ANDs it onto an existing
 * specification.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ConsultasProduto
{
    public static class ConsultaProdutoLogSpecifications
    {

        public static ISpecification<ConsultaProdutoLog> PorProdutoServicoEmpresaReferencia(ObjectId produtoServicoEmpresaReferencia)
        {
            // Matches on ProdutoServicoEmpresaReferencia, comparing ObjectId values with Equals.
            return new DirectSpecification<ConsultaProdutoLog>(x => x.ProdutoServicoEmpresaReferencia.Equals(produtoServicoEmpresaReferencia));

        }
        public static ISpecification<ConsultaProdutoLog> PorProdutoServicoEmpresaReferencia(this ISpecification<ConsultaProdutoLog> specification,
           ObjectId produtoServicoEmpresaReferencia)
        {
            // Wraps the incoming specification and the new predicate in an AndSpecification, so a
            // log must satisfy both to match.
            return new AndSpecification<ConsultaProdutoLog>(specification, PorProdutoServicoEmpresaReferencia(produtoServicoEmpresaReferencia));
        }

    }

}
