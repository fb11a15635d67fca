/*
 * Constant trip reason with code 8, the highest value MotivoFactory.Criar maps explicitly.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.Motivos
{
    public class Saude : MotivoViagem
    {
        public override int Codigo => 8;
        public override string Descricao => "Saúde";
        public override string DescricaoFNRH => "SAUDE";
    }
}
