/*
 * Constant trip reason with code 7, which MotivoFactory.Criar returns for that value.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.Motivos
{
    public class Religiao : MotivoViagem
    {
        public override int Codigo => 7;
        public override string Descricao => "Religião";
        public override string DescricaoFNRH => "RELIGIAO";
    }
}
