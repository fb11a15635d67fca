/*
 * Race option with code 3, the value RacaFactory.Criar maps to Indigena.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Racas
{
    public class Indigena : Raca
    {
        public override int Codigo
        {
            get { return 3; }
        }

        public override string Descricao
        {
            get { return "Indígena"; }
        }
    }
}
