/*
 * Concrete EstoqueQuantidadeCombustivel subtype that declares only a parameterless constructor, so
 * its data is entirely what the base types hold.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    public class EstoqueQuantidadeCombustivpelriNorno : EstoqueQuantidadeCombustivel
    {
        public EstoqueQuantidadeCombustivpelriNorno() : base()
        {
        }
    }
}
