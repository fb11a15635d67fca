
/*
 * Code 2, matching the case in OpcoesDeficienciaFactory.Criar that builds this class.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.OpcoesDeficiencias
{
    public class Visual : OpcoesDeficiencia
    {
        public override int Codigo => 2;

        public override string Descricao => "Deficiência Visual";
    }
}
