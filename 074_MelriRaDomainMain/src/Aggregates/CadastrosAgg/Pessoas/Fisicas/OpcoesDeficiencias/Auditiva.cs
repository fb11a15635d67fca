/*
 * Deficiency option with fixed code 1 and its description, returned from overridden read-only
 * properties.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.OpcoesDeficiencias
{
    public class Auditiva : OpcoesDeficiencia
    {
        public override int Codigo
        {
            get { return 1; }
        }

        public override string Descricao
        {
            get { return "Deficiência Auditiva/Surdez"; }
        }
    }
}
