/*
 * Constant trip reason with code 3; its FNRH text joins both words with an underscore.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.Motivos
{
    public class CongressoFeira : MotivoViagem
    {
        public override int Codigo => 3;
        public override string Descricao => "Congresso/Feira";
        public override string DescricaoFNRH => "CONGRESSO_FEIRA";
    }
}
