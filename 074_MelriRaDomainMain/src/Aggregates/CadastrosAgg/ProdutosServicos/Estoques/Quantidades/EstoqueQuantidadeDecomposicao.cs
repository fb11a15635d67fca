/*
 * Entry type deriving from EstoqueQuantidadeMovimentacaoEntrada that adds no state or behavior,
 * only a parameterless constructor.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    public class EstoqueQuantidadeDecomposicao : EstoqueQuantidadeMovimentacaoEntrada
    {
        public EstoqueQuantidadeDecomposicao() : base()
        {
        }
    }
}
