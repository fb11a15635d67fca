/*
 * Concrete ItemPreco subtype; its constructors only forward to ItemPreco and add no state or
 * behavior of their own.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos
{
    public class ItemPrecoCusto : ItemPreco
    {
        public ItemPrecoCusto(ObjectId precoReferencia, decimal valor, string nomeUsuario, ObjectId id = new ObjectId()) : base(precoReferencia, valor, nomeUsuario, id)
        {
        }

        public ItemPrecoCusto() { }
    }
}
