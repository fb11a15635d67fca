/*
 * Calculation-type option with code 1, which makes TipoComboBoxViewModel open PercentualViewModel.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.Tipos
{
    public class Percentual : Tipo
    {
        public override int Codigo
        {
            get { return 1; }
        }

        public override string Descricao
        {
            get { return "Percentual"; }
        }
    }
}
