/*
 * Constant transport mode with code 8, the highest value MeioTransporteFactory.Criar maps
 * explicitly.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.MeiosTransporte
{
    public class Bicicleta : MeioTransporte
    {
        public override int Codigo => 8;
        public override string Descricao => "Bicicleta";
        public override string DescricaoFNRH => "BICICLETA";
    }
}
