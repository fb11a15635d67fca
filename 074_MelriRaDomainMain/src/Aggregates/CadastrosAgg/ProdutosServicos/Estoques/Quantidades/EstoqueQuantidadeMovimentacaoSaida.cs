/*
 * Declares an outgoing movement stock quantity type that adds no members, so all of its behaviour
 * comes from EstoqueQuantidadeMovimentacao.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Infrastructure.Crosscutting.Enum;

    public class EstoqueQuantidadeMovimentacaoSaida : EstoqueQuantidadeMovimentacao
    {
    }
}
