/*
 * Fixed id and description for the cash-book account; Id parses its constant again on each read.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas
{
    public static class LivroCaixa
    {
        public static ObjectId Id => ObjectId.Parse("59382555c154682b4c801afa");
        public static string Descricao => "Livro caixa";
    }
}
