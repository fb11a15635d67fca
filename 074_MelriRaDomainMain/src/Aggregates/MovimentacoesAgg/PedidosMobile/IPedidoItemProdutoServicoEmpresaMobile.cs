/*
 * Exposes the ProdutoServicoEmpresaReferencia that a mobile order item points to, as a MongoDB
 * ObjectId.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public interface IPedidoItemProdutoServicoEmpresaMobile
    {
        ObjectId ProdutoServicoEmpresaReferencia { get; }
    }
}
