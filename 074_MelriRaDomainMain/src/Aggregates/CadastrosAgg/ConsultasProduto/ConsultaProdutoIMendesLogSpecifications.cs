/*
 * Builds query filters over ConsultaProdutoIMendesLog entries by a product reference ObjectId and
 * by a UF string. Each filter is offered as a standalone factory and as an extension that ANDs it
 * onto an existing specification, so the filters can be chained.
 */
using System;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Infrastructure.Data.Core.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ConsultasProduto
{
    public static class ConsultaProdutoIMendesLogSpecifications
    {
        public static ISpecification<ConsultaProdutoIMendesLog> PorProdutoServicoEmpresaReferencia(this ISpecification<ConsultaProdutoIMendesLog> specification, ObjectId produtoServicoEmpresaReferencia)
        {
            return new AndSpecification<ConsultaProdutoIMendesLog>(specification, PorProdutoServicoEmpresaReferencia(produtoServicoEmpresaReferencia));
        }

        public static ISpecification<ConsultaProdutoIMendesLog> PorProdutoServicoEmpresaReferencia(ObjectId produtoServicoEmpresaReferencia)
        {
            // The comparison is made against the ProdutoEmpresaReferencia property with ObjectId
            // equality, whatever the parameter is called.
            return new DirectSpecification<ConsultaProdutoIMendesLog>(x => x.ProdutoEmpresaReferencia.Equals(produtoServicoEmpresaReferencia));
        }

        public static ISpecification<ConsultaProdutoIMendesLog> PorCodigoIbgeUf(this ISpecification<ConsultaProdutoIMendesLog> specification, string uf)
        {
            return new AndSpecification<ConsultaProdutoIMendesLog>(specification, PorCodigoIbgeUf(uf));
        }

        public static ISpecification<ConsultaProdutoIMendesLog> PorCodigoIbgeUf(string uf)
        {
            // Whatever the method name suggests, the UF is compared as the exact string given,
            // using string Equals. No code lookup or conversion happens here.
            return new DirectSpecification<ConsultaProdutoIMendesLog>(x => x.Uf.Equals(uf));
        }
    }
}
