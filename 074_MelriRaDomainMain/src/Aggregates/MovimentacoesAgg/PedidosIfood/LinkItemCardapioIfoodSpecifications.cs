using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosIfood
{
    /// <summary>
    /// Essa classe representa os padroes de consulta para obter o objeto LinkItemCardapioIfood conforme o criterio
    /// </summary>
    public static class LinkItemCardapioIfoodSpecifications
    {

        public static ISpecification<LinkItemCardapioIfood> PorProdutoEmpresaReferencia(ObjectId produtoEmpresaReferencia)
        {
            // ObjectId compares by value, so any link whose stored product id equals the argument
            // matches. An empty id matches links created without a product.
            return new DirectSpecification<LinkItemCardapioIfood>(x => x.ProdutoEmpresaReferencia.Equals(produtoEmpresaReferencia));
        }
    }
}
