/*
 * Entry type deriving from EstoqueQuantidadeMovimentacaoSaida that adds no state or behavior, so
 * everything it stores comes from that base.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    public class EstoqueQuantidadeDecomposicaoDevolucao : EstoqueQuantidadeMovimentacaoSaida
    {
        public EstoqueQuantidadeDecomposicaoDevolucao() : base()
        {
        }
    }
}
