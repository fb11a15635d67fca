/*
 * Price change whose Valor is its stored fixed amount, ignoring percentage and base value.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco
{
    public class AlteracaoPrecoManual : AlteracaoPreco
    {
        private readonly decimal _valor;

        protected override decimal Calcular()
        {
            return _valor;
        }

        public AlteracaoPrecoManual() { }
    }
}
