/*
 * Deficiency option with fixed code 4 and its description, returned from overridden read-only
 * properties.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.OpcoesDeficiencias
{
    public class Multipla : OpcoesDeficiencia
    {
        public override int Codigo
        {
            get { return 4; }
        }

        public override string Descricao
        {
            get { return "Deficiência Múltipla"; }
        }
    }
}
