/*
 * An ItemTabela subtype that adds no members besides its constructor.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos
{
    public class ItemTabelaPrecoCalculado : ItemTabela
    {
        public ItemTabelaPrecoCalculado()
        {
            // Every construction path passes the new instance to Ativa here.
            EntityActivateService.Ativa(this);
        }
    }
}
