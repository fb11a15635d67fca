
/*
 * Code 0, and the option OpcoesDeficienciaFactory.Criar returns for any value outside 0 to 4.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.OpcoesDeficiencias
{
    public class DeficienciaFisica : OpcoesDeficiencia
    {
        public override int Codigo => 0;

        public override string Descricao => "Deficiência Fisica";
    }
}
