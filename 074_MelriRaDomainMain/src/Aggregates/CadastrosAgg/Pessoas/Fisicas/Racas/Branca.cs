/*
 * Race option with code 2, the value RacaFactory.Criar maps to Branca.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Racas
{
    public class Branca : Raca
    {
        public override int Codigo
        {
            get { return 2; }
        }

        public override string Descricao
        {
            get { return "Branca"; }
        }
    }
}
