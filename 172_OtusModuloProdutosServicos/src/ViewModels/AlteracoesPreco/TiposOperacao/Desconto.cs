/*
 * Discount option with code 1. Selecting it makes PercentualViewModel send MargemBrutaDesconto
 * true.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.TiposOperacao
{
    public class Desconto : TipoOperacao
    {
        public override int Codigo
        {
            get { return 1; }
        }

        public override string Descricao
        {
            get { return "Desconto"; }
        }
    }
}
