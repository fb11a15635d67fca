/*
 * Pairs an ObjectId reference to a product or service with a decimal quantity. Both come from the
 * constructor and stay publicly writable.
 */
using MongoDB.Bson;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class ItemTicket
    {
        public ItemTicket(ObjectId produtoServicoEmpresaReferencia, decimal quantidade)
        {
            ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
            Quantidade = quantidade;
        }

        public ObjectId ProdutoServicoEmpresaReferencia { get; set; }
        public decimal Quantidade { get; set; }
    }
}
