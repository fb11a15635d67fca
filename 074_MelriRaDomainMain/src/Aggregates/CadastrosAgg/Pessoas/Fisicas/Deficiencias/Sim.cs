
/*
 * Fixed Deficiencia with code 1; DeficienciaFactory.Criar(1) yields this class.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Deficiencias
{
    public class Sim : Deficiencia
    {
        public override int Codigo => 1;

        public override string Descricao => "Sim";
    }
}
