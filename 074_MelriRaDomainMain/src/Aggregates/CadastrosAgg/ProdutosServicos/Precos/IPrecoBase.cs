/*
 * Defines a price value together with the AlteracaoPreco linked to it, and a setter to attach that
 * link after construction.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos
{
    public interface IPrecoBase
    {
        decimal Valor { get; }
        AlteracaoPreco AlteracaoPreco { get; }
        void SetarAlteracaoPreco(AlteracaoPreco alteracaoPreco);
    }
}
