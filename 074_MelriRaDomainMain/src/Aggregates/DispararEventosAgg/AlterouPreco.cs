/*
 * Carries the price-change event data: a product or service reference as a MongoDB ObjectId and
 * its sale price.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.DispararEventosAgg
{
    public class AlterouPreco : ObjetoDispararEvento
    {
        public virtual ObjectId ProdutoServicoEmpresaReferencia { get; protected set; }
        public virtual decimal PrecoVenda { get; protected set; }
    }
}
