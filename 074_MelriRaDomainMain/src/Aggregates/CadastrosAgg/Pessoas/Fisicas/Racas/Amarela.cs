/*
 * Race option with code 1, the value RacaFactory.Criar maps to Amarela.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Racas
{
    public class Amarela : Raca
    {
        public override int Codigo
        {
            get { return 1; }
        }

        public override string Descricao
        {
            get { return "Amarela"; }
        }
    }
}
