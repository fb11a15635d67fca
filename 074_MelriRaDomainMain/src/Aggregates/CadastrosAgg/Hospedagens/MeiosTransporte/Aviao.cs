/*
 * Constant transport mode with code 4, returned by MeioTransporteFactory.Criar for that value.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.MeiosTransporte
{
    public class Aviao : MeioTransporte
    {
        public override int Codigo => 4;
        public override string Descricao => "Avião";
        public override string DescricaoFNRH => "AVIAO";
    }
}
