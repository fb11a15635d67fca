/*
 * PrecoBase whose Valor can be replaced after construction via AlterarValor; the full constructor
 * hands the value and its AlteracaoPreco to the base.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos
{
    public class Custo : PrecoBase
    {
        public Custo(decimal valor, AlteracaoPreco alteracaoPreco) : base(valor, alteracaoPreco)
        {
        }

        public Custo() { }

        public virtual void AlterarValor(decimal valor)
        {
            Valor = valor;
        } 
    }
}
