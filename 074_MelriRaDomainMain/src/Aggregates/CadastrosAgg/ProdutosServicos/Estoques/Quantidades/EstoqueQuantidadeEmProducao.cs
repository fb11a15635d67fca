/*
 * Entry type deriving from EstoqueQuantidadeOrdemProducao that adds nothing beyond a parameterless
 * constructor calling the base one.
 */
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    public class EstoqueQuantidadeEmProducao : EstoqueQuantidadeOrdemProducao
    {
        public EstoqueQuantidadeEmProducao() : base()
        {
        }
    }
}
