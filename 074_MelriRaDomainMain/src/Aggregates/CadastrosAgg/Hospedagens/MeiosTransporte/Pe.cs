/*
 * Transport mode with code 1, also MeioTransporteFactory.Criar's result for any unmapped value.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.MeiosTransporte
{
    public class Pe : MeioTransporte
    {
        public override int Codigo => 1;
        public override string Descricao => "A pé";
        public override string DescricaoFNRH => "PE";
    }
}
