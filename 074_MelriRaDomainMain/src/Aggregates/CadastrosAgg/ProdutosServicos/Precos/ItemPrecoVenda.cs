/*
 * Concrete ItemPreco sibling of ItemPrecoCusto with identical constructors and no added state, so
 * the two differ only by type.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos
{
    public class ItemPrecoVenda : ItemPreco
    {
        public ItemPrecoVenda(ObjectId precoReferencia, decimal valor, string nomeUsuario, ObjectId id = new ObjectId()) : base(precoReferencia, valor, nomeUsuario, id)
        {
        }

        public ItemPrecoVenda() { }
    }
}
