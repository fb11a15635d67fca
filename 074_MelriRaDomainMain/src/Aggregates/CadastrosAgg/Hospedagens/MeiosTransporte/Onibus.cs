/*
 * Constant transport mode with code 2, returned by MeioTransporteFactory.Criar for that value.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.MeiosTransporte
{
    public class Onibus : MeioTransporte
    {
        public override int Codigo => 2;
        public override string Descricao => "Ônibus";
        public override string DescricaoFNRH => "ONIBUS";
    }
}
