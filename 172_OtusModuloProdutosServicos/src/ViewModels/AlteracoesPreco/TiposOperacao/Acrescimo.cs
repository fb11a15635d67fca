/*
 * Increase option with code 2. When it is selected, PercentualViewModel sends MargemBrutaDesconto
 * false.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.TiposOperacao
{
    public class Acrescimo : TipoOperacao
    {
        public override int Codigo
        {
            get { return 2; }
        }

        public override string Descricao
        {
            get { return "Acréscimo"; }
        }
    }
}
