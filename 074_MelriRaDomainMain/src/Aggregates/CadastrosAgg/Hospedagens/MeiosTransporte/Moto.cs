/*
 * Constant transport mode with code 5, returned by MeioTransporteFactory.Criar for that value.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.MeiosTransporte
{
    public class Moto : MeioTransporte
    {
        public override int Codigo => 5;
        public override string Descricao => "Moto";
        public override string DescricaoFNRH => "MOTO";
    }
}
