/*
 * Constant trip reason with code 2, which MotivoFactory.Criar returns for that value.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.Motivos
{
    public class Compras : MotivoViagem
    {
        public override int Codigo => 2;
        public override string Descricao => "Compras";
        public override string DescricaoFNRH => "COMPRAS";
    }
}
