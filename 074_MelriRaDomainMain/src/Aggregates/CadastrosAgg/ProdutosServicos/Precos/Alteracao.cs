/*
 * Holds an AlteracaoPreco as an IAlteracao; T is not used in the body, it only makes Alteracao<A>
 * and Alteracao<B> distinct types.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos
{
    public class Alteracao<T> : IAlteracao where T : IPrecoBase
    {
        public virtual AlteracaoPreco AlteracaoPreco { get; }

        public Alteracao() { }

        public Alteracao(AlteracaoPreco alteracaoPreco)
        {
            AlteracaoPreco = alteracaoPreco;
        }
    }
}
