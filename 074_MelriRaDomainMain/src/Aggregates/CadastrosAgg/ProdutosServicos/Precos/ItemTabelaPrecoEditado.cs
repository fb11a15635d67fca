/*
 * Another ItemTabela subtype with no members of its own beyond a constructor.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos
{
    public class ItemTabelaPrecoEditado : ItemTabela
    {
        public ItemTabelaPrecoEditado()
        {
            // Each new instance is handed to Ativa before construction finishes.
            EntityActivateService.Ativa(this);
        }
    }
}
