/*
 * Constant transport mode with code 6; its FNRH text joins both words with an underscore.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.MeiosTransporte
{
    public class NavioBarco : MeioTransporte
    {
        public override int Codigo => 6;
        public override string Descricao => "Navio/Barco";
        public override string DescricaoFNRH => "NAVIO_BARCO";
    }
}
