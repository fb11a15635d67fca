/*
 * Constant transport mode with code 3, which MeioTransporteFactory.Criar returns for that value.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.MeiosTransporte
{
    public class Automovel : MeioTransporte
    {
        public override int Codigo => 3;
        public override string Descricao => "Automóvel";
        public override string DescricaoFNRH => "AUTOMOVEL";
    }
}
