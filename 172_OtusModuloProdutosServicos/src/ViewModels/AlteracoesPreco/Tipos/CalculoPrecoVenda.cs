/*
 * Calculation-type option with code 2. TipoComboBoxViewModel opens CalculoPrecoVendaViewModel for
 * any type that is not Percentual.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.Tipos
{
    public class CalculoPrecoVenda : Tipo
    {
        public override int Codigo
        {
            get { return 2; }
        }

        public override string Descricao
        {
            get { return "Cálculo do preço de venda"; }
        }
    }
}
