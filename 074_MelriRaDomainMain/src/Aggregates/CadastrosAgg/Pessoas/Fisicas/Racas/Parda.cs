/*
 * Race option with code 4, the value RacaFactory.Criar maps to Parda.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Racas
{
    public class Parda : Raca
    {
        public override int Codigo
        {
            get { return 4; }
        }

        public override string Descricao
        {
            get { return "Parda"; }
        }
    }
}
