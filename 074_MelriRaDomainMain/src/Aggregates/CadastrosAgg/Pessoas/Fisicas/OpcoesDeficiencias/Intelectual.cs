/*
 * Deficiency option with fixed code 3 and its description, returned from overridden read-only
 * properties.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.OpcoesDeficiencias
{
    public class Intelectual : OpcoesDeficiencia
    {
        public override int Codigo
        {
            get { return 3; }
        }

        public override string Descricao
        {
            get { return "Deficiência Intelectual"; }
        }
    }
}
