/*
 * Race option with code 0, which RacaFactory.Criar also returns for any unrecognised code.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Racas
{
    public class NaoInformar : Raca
    {
        public override int Codigo
        {
            get { return 0; }
        }

        public override string Descricao
        {
            get { return "Prefiro não informar"; }
        }
    }
}
