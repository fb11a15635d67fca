/*
 * Race option with code 5, the value RacaFactory.Criar maps to Preta.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Racas
{
    public class Preta : Raca
    {
        public override int Codigo
        {
            get { return 5; }
        }

        public override string Descricao
        {
            get { return "Preta"; }
        }
    }
}
