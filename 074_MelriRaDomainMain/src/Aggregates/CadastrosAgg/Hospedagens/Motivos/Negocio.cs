/*
 * Constant trip reason with code 5, which MotivoFactory.Criar returns for that value.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.Motivos
{
    public class Negocio : MotivoViagem
    {
        public override int Codigo => 5;
        public override string Descricao => "Negócios";
        public override string DescricaoFNRH => "NEGOCIOS";
    }
}
