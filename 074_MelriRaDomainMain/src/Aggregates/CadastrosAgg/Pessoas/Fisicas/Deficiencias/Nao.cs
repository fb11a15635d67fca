
/*
 * Fixed Deficiencia with code 2, which DeficienciaFactory.Criar maps back to Nao.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Deficiencias
{
    public class Nao : Deficiencia
    {
        public override int Codigo => 2;

        public override string Descricao => "Não";
    }
}
