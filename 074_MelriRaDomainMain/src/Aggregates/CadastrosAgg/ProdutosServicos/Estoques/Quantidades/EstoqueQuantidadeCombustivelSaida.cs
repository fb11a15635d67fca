/*
 * Concrete EstoqueQuantidadeCombustivel subtype with no members of its own, so it carries only the
 * inherited reference and total.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    public class EstoqueQuantidadeCombustivelSaida : EstoqueQuantidadeCombustivel
    {
        public EstoqueQuantidadeCombustivelSaida() : base()
        {
        }
    }
}
