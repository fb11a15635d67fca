/*
 * Composes query specifications for relation items with extension methods. PorFornecedor and
 * PorProdutoServicoEmpresaReferencia take an existing specification and And it with a direct
 * predicate that compares a reference property with the string parsed by
 * HelperObjectId.TryParseReferencia. PorCodigoFornecedor is not an extension method, so it starts
 * a chain. For example, PorCodigoFornecedor(codes).PorFornecedor(id) gives an AndSpecification
 * that matches items whose supplier code is in codes and whose supplier reference equals the
 * parsed id.
 */
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor
{
    public static class ItemRelacaoProdutoServicoEmpresaFornecedorSpecification
    {
        public static ISpecification<ItemRelacaoProdutoServicoEmpresaFornecedor> PorFornecedor(this ISpecification<ItemRelacaoProdutoServicoEmpresaFornecedor> specification, string fornecedorId)
        {
            // Equals is called on the entity's FornecedorReferencia, with the parsed value of
            // fornecedorId as the argument.
            return specification.And(new DirectSpecification<ItemRelacaoProdutoServicoEmpresaFornecedor>(x => x.FornecedorReferencia.Equals(HelperObjectId.TryParseReferencia(fornecedorId))));
        }
        public static ISpecification<ItemRelacaoProdutoServicoEmpresaFornecedor> PorCodigoFornecedor(System.Collections.Generic.IEnumerable<string> codigos)
        {
            // The lambda captures codigos, so the sequence is enumerated each time the predicate
            // runs; an empty sequence matches no item.
            return new DirectSpecification<ItemRelacaoProdutoServicoEmpresaFornecedor>(x => codigos.Contains(x.CodigoFornecedor));
        }

        public static ISpecification<ItemRelacaoProdutoServicoEmpresaFornecedor> PorProdutoServicoEmpresaReferencia(this ISpecification<ItemRelacaoProdutoServicoEmpresaFornecedor> specification, string produtoServicoEmpresaReferencia)
        {
            return
                specification.And(
                    new DirectSpecification<ItemRelacaoProdutoServicoEmpresaFornecedor>(
                        x =>
                            x.ProdutoServicoEmpresaReferencia.Equals(
                                HelperObjectId.TryParseReferencia(produtoServicoEmpresaReferencia))));
        }
        /// <summary>
        /// These And and Or overloads are typed to this entity, so the filters above can be chained
        /// without naming the generic composite types; specification1 is always the left operand.
        /// </summary>
        public static ISpecification<ItemRelacaoProdutoServicoEmpresaFornecedor> And(this ISpecification<ItemRelacaoProdutoServicoEmpresaFornecedor> specification1, ISpecification<ItemRelacaoProdutoServicoEmpresaFornecedor> specification2)
        {
            return new AndSpecification<ItemRelacaoProdutoServicoEmpresaFornecedor>(specification1, specification2);
        }
        public static ISpecification<ItemRelacaoProdutoServicoEmpresaFornecedor> Or(this ISpecification<ItemRelacaoProdutoServicoEmpresaFornecedor> specification1, ISpecification<ItemRelacaoProdutoServicoEmpresaFornecedor> specification2)
        {
            return new OrSpecification<ItemRelacaoProdutoServicoEmpresaFornecedor>(specification1, specification2);
        }
    }
}
